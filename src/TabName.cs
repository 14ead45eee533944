/// <summary>
/// Tab ids 0 to 5 plus None at -1, so defaults select CurrentLevel.
/// </summary>
public enum TabName {
    None = -1,
    CurrentLevel = 0,
    Customize = 1,
    Progress = 2,
    Stats = 3,
    Shop = 4,
    Settings = 5
}
