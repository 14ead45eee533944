/// <summary>
/// Purchase kinds: Consumable is 0 and the default, and NonConsumable is 1.
/// </summary>
public enum ISN_InAppType {
    Consumable,
    NonConsumable
}
