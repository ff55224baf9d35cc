using System.Collections.Generic;
using UnityEngine;
using DeepThought;

/// <summary>
/// Shows an AvatarItem on the girl model of its object. The model's children are named by mesh:
/// each body part's pieces start with its prefix (H_ hair, T_ top, B_ bottom, S_ shoes), hair
/// accessories with A_; the riding hat is RidingHat and the lips Lips.
/// </summary>
public class GameItem_Avatar : GameItem {

    private static readonly string[] PART_PREFIXES = { "H_", "T_", "B_", "S_" };
    private const string ACCESSORY_PREFIX = "A_";
    private const string RIDING_HAT = "RidingHat";
    private const string LIPS = "Lips";

    private AvatarItem currentAvatar = new AvatarItem();

    public AvatarItem avatar {
        get { return currentAvatar; }
    }

    /// <summary>
    /// A girl shows Nina, the default look, with no hair accessory and no riding hat, until she is
    /// dressed otherwise.
    /// </summary>
    public override void init(TreeItem treeItemReference) {
        base.init(treeItemReference);
        makeGirlFromAvatar("Nina");
        setHairAccessory(string.Empty);
        setActive(RIDING_HAT, false);
    }

    /// <summary>
    /// Dresses the girl in a copy of the named avatar of the AvatarFacade.
    /// </summary>
    public void makeGirlFromAvatar(string avatarName) {
        currentAvatar = Facades<AvatarFacade>.Instance[avatarName].getCopy();
        updateBody();
    }

    public void updatePart(ApparelItem item, int bodyPart) {
        currentAvatar.parts[bodyPart] = item;
        updateBody();
    }

    /// <summary>
    /// For each part that is set, only the child named by its mesh shows, tinted with its colour.
    /// </summary>
    public void updateBody() {
        for (int i = 0; i < PART_PREFIXES.Length; i++) {
            ApparelItem item = currentAvatar.parts[i];
            if (item == null) {
                continue;
            }
            foreach (GameObject go in findChildren(PART_PREFIXES[i])) {
                go.active = go.name == item.MeshName;
                if (go.name == item.MeshName) {
                    setColor(go, item.Color);
                }
            }
        }
        foreach (GameObject go in findChildren(LIPS)) {
            setColor(go, currentAvatar.lipColor);
        }
    }

    /// <summary>
    /// Switches on every child whose name starts with bodyPartName.
    /// </summary>
    public void activateBodyPart(string bodyPartName) {
        setActive(bodyPartName, true);
    }

    /// <summary>
    /// Riding hat on, hair accessories off.
    /// </summary>
    public void setRidingHat() {
        setActive(ACCESSORY_PREFIX, false);
        setActive(RIDING_HAT, true);
    }

    /// <summary>
    /// Shows the named accessory and hides the others; an empty name hides them all.
    /// </summary>
    public void setHairAccessory(string accessoryName) {
        setActive(ACCESSORY_PREFIX, false);
        if (accessoryName.Length > 0) {
            setActive(accessoryName, true);
        }
    }

    private void setActive(string prefix, bool isActive) {
        foreach (GameObject go in findChildren(prefix)) {
            go.active = isActive;
        }
    }

    private List<GameObject> findChildren(string prefix) {
        return findAllChildrenWhosNameIncludes(gameObject, prefix).FindAll(go => go.name.StartsWith(prefix));
    }

    private static void setColor(GameObject go, Color color) {
        if (go.renderer == null) {
            return;
        }
        foreach (Material material in go.renderer.materials) {
            material.SetColor("_Color", color);
        }
    }
}
