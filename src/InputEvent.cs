/// <summary>
/// Input event kinds Swipe, Tap and KeyUp, numbered 0 to 2.
/// </summary>
public enum InputEvent {
    Swipe,
    Tap,
    KeyUp
}
