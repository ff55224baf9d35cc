/// <summary>
/// Three wrap behaviours for AI movement: none, ping-pong, or loop.
/// </summary>
public enum AIWrapMode
{
    None,
    PingPong,
    Loop
}
