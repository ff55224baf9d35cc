using System;
using System.Collections.Generic;
using UnityEngine;
using DeepThought;

/// <summary>
/// The avatars named in the config (child nodes, at least Nina) and those added later: the
/// player's loaded look and the friends'.
/// </summary>
public class AvatarFacade : TreeItem {

    private List<AvatarItem> avatars = new List<AvatarItem>();
    private int configCount;

    public override void init() {
        avatars.Clear();
        foreach (TreeItem node in items) {
            avatars.Add(new AvatarItem(node));
        }
        configCount = avatars.Count;
    }

    public AvatarItem this[string avatarName] {
        get { return avatars.Find(a => a.avatarName == avatarName); }
    }

    /// <summary>
    /// Adds the avatar, replacing one of the same name.
    /// </summary>
    public void addAvatar(AvatarItem avatar) {
        int index = avatars.FindIndex(a => a.avatarName == avatar.avatarName);
        if (index >= 0) {
            avatars[index] = avatar;
        } else {
            avatars.Add(avatar);
        }
    }

    /// <summary>
    /// The friend being served: the game controller's CurrentFriendID among the added avatars
    /// other than the player's; Nina when there is none.
    /// </summary>
    public AvatarItem getFriendAvatar() {
        GameControllerFacade gameControllerFacade = Facades<GameControllerFacade>.Instance;
        string playerName = gameControllerFacade.playerName;
        List<AvatarItem> friends = avatars.GetRange(configCount, avatars.Count - configCount).FindAll(a => a.avatarName != playerName);
        if (friends.Count == 0) {
            return this["Nina"];
        }
        return friends[gameControllerFacade.CurrentFriendID % friends.Count];
    }

    /// <summary>
    /// Hair takes a colour of the game controller's hair palette; the other parts any colour.
    /// </summary>
    public Color getRandomColourForBodyPart(int bodyPart) {
        if (bodyPart == 0) {
            ColorPaletteFacade palette = Facades<GameControllerFacade>.Instance.hairPalette;
            return palette.getColor(UnityEngine.Random.Range(0, palette.numItems));
        }
        return new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f));
    }
}
