using DeepThought;

/// <summary>
/// The game's screen facade, named in the config; the screens are its child nodes.
/// </summary>
public class FriendsScreenFacade : ScreenFacade {
}
