/// <summary>
/// Turn-based match statuses, where Unknown is 0, so unset values read as Unknown.
/// </summary>
public enum GK_TurnBasedMatchStatus {
    Unknown,
    Open,
    Ended,
    Matching
}
