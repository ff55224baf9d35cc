// Stand-in for the analytics library with batched sends: metrics are queued and printed when sent.
using System;
using System.Collections.Generic;

public class Playtomic {
    public static void Initialize(int gameId, string gameGuid, string apiKey) {
        Console.WriteLine("[Playtomic] Initialize " + gameId + " " + gameGuid);
    }

    public static class Log {
        static List<string> queue = new List<string>();

        public static void CustomMetric(string name, string group) {
            queue.Add("CustomMetric " + group + " " + name);
        }

        public static void View() {
            queue.Add("View");
        }

        public static void Play() {
            queue.Add("Play");
        }

        /// <summary>
        /// Prints and clears the queue; Playtomic's ForceSend posts the queued events to its
        /// server.
        /// </summary>
        public static void ForceSend() {
            foreach (string metric in queue) {
                Console.WriteLine("[Playtomic] " + metric);
            }
            queue.Clear();
        }
    }
}
