/// <summary>
/// Picker modes numbered 1 to 4, so a zero default matches no member.
/// </summary>
public enum IOSDateTimePickerMode {
    Time = 1,
    Date = 2,
    DateAndTime = 3,
    CountdownTimer = 4
}
