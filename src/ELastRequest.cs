/// <summary>
/// Identifies the most recent request kind, grouped into system, finance and social calls, with
/// NOTHING as a separate value.
/// </summary>
public enum ELastRequest
{
    // system
    CHECK_SIGN_IN,
    SAVE_COMMON_GAME,
    SAVE_STABLE_GAME,
    SAVE_AVATAR_IMAGE,
    LOAD_GAME,
    GET_LOG_IN_URL,
    // finance
    BALANCE,
    WITHDRAW,
    DEPOSIT,
    // social
    FRIENDSHIPLIST,
    NOTHING
}
