/// <summary>
/// Device idioms, where Undefined is -1, so the zero default means Phone.
/// </summary>
public enum ISN_InterfaceIdiom {
    Phone = 0,
    Pad = 1,
    Undefined = -1
}
