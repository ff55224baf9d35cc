using System;
using System.IO;
using System.Linq;
using System.Xml;
using DeepThought;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One run of the game as the host drives it: a fresh engine and server, the Loader level, frames,
// clicks on what the last frame drew, dispatched events and the printed log.
public sealed class Game : IDisposable {
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    // signedIn, balance, save and friends stand for what the server already holds for the player.
    public static Game Start(bool signedIn = false, int balance = 0, string save = null, bool toMenu = true, params string[] friends) {
        LegoAPI.Reset();
        foreach (string friend in friends) {
            LegoAPI.Instance.addFriend(friend);
        }
        if (signedIn) {
            LegoAPI.Instance.checkLogIn(null, null, 1);
            LegoAPI.Instance.DepositCurrency(balance, null, null);
            if (save != null) {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(save);
                LegoAPI.Instance.SaveStableGame(doc, null, null);
            }
        }
        Game game = new Game();
        game.Boot(toMenu);
        return game;
    }

    // Signed in with a horse and this help seen, played through the intro to the in-game menu.
    public static Game InStable(string help = "", int balance = 0) {
        Game g = Start(true, balance, "<save><horse>0,0,0,0,0,0,0,0,</horse><helpFacade>" + help + "</helpFacade></save>");
        g.Press("DUG_btnPlay");
        g.RunUntil(() => g.Shown("IntroScreen"));
        g.Press("DUG_btnSubmit");
        g.RunUntil(() => g.Shown("InGameScreen"));
        g.Frames(20);
        return g;
    }

    Game() {
        Console.SetOut(output);
    }

    void Boot(bool toMenu) {
        Runtime.Reset();
        FriendsScreen.SKIN_PATH = "Skins/StableSkin";
        Application.LoadLevel("Loader");
        Runtime.Frame();
        if (toMenu) {
            RunUntil(() => Shown("MainMenu") && Fired("Stable.showMainMenu"));
            Frames(20);
        }
    }

    public string Log {
        get { return output.ToString(); }
    }

    public GameControllerFacade Controller {
        get { return Facades<GameControllerFacade>.Instance; }
    }

    public FriendsGameSceneFacade Gsf {
        get { return Facades<FriendsGameSceneFacade>.Instance; }
    }

    public GameObject Child(string item, string name) {
        Transform root = Facades<GameSceneFacade>.Instance.getGameItemReference(item).Value.GameItem.transform;
        return root.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
    }

    // Sends a level item an event as a sequence action would (no sequence in the data sends it).
    public void Send(string item, string name, string key, string value) {
        TreeItem e = new TreeItem("event", null);
        e.addItem(new TreeItem("event", name));
        e.addItem(new TreeItem(key, value));
        Facades<GameSceneFacade>.Instance.getGameItemReference(item).receiveEvent(e);
    }

    public HelpFacade Help {
        get { return Facades<HelpFacade>.Instance; }
    }

    public void Frames(int n) {
        Runtime.Frames(n);
    }

    public void RunUntil(Func<bool> done, int max = 600) {
        for (int i = 0; i < max && !done(); i++) {
            Runtime.Frame();
        }
        Assert.True(done(), "not reached in " + max + " frames");
    }

    public void Event(string name) {
        FacadeManager.Instance.dispatchEvent(name);
    }

    public bool Fired(string name) {
        return Log.Contains("[Event] " + name + Environment.NewLine);
    }

    public int Count(string line) {
        return Log.Split(Environment.NewLine).Count(l => l == line);
    }

    public bool Shown(string screen) {
        return ((ScreenSuperclass)FacadeManager.Instance.getItem("facades.screenFacade." + screen)).isVisible;
    }

    public T Item<T>(string name) where T : GameItem {
        return (T)Facades<GameSceneFacade>.Instance.getGameItemReference(name).Value.GameItem;
    }

    // Clicks as the host does: press for one frame inside the rect, then release.
    public void Click(float x, float y) {
        Runtime.SetMouse(x, y);
        Runtime.SetButton(true);
        Runtime.Frame();
        Runtime.SetButton(false);
        Runtime.Frame();
    }

    public GUI.Record Drawn(string style) {
        return Runtime.drawn.LastOrDefault(r => r.style == style && r.alpha > 0);
    }

    // Clicks the middle of the button drawn with this style, once it is on screen and settled.
    public void Press(string style) {
        RunUntil(() => Drawn(style) != null && OnScreen(Drawn(style).rect), 120);
        Frames(20);
        Rect r = Drawn(style).rect;
        Click(r.x + r.width / 2, r.y + r.height / 2);
    }

    static bool OnScreen(Rect r) {
        return r.x >= 0 && r.y >= 0 && r.x + r.width <= 800 && r.y + r.height <= 600;
    }

    // Points at a level object (the host's "over") and holds the button for a frame.
    public void Pick(string name) {
        Runtime.over = name;
        Click(400, 300);
        Runtime.over = null;
        Runtime.Frame();
    }

    // What the server holds as the stable save.
    public string StableSave() {
        LegoAPI.Instance.LoadStableGame(null, null);
        return LegoAPI.Instance.xmlStringGameLoaded;
    }

    public void Dispose() {
        Console.SetOut(console);
        Assert.DoesNotContain("Exception", Log);
    }
}
