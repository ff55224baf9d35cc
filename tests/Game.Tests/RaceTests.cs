/*
 * Drives the race from the in-game menu through the engine loop and checks what a ride pays.
 * ToRace brings a run to the moment the race starts, Ride answers each jump zone with one click,
 * and the tests read the controller's counters and the logged events. Each test owns its run
 * through using, so disposal puts the console back and fails on any logged exception.
 */
using System;
using System.Linq;
using DeepThought;
using UnityEngine;
using Xunit;

public class RaceTests {
    // From the in-game menu to the race, started from its intro screen.
    static Game ToRace() {
        // With both help entries already seen, the race button is drawn; the menu test shows that
        // the buttons appear one after another.
        Game g = Game.InStable("INGAME_CLEAN,INGAME_FOOD");
        g.Press("STB_btnRace");
        g.RunUntil(() => g.Shown("RaceIntroScreen"), 300);
        // The level switches behind the intro screen, before the race has begun.
        Assert.Equal("RaceTrack", Application.loadedLevelName);
        g.Press("DUG_btnSubmit");
        g.RunUntil(() => g.Fired("RaceTrack.raceHorseRace"));
        return g;
    }

    static float X(Game g, string item) {
        return g.Item<GameItem>(item).transform.position.x;
    }

    // Rides to the finish, pressing once on entering each jump zone except the skipped ones.
    static void Ride(Game g, params int[] skip) {
        int zone = 0;
        bool wasIn = false;
        // The lambda is both the stop test and the driver. RunUntil calls it once per frame, so a
        // click lands on the first frame inside each zone. Zones count from 1 because of the
        // pre-increment, so Ride(g, 5) skips the fifth zone.
        g.RunUntil(() => {
            bool isIn = g.Controller.isInJumpZone;
            if (isIn && !wasIn && !skip.Contains(++zone)) {
                g.Click(400, 300);
            }
            wasIn = isIn;
            return g.Fired("RaceTrack.finished");
        }, 5000);
    }

    [Fact]
    public void RaceOverEveryJumpPaysThreeAndReturnsToTheStable() {
        using Game g = ToRace();
        Assert.True(g.Shown("RaceScreen"));
        Ride(g);
        // Sixteen zones cleared with no miss pay 3, while a single miss pays 1.
        Assert.Equal(16, g.Count("[Event] RaceTrack.jumpSuccess"));
        Assert.True(g.Fired("RaceTrack.successSound"));
        g.RunUntil(() => g.Shown("RaceSummaryScreen"));
        Assert.Equal(3, g.Controller.playerCurrencyEarned);
        g.Press("DUG_btnSubmit");
        g.RunUntil(() => g.Fired("RaceTrack.resultsFinished"));
        Assert.Equal(3, Facades<PlayerDataFacade>.Instance.Score);
        Assert.Contains("[LegoAPI] DepositCurrency 3 ok", g.Log);
        g.RunUntil(() => g.Shown("InGameScreen"), 300);
        Assert.Equal("Stable", Application.loadedLevelName);
        Assert.True(g.Fired("Stable.scene_loadedInGame"));
        Assert.Equal(1, g.Controller.gotchiStatus[2]);
    }

    [Fact]
    public void RaceFinishedPaysOneWhenAJumpIsMissed() {
        using Game g = ToRace();
        Ride(g, 5);
        Assert.Equal(15, g.Controller.jumps);
        Assert.Equal(1, g.Controller.playerCurrencyEarned);
        Assert.False(g.Fired("RaceTrack.successSound"));
        Assert.Equal(1, g.Count("[Event] RaceTrack.jumpFail"));
    }

    [Theory]
    [InlineData(true, "RaceTrack.jumpSuccess", 1)]
    [InlineData(false, "RaceTrack.jumpFail", 0)]
    public void JumpSucceedsInsideTheZoneAndFailsOutside(bool inZone, string outcome, int jumps) {
        using Game g = ToRace();
        float fence = X(g, "Jump1");
        // The horse moves toward smaller x. Outside the zone, the click waits until the horse is
        // 30 units short of the fence, a point the test expects to lie before the zone starts.
        g.RunUntil(() => inZone ? g.Controller.isInJumpZone : X(g, "RaceHorse") < fence + 30);
        g.Click(400, 300);
        g.RunUntil(() => X(g, "RaceHorse") < fence);
        Assert.True(g.Fired(outcome));
        Assert.Equal(1, g.Count("[Event] RaceTrack.jumpSuccess") + g.Count("[Event] RaceTrack.jumpFail"));
        Assert.Equal(jumps, g.Controller.jumps);
    }
}
