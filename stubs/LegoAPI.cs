// Stand-in for the web service client and its server: sign-in, saves, balance and friends, kept in one plain file between runs
// (LEGOAPI_SERVER_FILE, else legoapi-server.xml in the working directory).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

public class LegoAPI {
    public delegate void ReturnFunction();

    static LegoAPI instance;

    public static LegoAPI Instance {
        get {
            if (instance == null) {
                instance = new LegoAPI();
                instance.file = Environment.GetEnvironmentVariable("LEGOAPI_SERVER_FILE") ?? "legoapi-server.xml";
                instance.read();
            }
            return instance;
        }
    }

    // Tests call this to start again from a fresh server: not signed in, no saves, balance 0, no friends, no file.
    public static void Reset() {
        instance = new LegoAPI();
    }

    // What the server holds.
    ESignedIn signedIn = ESignedIn.NOT_SIGNED_IN;
    ELastRequest lastRequest = ELastRequest.NOTHING;
    string commonSave = "";
    string stableSave = "";
    int balance = 0;
    List<string> friends = new List<string>();
    string file;

    // What the last answered request handed back.
    public string xmlStringLoaded { get; private set; } = "";
    public string xmlStringGameLoaded { get; private set; } = "";
    public int currentBalance { get; private set; }
    public string[] friendsList { get; private set; } = new string[0];

    public bool IsSignedIn {
        get { return signedIn == ESignedIn.SIGNED_IN; }
    }

    // Built from the state service setting; empty when that is not set.
    public string loginURL {
        get {
            string url = LUFAPI.application.ApplicationSettings.STATESERVICE_URL;
            if (string.IsNullOrEmpty(url)) {
                return "";
            }
            return url.TrimEnd('/') + "/login?gameId=" + LUFAPI.application.ApplicationSettings.STATESERVICE_GAME_ID;
        }
    }

    // Puts a friend entry on the server's list (tests use it; the game has no call for it).
    public void addFriend(string entry) {
        friends.Add(entry);
        write();
    }

    // Puts the player's common save (<save><avatar .../></save>) on the server (tests use it; the game has no call for it).
    public void setCommonSave(string xml) {
        commonSave = xml;
        write();
    }

    public void checkLogIn(ReturnFunction onSuccess, ReturnFunction onFail) {
        lastRequest = ELastRequest.CHECK_SIGN_IN;
        answer("checkLogIn", IsSignedIn, onSuccess, onFail);
    }

    // signInCode is the sign-in page's result: anything but 0 signs in.
    public void checkLogIn(ReturnFunction onSuccess, ReturnFunction onFail, int signInCode) {
        lastRequest = ELastRequest.CHECK_SIGN_IN;
        if (signInCode != 0) {
            signedIn = ESignedIn.SIGNED_IN;
            write();
        }
        answer("checkLogIn code " + signInCode, signInCode != 0, onSuccess, onFail);
    }

    public void SaveStableGame(XmlDocument save, ReturnFunction onSuccess, ReturnFunction onFail) {
        lastRequest = ELastRequest.SAVE_STABLE_GAME;
        bool ok = IsSignedIn && save != null;
        if (ok) {
            stableSave = save.OuterXml;
            write();
        }
        answer("SaveStableGame", ok, onSuccess, onFail);
    }

    public void LoadCommonGame(ReturnFunction onSuccess, ReturnFunction onFail) {
        lastRequest = ELastRequest.LOAD_GAME;
        if (IsSignedIn) {
            xmlStringLoaded = commonSave;
        }
        answer("LoadCommonGame", IsSignedIn, onSuccess, onFail);
    }

    public void LoadStableGame(ReturnFunction onSuccess, ReturnFunction onFail) {
        lastRequest = ELastRequest.LOAD_GAME;
        if (IsSignedIn) {
            xmlStringGameLoaded = stableSave;
        }
        answer("LoadStableGame", IsSignedIn, onSuccess, onFail);
    }

    public void GetBalance(ReturnFunction onSuccess, ReturnFunction onFail) {
        lastRequest = ELastRequest.BALANCE;
        if (IsSignedIn) {
            currentBalance = balance;
        }
        answer("GetBalance " + balance, IsSignedIn, onSuccess, onFail);
    }

    public void DepositCurrency(int amount, ReturnFunction onSuccess, ReturnFunction onFail) {
        lastRequest = ELastRequest.DEPOSIT;
        if (IsSignedIn) {
            balance += amount;
            write();
        }
        answer("DepositCurrency " + amount, IsSignedIn, onSuccess, onFail);
    }

    public void WithdrawCurrency(int amount, ReturnFunction onSuccess, ReturnFunction onFail) {
        lastRequest = ELastRequest.WITHDRAW;
        if (IsSignedIn) {
            balance -= amount;
            write();
        }
        answer("WithdrawCurrency " + amount, IsSignedIn, onSuccess, onFail);
    }

    public void GetFriendshipList(ReturnFunction onSuccess, ReturnFunction onFail) {
        lastRequest = ELastRequest.FRIENDSHIPLIST;
        if (IsSignedIn) {
            friendsList = friends.ToArray();
        }
        answer("GetFriendshipList " + friends.Count, IsSignedIn, onSuccess, onFail);
    }

    // <server signedIn="true" balance="12"><common>...</common><stable>...</stable><friend>entry</friend>...</server>, saves and entries escaped.
    void read() {
        if (!File.Exists(file)) {
            return;
        }
        XmlDocument doc = new XmlDocument();
        doc.Load(file);
        XmlElement server = doc.DocumentElement;
        signedIn = server.GetAttribute("signedIn") == "true" ? ESignedIn.SIGNED_IN : ESignedIn.NOT_SIGNED_IN;
        balance = int.Parse(server.GetAttribute("balance"));
        commonSave = server["common"].InnerText;
        stableSave = server["stable"].InnerText;
        foreach (XmlElement friend in server.GetElementsByTagName("friend")) {
            friends.Add(friend.InnerText);
        }
    }

    void write() {
        if (file == null) {
            return;
        }
        using (XmlWriter w = XmlWriter.Create(file, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true })) {
            w.WriteStartElement("server");
            w.WriteAttributeString("signedIn", IsSignedIn ? "true" : "false");
            w.WriteAttributeString("balance", balance.ToString());
            w.WriteElementString("common", commonSave);
            w.WriteElementString("stable", stableSave);
            foreach (string friend in friends) {
                w.WriteElementString("friend", friend);
            }
        }
    }

    // The request is done before its callback runs, so a callback may send the next one.
    void answer(string what, bool ok, ReturnFunction onSuccess, ReturnFunction onFail) {
        Console.WriteLine("[LegoAPI] " + what + (ok ? " ok" : " fail"));
        lastRequest = ELastRequest.NOTHING;
        ReturnFunction callback = ok ? onSuccess : onFail;
        if (callback != null) {
            callback();
        }
    }
}
