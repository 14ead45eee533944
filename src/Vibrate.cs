/// <summary>
/// Vibration strengths from Small to Strong, plus Random, where Small is the default.
/// </summary>
public enum Vibrate {
    Small,
    Medium,
    Strong,
    Random
}
