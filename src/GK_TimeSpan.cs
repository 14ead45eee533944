/// <summary>
/// Time ranges numbered TODAY 0, WEEK 1 and ALL_TIME 2, so TODAY is the default.
/// </summary>
public enum GK_TimeSpan {
    ALL_TIME = 2,
    WEEK = 1,
    TODAY = 0
}
