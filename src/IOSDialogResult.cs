/// <summary>
/// Dialog outcomes, where YES is 0, so default values read as YES.
/// </summary>
public enum IOSDialogResult {
    YES,
    NO,
    RATED,
    REMIND,
    DECLINED
}
