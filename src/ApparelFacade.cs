using DeepThought;

/// <summary>
/// The apparel items of each body part, read from the config children hair, top, bottom and shoes.
/// </summary>
public class ApparelFacade : TreeItem {

    /// <summary>
    /// Config node names of the body parts, in part order (0 hair, 1 top, 2 bottom, 3 shoes).
    /// </summary>
    internal static readonly string[] PART_NAMES = { "hair", "top", "bottom", "shoes" };

    public ApparelItem[][] apparelItems;

    public override void init() {
        apparelItems = new ApparelItem[PART_NAMES.Length][];
        for (int i = 0; i < PART_NAMES.Length; i++) {
            TreeItem part = getItem(PART_NAMES[i]);
            apparelItems[i] = new ApparelItem[part.items.Count];
            for (int j = 0; j < part.items.Count; j++) {
                apparelItems[i][j] = new ApparelItem(part.items[j]);
            }
        }
    }
}
