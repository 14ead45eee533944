/// <summary>
/// Collection scope, where FRIENDS equals 0, so a default value selects it rather than GLOBAL.
/// </summary>
public enum GK_CollectionType {
    GLOBAL = 1,
    FRIENDS = 0
}
