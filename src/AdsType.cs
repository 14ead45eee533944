/// <summary>
/// Classifies ads as Rewarded, Interstital or Other, and Rewarded is the zero default.
/// </summary>
public enum AdsType {
    Rewarded,
    Interstital,
    Other
}
