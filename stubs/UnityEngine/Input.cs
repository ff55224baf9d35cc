// Stand-in for the game engine (UnityEngine): Input (mouse), Screen and Time.
using System;

namespace UnityEngine {

public static class Input {
    public static Vector3 mousePosition {
        get { return new Vector3(Runtime.mouseX, Screen.height - Runtime.mouseTop, 0); }
    }

    public static bool GetMouseButton(int button) {
        return button == 0 && Runtime.buttonHeld;
    }

    public static bool GetMouseButtonDown(int button) {
        return button == 0 && Runtime.buttonDown;
    }
}

public static class Screen {
    public static int width { get { return 800; } }
    public static int height { get { return 600; } }
}

public static class Time {
    /// <summary>
    /// Fixed at one thirtieth of a second; Unity measures each frame's real length.
    /// </summary>
    public static float deltaTime { get { return 1f / 30f; } }
    public static float time { get { return Runtime.time; } }
    public static float realtimeSinceStartup { get { return Runtime.time; } }
}

}
