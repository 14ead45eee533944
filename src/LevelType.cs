/// <summary>
/// Six level kinds, from Level (0, the default) through Link (5).
/// </summary>
public enum LevelType {
    Level,
    Exit,
    Corner,
    LevelSelector,
    NextLevel,
    Link
}
