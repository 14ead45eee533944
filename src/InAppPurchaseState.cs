/// <summary>
/// Purchase outcomes, where Purchased is 0, so an unset value reads as Purchased.
/// </summary>
public enum InAppPurchaseState {
    Purchased,
    Failed,
    Deferred,
    Restored
}
