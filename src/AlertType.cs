/// <summary>
/// Alert styles Info, Error and Success, where uninitialized values read as Info.
/// </summary>
public enum AlertType {
    Info,
    Error,
    Success
}
