// Stand-in for the analytics library with events: prints each call.
using System;
using System.Collections.Generic;

public class FlurryBinding {
    /// <summary>
    /// Prints only and ignores apiKey; Flurry's binding opens an analytics session under that key.
    /// </summary>
    public static void startSession(string apiKey) {
        Console.WriteLine("[Flurry] startSession");
    }

    public static void logEvent(string eventName, bool isTimed) {
        Console.WriteLine("[Flurry] logEvent " + eventName);
    }

    public static void logEventWithParameters(string eventName, Dictionary<string, string> parameters, bool isTimed) {
        List<string> pairs = new List<string>();
        if (parameters != null) {
            foreach (KeyValuePair<string, string> pair in parameters) {
                pairs.Add(pair.Key + "=" + pair.Value);
            }
        }
        Console.WriteLine("[Flurry] logEvent " + eventName + " {" + string.Join(", ", pairs) + "}");
    }
}
