// Stand-in for the game engine (UnityEngine): Application (platform, levels, web calls) and Debug logging.
using System;

namespace UnityEngine {

public enum RuntimePlatform { WindowsEditor, WindowsPlayer, WindowsWebPlayer, IPhonePlayer, Android }

public static class Application {
    public static RuntimePlatform platform { get { return RuntimePlatform.WindowsWebPlayer; } }
    public static bool isEditor { get { return true; } }
    public static string loadedLevelName { get; internal set; }

    public static void OpenURL(string url) {
        Console.WriteLine("[OpenURL] " + url);
    }

    public static void ExternalCall(string functionName, params object[] args) {
        Console.WriteLine("[ExternalCall] " + functionName + " " + string.Join(", ", args));
    }

    public static void ExternalEval(string script) {
        Console.WriteLine("[ExternalEval] " + script);
    }

    // As in the engine, the level is loaded at the end of the frame (before the next one).
    public static void LoadLevel(string name) {
        Runtime.pendingLevel = name;
    }
}

public static class Debug {
    public static bool isDebugBuild { get { return true; } }

    public static void Log(object message) {
        Console.WriteLine("[Log] " + message);
    }

    public static void LogWarning(object message) {
        Console.WriteLine("[Warning] " + message);
    }

    public static void LogError(object message) {
        Console.WriteLine("[Error] " + message);
    }
}

}
