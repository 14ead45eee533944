/// <summary>
/// Input device kinds, where None is 0 and the default.
/// </summary>
public enum InputType {
    None,
    Mouse,
    Keyboard,
    Joystick,
    Remote,
    Touch
}
