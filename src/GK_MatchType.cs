/// <summary>
/// Match kinds: TurnBased is 0 and the default, and RealTime is 1.
/// </summary>
public enum GK_MatchType {
    TurnBased,
    RealTime
}
