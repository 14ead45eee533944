/// <summary>
/// Menu kinds BaseMenu, Popup and Alert, where BaseMenu is the default.
/// </summary>
public enum MenuType {
    BaseMenu,
    Popup,
    Alert
}
