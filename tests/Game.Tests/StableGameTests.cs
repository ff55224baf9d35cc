/*
 * Plays the stable's main flows end to end: choosing the first horse, the in-game menu with its
 * care bars, the clean game and the food game. Each test presses drawn buttons and picks level
 * objects as the host would. It then checks the controller's state, the help record and the logged
 * events.
 */
using System.Linq;
using DeepThought;
using UnityEngine;
using Xunit;

public class StableGameTests {
    [Fact]
    public void FirstHorseIsChosenOnTheCarouselThenTheIntroLeadsIn() {
        using Game g = Game.Start(signedIn: true);
        g.Press("DUG_btnPlay");
        g.RunUntil(() => g.Shown("CarouselScreen"));
        Assert.Equal("Horses", g.Controller.carouselMode);
        g.Press("DUG_btnSubmit");
        g.RunUntil(() => g.Shown("IntroScreen"));
        Assert.True(g.Fired("Stable.horseSelected"));
        Assert.True(g.Controller.hasUserSelectedHorse);
        // The middle of six horses: the fourth colour of the body palette.
        Assert.Equal(3, g.Controller.HorseData.bodyColourID);
        // The chosen colour reaches the rigged horse as the _ClothingColor of the first material
        // on the root renderer.
        Material body = g.Item<GameItem>("HorseRigged1").GetComponentsInChildren<Renderer>(true).First(r => r.name == "root").materials[0];
        Assert.Equal(g.Controller.horseBodyPalette.getColor(3), body.GetColor("_ClothingColor"));
        Assert.False(g.Shown("CarouselScreen"));
        g.Press("DUG_btnSubmit");
        g.RunUntil(() => g.Shown("InGameScreen"));
        Assert.True(g.Fired("Stable.click_Stable"));
        g.RunUntil(() => !g.Shown("IntroScreen"));
    }

    [Fact]
    public void InGameMenuUnlocksInOrderHeartsFollowBarsAndFullBarFlashesAndResets() {
        using Game g = Game.InStable();
        // At first only the clean button is drawn. After a clean game the food button appears,
        // while the race button stays hidden.
        Assert.NotNull(g.Drawn("STB_btnClean"));
        Assert.Null(g.Drawn("STB_btnFood"));
        g.Press("STB_btnClean");
        g.RunUntil(() => g.Fired("Stable.playGame_clean"));
        g.Event("Stable.click_Stable");
        g.RunUntil(() => g.Drawn("STB_btnFood") != null);
        Assert.Null(g.Drawn("STB_btnRace"));
        // Four points draw four hearts. The fifth fills the food bar, which then flashes by
        // switching between 2 and 3 drawn row backgrounds. Sixty frames later the bar is back to
        // zero, with no hearts and all three rows drawn.
        for (int i = 0; i < 4; i++) {
            g.Controller.addGotchiStatus(1);
        }
        g.Frames(1);
        Assert.Equal(4, Runtime.drawn.Count(r => r.style == "STB_barHeart1"));
        g.Controller.addGotchiStatus(1);
        Assert.True(g.Fired("Stable.barComplete"));
        // Row counts are sampled once per frame for twelve frames so that both states of the flash
        // are caught.
        int[] bars = new int[12];
        for (int i = 0; i < bars.Length; i++) {
            g.Frames(1);
            bars[i] = Runtime.drawn.Count(r => r.style == "STB_barRowBG");
        }
        Assert.Contains(2, bars);
        Assert.Contains(3, bars);
        g.Frames(60);
        Assert.Equal(0, g.Controller.gotchiStatus[1]);
        Assert.Equal(0, Runtime.drawn.Count(r => r.style == "STB_barHeart1"));
        Assert.Equal(3, Runtime.drawn.Count(r => r.style == "STB_barRowBG"));
    }

    [Fact]
    public void CleanGamePicksToolScrubsAndFillsTheCleanBar() {
        using Game g = Game.InStable();
        GameItem_Effect dust = g.Item<GameItem_Effect>("BrushDust");
        // The dust runs while the player scrubs, in each clean game.
        for (int game = 1; game <= 2; game++) {
            g.Press("STB_btnClean");
            g.RunUntil(() => g.Controller.isSafeToClick && g.Controller.miniGameMode == "clean");
            g.Pick("cleanBrush");
            Assert.True(g.Fired("Stable.click_option_cleanBrush"));
            g.RunUntil(() => g.Shown("MiniGameScreen"));
            Assert.Equal("brush", g.Controller.miniGameMode);
            g.Frames(30);
            float emission = 0;
            // Vertical scrubbing moves the brush's progress, unlike the fork's. The loop stops
            // early once the mini-game screen closes, and emission is read only while the dust is
            // active.
            for (int i = 0; i < 40 && g.Shown("MiniGameScreen"); i++) {
                Runtime.SetMouse(400, i % 2 == 0 ? 100 : 500);
                g.Frames(1);
                if (dust.gameObject.activeSelf) emission = Mathf.Max(emission, dust.GetComponent<ParticleSystem>().emissionRate);
            }
            Assert.True(emission > 0);
            g.RunUntil(() => g.Shown("InGameScreen"));
            Assert.False(dust.gameObject.activeSelf);
            Assert.True(g.Fired("Stable.cleanGameComplete"));
            Assert.Equal(game, g.Controller.gotchiStatus[0]);
        }
        Assert.False(g.Help.needsHelp(HelpFacade.MINIGAME_BRUSH));
        Assert.False(g.Shown("MiniGameScreen"));
    }

    [Fact]
    public void FoodGameCollectsFifteenDropsAndFillsTheFoodBar() {
        using Game g = Game.InStable("INGAME_CLEAN");
        g.Press("STB_btnFood");
        Assert.True(g.Fired("Stable.playGame_food"));
        g.Frames(20);
        Assert.NotNull(g.Drawn("DUG_timerBG"));
        // i % 5 + 1 cycles through food1 to food5, three times over for 15 picks.
        for (int i = 0; i < 15; i++) {
            g.Pick("food" + (i % 5 + 1));
        }
        Assert.True(g.Fired("Stable.foodFinished"));
        g.RunUntil(() => g.Shown("InGameScreen"));
        Assert.Equal(15, g.Controller.foodCollected);
        // Fifteen collected adds one to the food bar and ends the game before the timer runs out.
        Assert.Equal(1, g.Controller.gotchiStatus[1]);
        Assert.False(g.Fired("Stable.foodTimeUp"));
    }
}
