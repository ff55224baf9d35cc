// Replacement for the studio framework DeepThought: a game item that marks a place in a level.
namespace DeepThought {
    public class GameItem_Locator : GameItem {
    }
}
