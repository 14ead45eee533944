/// <summary>
/// Level state bits, each a distinct power of two, so Finished|Seen gives 17.
/// </summary>
public enum LevelState : uint {
    None = 0u,
    Finished = 1u,
    FinishedTime = 2u,
    FinishedPerfect = 4u,
    FinishedCollect = 8u,
    Seen = 16u,
    SeenFinished = 32u,
    Discovered = 64u,
    Played = 128u
}
