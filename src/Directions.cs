/// <summary>
/// Movement directions stored as a byte, with LEFT through UP occupying 0 to 3.
/// </summary>
public enum Directions : byte {
    LEFT,
    DOWN,
    RIGHT,
    UP,
    NONE,
    BLOCKED
}
