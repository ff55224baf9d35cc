/*
 * Xunit tests drive the game through a Game harness: each test starts it with Game.Start, steps
 * frames or runs until a screen is shown, presses named buttons, and then checks fired events,
 * drawn sprites, the log and facade state. The tests cover the path from splash to main menu, both
 * answers to the sign-in prompt, and restoring a saved game. The using declaration disposes the
 * harness at the end of each test.
 */
using System.Linq;
using DeepThought;
using UnityEngine;
using Xunit;

public class StartAndSignInTests {
    // A save as the service keeps it: unlocks, the horse and the help already seen.
    const string Save = "<save><stable><Hair>0,1,2,3</Hair><Accessories>A_Rosette,A_Ribbon,A_Bells</Accessories></stable>"
        + "<horse>2,1,3,4,0,0,1,2,A_Bells</horse><helpFacade>MAIN_MENU_PLAY,INGAME_CLEAN</helpFacade></save>";

    [Fact]
    public void StartShowsSplashThenMainMenu() {
        using Game g = Game.Start(toMenu: false);
        // The Loader level lives one frame: the logo is drawn before Stable replaces it.
        Assert.Equal("Loader", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("GameLoader"));
        Assert.NotNull(g.Drawn("DUG_logo"));
        Assert.False(g.Fired("Stable.sceneLoaded"));
        // Two frames are enough for the GameLoader object to be gone and Stable to have fired both
        // load events.
        g.Frames(2);
        Assert.Null(GameObject.Find("GameLoader"));
        Assert.True(g.Fired("Stable.sceneLoaded"));
        Assert.True(g.Fired("Stable.scene_loadedFirstTime"));
        Assert.True(g.Shown("SplashScreen"));
        Assert.NotNull(g.Drawn("DUG_logo"));
        Assert.False(g.Shown("MainMenu"));
        g.RunUntil(() => g.Shown("MainMenu"));
        Assert.False(g.Shown("SplashScreen"));
        Assert.True(g.Controller.isMenuRunning);
        Assert.True(g.Fired("Stable.showMainMenu"));
        // The play button is checked only after twenty more frames, not as soon as MainMenu shows.
        g.Frames(20);
        Assert.NotNull(g.Drawn("DUG_btnPlay"));
    }

    [Theory]
    [InlineData("DUG_btnConfirm", true, "LoginConfirmScreen.signInSuccess")]
    [InlineData("DUG_btnExit", false, "LoginConfirmScreen.back")]
    public void SignInPromptYesSignsInAndLoadsNoPlaysOn(string answer, bool signedIn, string outcome) {
        using Game g = Game.Start();
        g.Press("DUG_btnPlay");
        g.RunUntil(() => g.Shown("LoginConfirmScreen"));
        g.Press(answer);
        g.RunUntil(() => g.Shown("CarouselScreen"));
        Assert.False(g.Shown("LoginConfirmScreen"));
        Assert.Equal(signedIn, LegoAPI.Instance.IsSignedIn);
        Assert.True(g.Fired(outcome));
        // Only the confirm row logs a successful stable load.
        Assert.Equal(signedIn, g.Log.Contains("[LegoAPI] LoadStableGame ok"));
        Assert.True(g.Fired("Stable.gameStartIntroFirstTime"));
        Assert.True(g.Gsf.hasAskedToSignIn);
    }

    [Fact]
    public void LoadChainRestoresUnlocksHorseAndHelp() {
        using Game g = Game.Start(signedIn: true, balance: 7, save: Save);
        Assert.True(g.Fired("Stable.gameLoaded"));
        Assert.True(g.Gsf.isLoadFinished);
        Assert.Equal(7, Facades<PlayerDataFacade>.Instance.Score);
        // The Hair unlocks 0,1,2,3 from Save leave items 4 and 5 of the six locked.
        Assert.Equal(new[] { false, false, false, false, true, true }, g.Controller.carouselItems["Hair"].Select(i => i.isLocked));
        Assert.False(g.Controller.carouselItems["Accessories"][3].isLocked);
        Assert.True(g.Controller.carouselItems["Accessories"][2].isLocked);
        // INGAME_CLEAN is listed under helpFacade in Save, but INGAME_FOOD is not.
        Assert.False(g.Help.needsHelp(HelpFacade.INGAME_CLEAN));
        Assert.True(g.Help.needsHelp(HelpFacade.INGAME_FOOD));
        // The horse entry in Save ends in A_Bells, so only that accessory child is shown.
        Assert.True(g.Child("HorseRigged1", "A_Bells").activeSelf);
        Assert.False(g.Child("HorseRigged1", "A_Rosette").activeSelf);
        // The horse is known, so play skips the first-horse carousel.
        g.Press("DUG_btnPlay");
        g.RunUntil(() => g.Shown("IntroScreen"));
        Assert.True(g.Fired("Stable.gameStartIntro"));
        Assert.False(g.Fired("Stable.gameStartIntroFirstTime"));
        // The first value in the horse entry, 2, is expected as bodyID.
        Assert.Equal(2, g.Controller.HorseData.bodyID);
    }
}
