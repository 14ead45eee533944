/// <summary>
/// Player connection states, where zero-initialized values read as Unknown.
/// </summary>
public enum GK_PlayerConnectionState {
    Unknown,
    Connected,
    Disconnected
}
