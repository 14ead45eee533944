/// <summary>
/// Gravity values: TOP is 0 and the default, and BOTTOM is 1.
/// </summary>
public enum iAdGravity {
    TOP,
    BOTTOM
}
