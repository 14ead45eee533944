/// <summary>
/// Playback states, from Stopped (0, the default) through SeekingBackward (5).
/// </summary>
public enum MP_MusicPlaybackState {
    Stopped,
    Playing,
    Paused,
    MPMInterrupted,
    SeekingForward,
    SeekingBackward
}
