/// <summary>
/// Yes and No values, where Yes is 0, so the default is Yes, unlike bool.
/// </summary>
public enum ISN_Bool {
    Yes,
    No
}
