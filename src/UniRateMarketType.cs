/// <summary>
/// Two market types, where GooglePlay is 0 and therefore the default.
/// </summary>
public enum UniRateMarketType {
    GooglePlay,
    AmazonAppstore
}
