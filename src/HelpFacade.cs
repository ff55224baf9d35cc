/*
 * Tracks which help prompts the player has used as a list of string keys, saving it as a comma
 * list inside a helpFacade element or reloading it from a bare comma list. init must run before
 * any other call, since it creates the list.
 */
using UnityEngine;
using System.Collections.Generic;
using DeepThought;

public class HelpFacade : TreeItem {
    public static string MAIN_MENU_PLAY = "MAIN_MENU_PLAY";
    public static string MAIN_MENU_CUSTOM = "MAIN_MENU_CUSTOM";
    public static string HINT = "HINT";
    public static string RACE_MOUSE = "RACE_MOUSE";
    public static string INGAME_CLEAN = "INGAME_CLEAN";
    public static string INGAME_FOOD = "INGAME_FOOD";
    public static string INGAME_RACE = "INGAME_RACE";
    public static string INGAME_CUSTOM = "INGAME_CUSTOM";
    public static string FIRST_GO = "FIRST_GO";
    public static string MINIGAME_FORK = "MINIGAME_FORK";
    public static string MINIGAME_BRUSH = "MINIGAME_BRUSH";
    public static string MINIGAME_SPRAY = "MINIGAME_SPRAY";



    private List<string> help;
        
    public override void init() {
        base.init();
        help = new List<string>();
    }

    /// <summary>
    /// Adds each key at most once; needsHelp stays true for a key until this is called with it.
    /// </summary>
    public void usedHelp(string helpUsed) {
        if (!help.Contains(helpUsed)) {
            help.Add(helpUsed);
        }
    }
	
	public bool needsHelp(string helpUsed) {
        return (!help.Contains(helpUsed));
    }

    public string xmlSaveString() {
        string returnString = "<helpFacade>";
        foreach (string item in help) {
            returnString += item + ",";
        }
        // With no keys used the string ends in the opening tag, so nothing is trimmed.
        if (returnString.Length > 0) {
            if (returnString.Substring(returnString.Length - 1) == ",") {
                returnString = returnString.Substring(0, returnString.Length - 1);
            }
        }

        returnString += "</helpFacade>";
        return returnString;
    }

    public void loadString(string loadString) {
        // Replaces the whole list with the split entries as given, without element tags and
        // without removing repeats.
        help = new List<string>(loadString.Split(new char[] { ',' }));
    }
}
