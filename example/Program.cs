// The host's part: starts the engine stand-in, loads the first level and plays a script of input.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program {
    public static void Main(string[] args) {
        // The script comes from the file named by the first argument, or from standard input when
        // there is none.
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        // The first level is loaded before any command runs, so the script acts on it.
        Application.LoadLevel("Loader");
        string line;
        while ((line = input.ReadLine()) != null) {
            line = line.Trim();
            // Blank lines are skipped, which guarantees that the split in Run yields at least one
            // word.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            // A quit command stops reading, and any lines after it are ignored.
            if (!Run(line)) return;
        }
    }

    static float Num(string s) {
        // The invariant culture makes "0.5" parse with a dot in every locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    // Carries out one command; false when the script asks to quit.
    static bool Run(string line) {
        string[] w = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // rest is everything after the command word, so "event start game" gives "start game".
        string rest = line.Substring(w[0].Length).Trim();
        switch (w[0]) {
            case "frames":
                Runtime.Frames(int.Parse(w[1]));
                break;
            case "mouse":
                Runtime.SetMouse(Num(w[1]), Num(w[2]));
                break;
            case "click":
                // The button is down for exactly one frame, then up for one frame.
                Runtime.SetMouse(Num(w[1]), Num(w[2]));
                Runtime.SetButton(true);
                Runtime.Frame();
                Runtime.SetButton(false);
                Runtime.Frame();
                break;
            case "press":
                Runtime.SetButton(true);
                break;
            case "release":
                Runtime.SetButton(false);
                break;
            case "over":
                // An empty rest clears over to null.
                Runtime.over = rest.Length > 0 ? rest : null;
                break;
            case "event":
                DeepThought.FacadeManager.Instance.dispatchEvent(rest);
                break;
            case "screen":
                foreach (GUI.Record r in Runtime.drawn) {
                    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1},{2},{3},{4} {5} \"{6}\" {7}",
                        r.kind, r.rect.x, r.rect.y, r.rect.width, r.rect.height, r.style, r.text, r.alpha));
                }
                break;
            case "quit":
                Runtime.Quit();
                return false;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        return true;
    }
}
