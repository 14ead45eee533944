/// <summary>
/// Send modes: RELIABLE is 0 and the default, and UNRELIABLE is 1.
/// </summary>
public enum GK_MatchSendDataMode {
    RELIABLE,
    UNRELIABLE
}
