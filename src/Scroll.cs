/// <summary>
/// Scroll axes: Horizontal is 0 and the default, and Vertical is 1.
/// </summary>
public enum Scroll {
    Horizontal,
    Vertical
}
