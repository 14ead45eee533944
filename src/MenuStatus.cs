/// <summary>
/// Menu lifecycle states, where Open is 0, so unset values read as Open.
/// </summary>
public enum MenuStatus {
    Open,
    Closed,
    Opening,
    Closing
}
