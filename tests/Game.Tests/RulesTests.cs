/*
 * Checks game rules one level below the screens: the save strings for horse, help and stable, the
 * food rounds and timer, the care bar cap, the mini-game progress bar, the counter layout and the
 * sign-in chain when the service fails. Most tests call controller or facade methods directly on a
 * run from Game.Start or Game.InStable. They then read back fields, drawn records or the log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DeepThought;
using UnityEngine;
using Xunit;

public class RulesTests {
    [Fact]
    public void HorseAndHelpStringsRoundTripAndAShortHorseStringThrows() {
        using Game g = Game.Start();
        HorseData horse = g.Controller.HorseData;
        horse.loadXmlString("1,2,3,4,5,6,7,8,A_Bells");
        Assert.Equal("<horse>1,2,3,4,5,6,7,8,A_Bells</horse>", horse.saveXmlString());
        // Nine comma fields are read, the ninth being the accessory; with only eight the read goes
        // past the end of the array.
        Assert.Throws<IndexOutOfRangeException>(() => horse.loadXmlString("1,2,3,4,5,6,7,8"));
        Assert.Equal("<helpFacade></helpFacade>", g.Help.xmlSaveString());
        g.Help.loadString("HINT,FIRST_GO");
        // HINT is already in the loaded list, so only RACE_MOUSE is appended, and the order of
        // first use is kept.
        g.Help.usedHelp(HelpFacade.HINT);
        g.Help.usedHelp(HelpFacade.RACE_MOUSE);
        Assert.Equal("<helpFacade>HINT,FIRST_GO,RACE_MOUSE</helpFacade>", g.Help.xmlSaveString());
        Assert.False(g.Help.needsHelp(HelpFacade.FIRST_GO));
        Assert.True(g.Help.needsHelp(HelpFacade.INGAME_RACE));
    }

    [Fact]
    public void StableSaveListsUnlockedItemsAndLoadOnlyUnlocks() {
        using Game g = Game.Start();
        // Loading only adds unlocks: hair 4 and saddle5 join the defaults, saddle0 is not listed
        // twice, and the empty Body and the absent Horses leave their defaults as they were.
        g.Controller.loadXmlStringForStable("<stable><Hair>4</Hair><Saddle>saddle5,saddle0</Saddle><Body></Body></stable>");
        Assert.Equal("<stable><Horses>horse0,horse1,horse2,horse3,horse4,horse5</Horses><Hair>0,1,2,4</Hair>"
            + "<Body>body0,body1,body2</Body><Saddle>saddle0,saddle1,saddle2,saddle5</Saddle><Accessories>A_Rosette,A_Ribbon</Accessories></stable>",
            g.Controller.saveXmlStringForStable());
        // A tag that names no known category throws instead of being skipped.
        Assert.Throws<KeyNotFoundException>(() => g.Controller.loadXmlStringForStable("<stable><Hats>a</Hats></stable>"));
    }

    [Fact]
    public void FoodRoundEndsEveryFiveClicksAndDropsTheFoodAgain() {
        using Game g = Game.InStable("INGAME_CLEAN");
        g.Press("STB_btnFood");
        g.Frames(30);
        // Four picks stay within round 0, and a picked food sits below ground (y < 0) until its
        // round ends.
        for (int i = 1; i <= 4; i++) {
            g.Pick("food" + i);
        }
        Assert.Equal(0, g.Controller.foodRound);
        Assert.True(g.Item<GameItem>("food1").transform.position.y < 0);
        // The fifth pick ends the round, and twenty frames later the food has dropped back above
        // ground.
        g.Pick("food5");
        Assert.Equal(1, g.Controller.foodRound);
        g.Frames(20);
        Assert.True(g.Item<GameItem>("food1").transform.position.y > 0);
        for (int i = 1; i <= 5; i++) {
            g.Pick("food" + i);
        }
        Assert.Equal(2, g.Controller.foodRound);
        // Ten picks make two rounds, short of the fifteen that foodFinished needs.
        Assert.False(g.Fired("Stable.foodFinished"));
        // A drop with no delay shows on the next frame.
        GameItem_Food food = g.Item<GameItem_Food>("food6");
        food.hide();
        food.startDrop(0f, new Vector3(0, 8, 0));
        g.Frames(1);
        Assert.True(food.isShowing);
    }

    [Fact]
    public void FoodTimerEndsTheGamePayingOne() {
        using Game g = Game.InStable("INGAME_CLEAN");
        g.Press("STB_btnFood");
        // Time.time is read before the first pick. The clock should run out about 30 seconds
        // later, compared to one decimal place.
        float start = Time.time;
        g.Pick("food1");
        g.RunUntil(() => g.Fired("Stable.foodTimeUp"), 1000);
        Assert.Equal(30f, Time.time - start, 1);
        Assert.True(g.Fired("Stable.playTickTock"));
        Assert.True(g.Fired("Stable.foodTimeUpSound"));
        Assert.Equal(1, g.Controller.playerCurrencyEarned);
        Assert.False(g.Controller.isGameRunning);
        // After time-up the run goes back to the in-game menu and then to a summary. One point is
        // paid into the score, and the food bar stays at zero.
        g.RunUntil(() => g.Shown("InGameScreen"), 60);
        g.RunUntil(() => g.Fired("Salon.showRaceSummaryScreen"), 70);
        Assert.Equal(1, Facades<PlayerDataFacade>.Instance.Score);
        Assert.Equal(0, g.Controller.gotchiStatus[1]);
        Assert.False(g.Fired("Stable.foodFinished"));
    }

    [Fact]
    public void CareBarCapsAtFiveAndCompletesOnce() {
        using Game g = Game.Start();
        // Seven additions to bar 2 stop at five, and completion is reported only on the step that
        // fills the bar.
        for (int i = 0; i < 7; i++) {
            g.Controller.addGotchiStatus(2);
        }
        Assert.Equal(new[] { 0, 0, 5 }, g.Controller.gotchiStatus);
        Assert.Equal(1, g.Count("[Event] Stable.barComplete"));
        Assert.Equal(2, g.Controller.lastBarUpdatedID);
    }

    // Fork mode: only sideways movement scrubs; with no movement for 2 s the bar drains.
    [Fact]
    public void MiniGameProgressFollowsTheModesAxisAndDrainsWhenIdle() {
        using Game g = Game.InStable();
        g.Press("STB_btnClean");
        g.RunUntil(() => g.Controller.isSafeToClick && g.Controller.miniGameMode == "clean");
        g.Pick("cleanFork");
        g.RunUntil(() => g.Shown("MiniGameScreen"));
        g.Frames(30);
        // The progress is the width of the empty-style record that is 30 high; Single fails the
        // test unless exactly one such record is drawn.
        float start = Bar();
        Assert.Equal(0f, start);
        // Ten frames of purely vertical movement leave the fork's bar unchanged.
        for (int i = 0; i < 10; i++) {
            Runtime.SetMouse(400, i % 2 == 0 ? 100 : 500);
            g.Frames(1);
        }
        Assert.Equal(start, Bar());
        // Five sideways steps of 100 each give an expected width of 5 * 200 * 588 / 5000 = 117.6.
        for (int i = 1; i <= 5; i++) {
            Runtime.SetMouse(400 + 100 * i, 500);
            g.Frames(1);
        }
        Assert.Equal(start + 5 * 200 * 588f / 5000, Bar(), 2);
        // With the mouse still, 59 more frames keep the width. Ten after that it has begun to
        // drain, and 120 more empty it while the screen stays up.
        g.Frames(59);
        Assert.Equal(start + 5 * 200 * 588f / 5000, Bar(), 2);
        g.Frames(10);
        Assert.True(Bar() < start + 5 * 200 * 588f / 5000);
        g.Frames(120);
        Assert.Equal(0f, Bar());
        Assert.True(g.Shown("MiniGameScreen"));
    }

    static float Bar() {
        return Runtime.drawn.Single(r => r.style == "DUG_empty" && r.rect.height == 30).rect.width;
    }

    [Fact]
    public void CounterDigitsTakeTheirWidthsCentredInTheArea() {
        using Game g = Game.InStable("INGAME_CLEAN");
        g.Press("STB_btnFood");
        for (int i = 1; i <= 3; i++) {
            g.Pick("food" + i);
        }
        g.Frames(30);
        // The counter reads 3/15 as four glyphs: the count, a slash, then the two digits of the
        // total.
        GUI.Record[] glyphs = Runtime.drawn.Where(r => r.style.StartsWith("DUG_text")).ToArray();
        Assert.Equal(new[] { "DUG_text3", "DUG_textSlash", "DUG_text1", "DUG_text5" }, glyphs.Select(r => r.style));
        Assert.Equal(new[] { 28f, 22f, 18f, 28f }, glyphs.Select(r => r.rect.width));
        for (int i = 1; i < glyphs.Length; i++) {
            // Each glyph starts 6 before the end of the one before it.
            Assert.Equal(glyphs[i - 1].rect.x + glyphs[i - 1].rect.width - 6, glyphs[i].rect.x);
        }
        // 3/15 is (28-6)+(22-6)+(18-6)+(28-6) = 72 wide plus the last glyph's overlap: centred on the area's middle.
        Assert.Equal(10 + 127 / 2f, glyphs[0].rect.x + 39);
    }

    [Fact]
    public void SignInChainGoesOnWhenTheServiceFails() {
        using Game g = Game.Start();
        // Without sign-in, each load call fails and is logged, yet the scene still marks its load
        // as finished.
        Assert.Contains("[LegoAPI] LoadCommonGame fail", g.Log);
        Assert.Contains("[LegoAPI] LoadStableGame fail", g.Log);
        Assert.Contains("[LegoAPI] GetBalance 0 fail", g.Log);
        Assert.False(g.Fired("Stable.gameLoaded"));
        Assert.True(g.Gsf.isLoadFinished);
        g.Press("DUG_btnPlay");
        g.RunUntil(() => g.Shown("LoginConfirmScreen"));
        // The sign-in page answers that the sign-in failed.
        ((FriendsKickstart)FacadeManager.kickStart).OnLEGOSignInComplete(0);
        // A failed sign-in still moves on to the horse carousel, with the player not signed in and
        // no callback pending.
        Assert.True(g.Fired("LoginConfirmScreen.signInFail"));
        g.RunUntil(() => g.Shown("CarouselScreen"));
        Assert.False(LegoAPI.Instance.IsSignedIn);
        Assert.False(Facades<FriendsWebServiceFacade>.Instance.WaitingForCallback);
        g.RunUntil(() => !g.Shown("LoginConfirmScreen"));
    }
}
