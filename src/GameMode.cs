/// <summary>
/// Four game modes, where Adventure is 0 and therefore the default value.
/// </summary>
public enum GameMode {
    Adventure,
    PerfectMove,
    TimeAttack,
    CollectMania
}
