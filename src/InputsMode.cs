/// <summary>
/// Input contexts: Gameplay is 0 and the default, and Menu is 1.
/// </summary>
public enum InputsMode {
    Gameplay,
    Menu
}
