/// <summary>
/// Event stages numbered 1 to 4, so a zero default names no stage.
/// </summary>
public enum ISN_SoomlaEvent {
    STARTED = 1,
    FINISHED = 2,
    CANCELLED = 3,
    FAILED = 4
}
