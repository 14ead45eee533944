/// <summary>
/// Repeat modes, where Default is 0 and is distinct from the explicit None.
/// </summary>
public enum MP_MusicRepeatMode {
    Default,
    None,
    One,
    All
}
