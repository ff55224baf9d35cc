/*
 * Drives the screens and scene objects through events, button presses and clicks. It then checks
 * which screens show, which events fire and how the level objects look. Visibility comes from the
 * screen facades, and looks come from which child meshes of the avatars and treats are active.
 * Several tests fire a facade event with Game.Event to reach a screen directly instead of pressing
 * through the menus.
 */
using System;
using System.Linq;
using DeepThought;
using LUFAPI.application;
using UnityEngine;
using Xunit;

public class ScreensTests {
    [Theory]
    [InlineData("DUG_btnPlay", "LoginConfirmScreen", "Stable.showLoginConfirmScreen")]
    [InlineData("DUG_btnMap", "MapScreen", "Stable.mapViewMainMenu")]
    public void MainMenuButtonsOpenTheirScreens(string button, string screen, string opened) {
        using Game g = Game.Start();
        // The main menu draws no friends logo.
        Assert.Null(g.Drawn("DUG_FriendsLogo"));
        g.Press(button);
        g.RunUntil(() => g.Shown(screen));
        Assert.True(g.Fired(opened));
        g.RunUntil(() => !g.Shown("MainMenu"));
        // Leaving the menu for either screen stops scene clicks.
        Assert.False(g.Controller.isSafeToClick);
    }

    [Fact]
    public void MapFromTheGameOpensLinksAndGoesBackToTheGame() {
        using Game g = Game.InStable();
        g.Press("DUG_btnMap");
        g.RunUntil(() => g.Shown("MapScreen"));
        Assert.True(g.Fired("Stable.mapViewInGame"));
        g.Press("GEN_btnMapPlay");
        // The map's play button opens a link, which shows only as the logged OpenURL line.
        Assert.Contains("[OpenURL] http://www.example.com/salon", g.Log);
        g.Press("DUG_btnBack");
        g.RunUntil(() => g.Shown("InGameScreen"));
        Assert.True(g.Fired("Stable.scene_loadedInGame"));
        // The single showMainMenu is the one fired at boot; going back from the map returns to the
        // game without firing another.
        Assert.Equal(1, g.Count("[Event] Stable.showMainMenu"));
        Assert.False(g.Shown("MapScreen"));
    }

    [Fact]
    public void LevelFadeCoversTheLoadThenClearsWithMidwayAndCompleteEvents() {
        using Game g = Game.InStable("INGAME_CLEAN,INGAME_FOOD");
        g.Press("STB_btnRace");
        g.RunUntil(() => g.Fired("Stable.playGame_race"));
        // Two frames after the race starts, the fade is up as a texture 802 wide, wider than the
        // 800-wide screen.
        g.Frames(2);
        Assert.True(g.Shown("TransitionScreen"));
        Assert.Contains(Runtime.drawn, r => r.kind == "texture" && r.rect.width == 802);
        // Midway fires while the old level is still loaded. The new level loads next, and
        // completion fires only after that.
        g.RunUntil(() => g.Fired("Global.sceneTransitionMidway"), 70);
        Assert.Equal("Stable", Application.loadedLevelName);
        g.RunUntil(() => Application.loadedLevelName == "RaceTrack");
        Assert.False(g.Fired("Global.sceneTransitionComplete"));
        g.RunUntil(() => g.Fired("Global.sceneTransitionComplete"), 70);
        Assert.False(g.Shown("TransitionScreen"));
        g.Frames(1);
        // One frame after completion, no texture is drawn at all.
        Assert.DoesNotContain(Runtime.drawn, r => r.kind == "texture");
        Assert.Equal(1, g.Count("[Event] Global.sceneTransitionMidway"));
    }

    [Fact]
    public void HintShowsForItsTimeThenEnds() {
        using Game g = Game.Start();
        g.Event("Salon.showHint");
        Assert.True(g.Shown("HintScreen"));
        Assert.True(g.Controller.isShowingHint);
        g.Frames(30);
        // After thirty frames the bubble has faded fully in; ten frames after hintEnd it is gone.
        Assert.Equal(1f, g.Drawn("SLN_bubbleLeft").alpha);
        g.RunUntil(() => g.Fired("Salon.hintEnd"), 80);
        g.Frames(10);
        Assert.Null(g.Drawn("SLN_bubbleLeft"));
        Assert.False(g.Controller.isShowingHint);
    }

    [Fact]
    public void StyleLikeNamesTheFriendAndSubmitGetsTheGameReady() {
        using Game g = Game.Start();
        g.Event("Salon.showStyleLike");
        Assert.True(g.Shown("StyleLikeScreen"));
        g.RunUntil(() => !g.Shown("MainMenu"));
        // The header shows the friend's name from the first frame. After 30 frames it settles at x
        // 213.5, and 213.5 + 373 / 2 = 400 centres it on the 800-wide screen.
        Assert.Equal("Nina", g.Drawn("DUG_headerBar").text);
        g.Frames(30);
        Assert.Equal(new Rect(213.5f, 10, 373, 48), g.Drawn("DUG_headerBar").rect);
        Assert.Null(g.Drawn("DUG_score"));
        g.Press("DUG_btnSubmit");
        g.RunUntil(() => g.Shown("MainMenu"));
        Assert.True(g.Fired("Salon.hideHint"));
        Assert.True(g.Fired("Salon.gameReady"));
        Assert.True(g.Controller.hasShownIntro);
        Assert.False(g.Shown("StyleLikeScreen"));
    }

    [Fact]
    public void CheatScreenStepsTheCustomersHairAndAccessoryThenGoesBack() {
        using Game g = Game.Start();
        g.Event("Stable.cheatView");
        g.RunUntil(() => g.Shown("CheatScreen") && !g.Shown("MainMenu"));
        g.Frames(30);
        Assert.True(g.Child("Avatar_Customer", "H_Ponytail").activeSelf);
        // Clicks in the right column step the customer: a click at y 330 steps the hair mesh and
        // one at y 150 steps the accessory. Each step turns the old mesh off.
        g.Click(710, 330);
        Assert.True(g.Child("Avatar_Customer", "H_Bob").activeSelf);
        Assert.False(g.Child("Avatar_Customer", "H_Ponytail").activeSelf);
        Assert.True(g.Child("Avatar_Customer", "A_Aliceband").activeSelf);
        g.Click(710, 150);
        Assert.True(g.Child("Avatar_Customer", "A_Bow").activeSelf);
        Assert.False(g.Child("Avatar_Customer", "A_Aliceband").activeSelf);
        g.Press("DUG_btnBack");
        g.RunUntil(() => g.Shown("MainMenu"));
        Assert.True(g.Fired("Salon.showMainMenu"));
        Assert.False(g.Shown("CheatScreen"));
    }

    [Fact]
    public void SalonEventsDressTheWorkerWashTheHairAndSwitchTheLight() {
        using Game g = Game.Start();
        foreach (string girl in new[] { "Avatar_Worker", "Avatar_Sitting", "Avatar_Customer" }) {
            Assert.False(g.Child(girl, "RidingHat").activeSelf, girl);
            Assert.False(g.Child(girl, "A_Bow").activeSelf, girl);
        }
        g.Event("Salon.setupSalon");
        Assert.True(g.Child("Avatar_Worker", "H_Ponytail").activeSelf);
        Assert.False(g.Child("Avatar_Worker", "H_Bob").activeSelf);
        Assert.True(g.Child("Avatar_Sitting", "H_Washing").activeSelf);
        // GetComponentsInChildren without true lists only active objects, so a count of 1 means
        // the washing hair is the only hair mesh showing.
        Assert.Equal(1, g.Item<GameItem>("Avatar_Sitting").GetComponentsInChildren<Transform>().Count(t => t.name.StartsWith("H_")));
        Light light = g.Item<GameItem>("Spotlight").light;
        Assert.True(light.enabled);
        // The spotlight is on at setup and off 32 frames later.
        g.Frames(32);
        Assert.False(light.enabled);
        g.Event("Stable.cheatView");
        g.Frames(30);
        Assert.True(g.Child("Avatar_Customer", "A_Aliceband").activeSelf);
        g.Click(710, 330);
        Assert.True(g.Child("Avatar_Customer", "H_Bob").activeSelf);
        // Each reset leaves the customer in the default look, and the next visit sets up again.
        for (int visit = 0; visit < 2; visit++) {
            // A reset undoes both the cheat screen's steps and the setup: the default ponytail, a
            // single hair mesh, no accessory and the default lip colour.
            g.Event("Salon.resetCustomer");
            Assert.False(g.Child("Avatar_Customer", "A_Aliceband").activeSelf);
            foreach (string girl in new[] { "Avatar_Customer", "Avatar_Sitting" }) {
                Assert.True(g.Child(girl, "H_Ponytail").activeSelf, girl);
                Assert.Equal(1, g.Item<GameItem>(girl).GetComponentsInChildren<Transform>().Count(t => t.name.StartsWith("H_")));
            }
            Assert.Equal(new Color(0.85f, 0.35f, 0.45f), g.Item<GameItem_Avatar>("Avatar_Customer").avatar.lipColor);
            g.Event("Salon.setupSalon");
            Assert.True(g.Child("Avatar_Sitting", "H_Washing").activeSelf);
        }
    }

    [Fact]
    public void PlayersAvatarIsDressedAsNinaInARidingHat() {
        using Game g = Game.Start();
        // The hair object is kept so the test can later check that the loaded save switched it
        // off.
        GameObject hair = g.Child("Avatar_GirlOutside1", "H_Ponytail");
        Assert.True(hair.activeSelf);
        Assert.Equal(new Color(0.4f, 0.25f, 0.12f), hair.GetComponent<Renderer>().material.color);
        foreach (string part in new[] { "T_Jacket", "B_Jodhpurs", "S_RidingBoots", "RidingHat" }) {
            Assert.True(g.Child("Avatar_GirlOutside1", part).activeSelf, part);
        }
        foreach (string part in new[] { "H_Bob", "T_Tshirt", "B_Jeans", "S_Boots", "A_Bow" }) {
            Assert.False(g.Child("Avatar_GirlOutside1", part).activeSelf, part);
        }
        // After sign-in, a common save whose avatar part 0 is H_Bob swaps only the hair; the
        // jacket and the rest of the outfit stay on.
        LegoAPI.Instance.checkLogIn(null, null, 1);
        LegoAPI.Instance.setCommonSave("<save><avatar name=\"Zoe\"><part id=\"0\" mesh=\"H_Bob\"/></avatar></save>");
        g.Gsf.loadGame();
        Assert.True(g.Child("Avatar_GirlOutside1", "H_Bob").activeSelf);
        Assert.False(hair.activeSelf);
        Assert.True(g.Child("Avatar_GirlOutside1", "T_Jacket").activeSelf);
    }

    [Fact]
    public void FriendsAvatarsComeFromTheServicesList() {
        // The signed-in load chain fetches the server's friends once the balance is back.
        using Game g = Game.Start(true, 0, null, true, "&lt;friend id=&quot;Zoe&quot;&gt;&lt;save&gt;&lt;avatar name=&quot;Zoe&quot;&gt;"
            + "&lt;part id=&quot;0&quot; mesh=&quot;H_Bob&quot;/&gt;&lt;/avatar&gt;&lt;/save&gt;&lt;/friend&gt;", "<friend id=\"Amy\"/>", "<friend>");
        Assert.Contains("Friend Avatar added - Zoe - True", g.Log);
        AvatarFacade avatars = Facades<AvatarFacade>.Instance;
        Assert.Equal("H_Bob", avatars["Zoe"].Hair.MeshName);
        // A friend without a save keeps the default ponytail, and the entry with no id is filed
        // under "no name".
        Assert.Equal("H_Ponytail", avatars["Amy"].Hair.MeshName);
        Assert.Equal("H_Ponytail", avatars["no name"].Hair.MeshName);
        Assert.Contains("Prob NAME: no name", g.Log);
        g.Event("Salon.showStyleLike");
        g.Frames(2);
        // Once friends come from the service, the style-like header shows the first friend's name.
        Assert.Equal("Zoe", g.Drawn("DUG_headerBar").text);
    }

    [Theory]
    [InlineData(0, "CafeCake")]
    [InlineData(1, "CafeIceCream")]
    [InlineData(2, "CafeSmoothie")]
    public void CafeTreatShowsOnlyTheChosenParts(int type, string prefab) {
        using Game g = Game.Start();
        RecipeModelFacade recipes = (RecipeModelFacade)FacadeManager.Instance.getItem("facades.recipeModelFacade");
        // The type picks the prefab. choc2, cream1 and sprinkles3 come out as the children
        // container2, filling1 and topping3.
        GameObject treat = recipes.getCafeItem(type, "choc2", "cream1", "sprinkles3");
        Assert.StartsWith(prefab, treat.name);
        // Only active children are listed, so the array holds just the chosen parts, in hierarchy
        // order.
        string[] shown = treat.GetComponentsInChildren<Transform>().Where(t => t.gameObject != treat).Select(t => t.name).ToArray();
        Assert.Equal(new[] { "container2", "filling1", "topping3" }, shown);
    }

    [Fact]
    public void LUFSettingsApplyTheConfigsServiceSettings() {
        using Game g = Game.Start();
        TreeItem settings = FacadeManager.Instance.getItem("config.LUFSettings");
        // Each configured value lands in the settings class, and the login URL is built from the
        // service URL with its trailing slash removed.
        Assert.Equal(settings.getItem("stateServicesURL").Value.String, ApplicationSettings.STATESERVICE_URL);
        Assert.Equal(settings.getItem("gameId").Value.String, ApplicationSettings.STATESERVICE_GAME_ID);
        Assert.Equal(settings.getItem("key").Value.String, ApplicationSettings.STATESERVICE_XOR_KEY);
        Assert.StartsWith(ApplicationSettings.STATESERVICE_URL.TrimEnd('/') + "/login?gameId=", LegoAPI.Instance.loginURL);
    }

    [Fact]
    public void SceneComponentsTurnAndMoveTheirObjects() {
        using Game g = Game.Start(signedIn: true);
        Transform mill = g.Item<GameItem>("Windmill").transform;
        Transform vane = GameObject.Find("WeatherVane").transform;
        float millZ = mill.eulerAngles.z;
        float vaneY = vane.eulerAngles.y;
        // An event sent to the fork sets its target angle, and within 90 frames it faces 90
        // degrees. Meanwhile the windmill turns 60 degrees in 30 frames, and the vane turns 90,
        // wrapped into 0 to 360 by Mathf.Repeat.
        g.Send("cleanFork", "targetAngle", "angle", "90");
        g.Frames(30);
        Assert.Equal(millZ + 60f, mill.eulerAngles.z, 2);
        Assert.Equal(Mathf.Repeat(vaneY + 90f, 360f), vane.eulerAngles.y, 1);
        g.Frames(60);
        Assert.Equal(90f, g.Item<GameItem>("cleanFork").transform.eulerAngles.y, 1);
        g.Press("DUG_btnPlay");
        g.RunUntil(() => g.Shown("CarouselScreen"));
        g.Frames(40);
        Transform camera = GameObject.Find("Main Camera").transform;
        // After 40 frames on the carousel, the main camera sits at the carousel camera's position.
        Assert.Equal(GameObject.Find("CarouselCamera").transform.position, camera.position);
        Carousel ring = GameObject.Find("Carousel").GetComponent<Carousel>();
        // Six slots sit on a ring turned to 180, and a slot's angle changes within three frames,
        // so the slots keep spinning.
        Assert.Equal(6, ring.slots.Length);
        Assert.Equal(180f, ring.transform.localEulerAngles.y, 1);
        float spin = ring.slots[3].transform.eulerAngles.y;
        g.Frames(3);
        Assert.NotEqual(spin, ring.slots[3].transform.eulerAngles.y);
    }
}
