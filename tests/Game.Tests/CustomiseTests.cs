/*
 * Drives the game by pressing named buttons and running frames until a named screen is shown, then
 * checks the controller's horse data, the stable save text, scene objects and fired events. Most
 * tests share ToCarousel, which opens the carousel of one part from the stable with a chosen
 * balance. The wrap-around test instead starts a signed-in game and presses play. The slot test
 * builds a Carousel on its own, with no running game. Each Game is disposed by its using
 * declaration.
 */
using System.Linq;
using DeepThought;
using UnityEngine;
using Xunit;

public class CustomiseTests {
    // From the in-game menu (every step unlocked) through free style to the carousel of one part.
    static Game ToCarousel(string part, int balance = 0) {
        Game g = Game.InStable("INGAME_CLEAN,INGAME_FOOD,INGAME_RACE", balance);
        g.Press("STB_btnCustomise");
        g.RunUntil(() => g.Shown("FreeStyleScreen"));
        g.Press(part);
        g.RunUntil(() => g.Shown("CarouselScreen"));
        // The 30 extra frames run after the carousel screen is already shown, so every caller
        // starts pressing from the same settled frame count.
        g.Frames(30);
        return g;
    }

    [Fact]
    public void CustomisingPicksAnAccessoryOnTheCarouselAndTheHorseWearsIt() {
        using Game g = ToCarousel("STB_btnAccessory");
        Assert.True(g.Controller.isFreeStyle);
        Assert.Equal("Accessories", g.Controller.carouselMode);
        // One step right from the starting item and a submit lead to A_Ribbon, which the asserts
        // below follow into the horse data, the scene and the save.
        g.Press("DUG_btnMoveRight");
        g.Press("DUG_btnSubmit");
        g.RunUntil(() => g.Shown("FreeStyleScreen"));
        Assert.True(g.Fired("Stable.afterCarousel_Accessories"));
        Assert.Equal("A_Ribbon", g.Controller.HorseData.accessoryName);
        Assert.True(g.Child("HorseRigged1", "A_Ribbon").activeSelf);
        // The accessory name closes the horse entry; compare the empty last field when none is
        // chosen in SaveStoresAPurchasedUnlockAndTheChosenHair.
        Assert.Contains(",A_Ribbon</horse>", g.StableSave());
        g.Press("DUG_btnBack");
        g.RunUntil(() => g.Shown("InGameScreen"));
        Assert.False(g.Controller.isFreeStyle);
    }

    [Fact]
    public void SaddleChoiceTintsTheStableHorsesBlanketFromTheBlanketPalette() {
        using Game g = ToCarousel("STB_btnSaddle");
        g.Press("DUG_btnMoveRight");
        g.Press("DUG_btnSubmit");
        g.RunUntil(() => g.Shown("FreeStyleScreen"));
        int colour = g.Controller.HorseData.blanketColourID;
        // The saddle choice sets a blanket colour ID apart from the body colour ID.
        Assert.NotEqual(g.Controller.HorseData.bodyColourID, colour);
        // Both stable horses wear the choice.
        foreach (string horse in new[] { "HorseRigged1", "HorseRigged2" }) {
            Material blanket = g.Item<GameItem>(horse).GetComponentsInChildren<Renderer>(true).First(r => r.name.Contains("Blanket")).materials[0];
            // Each horse's blanket colour comes from the blanket palette entry for the chosen ID.
            Assert.Equal(g.Controller.horseBlanketPalette.getColor(colour), blanket.GetColor("_ClothingColor"));
        }
    }

    [Fact]
    public void CarouselMovesEveryChildToTheNewRingAndClampsSlotIndices() {
        Carousel carousel = new GameObject("Carousel").AddComponent<Carousel>();
        carousel.changeNumberOfSlots(3);
        GameObject first = new GameObject("first"), second = new GameObject("second"), last = new GameObject("last");
        carousel.placeObjectAt(first, 0);
        carousel.placeObjectAt(second, 0);
        // With 3 slots, index 3 lands in slots[2], the last one, so out-of-range indices clamp.
        // Index 0 used twice puts both objects in slots[0].
        carousel.placeObjectAt(last, 3);
        Assert.Same(carousel.slots[2].transform, last.transform.parent);
        // Rebuilding with the same count keeps the children: slots[0] still holds 2.
        carousel.changeNumberOfSlots(3);
        Assert.Equal(2, carousel.slots[0].transform.childCount);
        Assert.Same(carousel.slots[0].transform, first.transform.parent);
        // Index 3 clamps again, so slots[2] is emptied.
        carousel.clearSlot(3);
        Assert.Equal(0, carousel.slots[2].transform.childCount);
    }

    [Fact]
    public void SaveStoresAPurchasedUnlockAndTheChosenHair() {
        using Game g = ToCarousel("STB_btnHair", 5);
        // With a balance of 5 the purchase unlocks hair 3 at once, before any submit.
        g.Press("DUG_btnPurchase");
        Assert.True(g.Fired("Stable.carouselPurchase"));
        Assert.Contains("<Hair>0,1,2,3</Hair>", g.StableSave());
        Assert.Contains("<Body>body0,body1,body2</Body>", g.StableSave());
        g.Press("DUG_btnSubmit");
        g.RunUntil(() => g.Shown("FreeStyleScreen"));
        Assert.Equal(3, g.Controller.HorseData.hairID);
        // The horse entry now carries hair 3 and ends with an empty accessory field.
        Assert.Contains("<horse>0,0,3,3,0,0,0,0,</horse>", g.StableSave());
        Assert.Contains("INGAME_RACE", g.StableSave());
    }

    [Theory]
    [InlineData(0, true, "Stable.carouselCantPurchase")]
    [InlineData(1, false, "Stable.carouselPurchase")]
    public void CarouselRefusesAPurchaseBeyondTheScoreAndTakesAPaidOne(int balance, bool locked, string outcome) {
        using Game g = ToCarousel("STB_btnHair", balance);
        Assert.NotNull(g.Drawn(locked ? "DUG_btnPurchaseLocked" : "DUG_btnPurchase"));
        // The click is expected to hit whichever purchase button is drawn, and the event that
        // fires depends on the lock state.
        g.Click(400, 300);
        Assert.True(g.Fired(outcome));
        Assert.Equal(locked, g.Controller.carouselItems["Hair"][3].isLocked);
        // Both rows end at a score of 0: the refused purchase had none to spend, and the paid one
        // spent its single point.
        Assert.Equal(0, Facades<PlayerDataFacade>.Instance.Score);
        Assert.True(g.Shown("CarouselScreen"));
        g.Frames(20);
        // After 20 frames, a paid item shows the submit button instead.
        Assert.NotNull(g.Drawn(locked ? "DUG_btnPurchaseLocked" : "DUG_btnSubmit"));
    }

    [Theory]
    [InlineData("DUG_btnMoveLeft", 3, 0)]
    [InlineData("DUG_btnMoveRight", 4, 5)]
    public void CarouselArrowsWrapAround(string arrow, int presses, int horse) {
        using Game g = Game.Start(signedIn: true);
        g.Press("DUG_btnPlay");
        g.RunUntil(() => g.Shown("CarouselScreen"));
        for (int i = 0; i < presses; i++) {
            g.Press(arrow);
        }
        g.Press("DUG_btnSubmit");
        g.RunUntil(() => g.Shown("IntroScreen"));
        // Each row gives an arrow, how many times it is pressed, and the body colour ID expected
        // after submitting.
        Assert.Equal(horse, g.Controller.HorseData.bodyColourID);
    }
}
