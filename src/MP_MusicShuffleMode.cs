/// <summary>
/// Shuffle modes, where Default is 0 and is distinct from the explicit Off.
/// </summary>
public enum MP_MusicShuffleMode {
    Default,
    Off,
    Songs,
    Albums
}
