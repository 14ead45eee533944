/// <summary>
/// Two cloud flow behaviors, where SwitchLeftRight is 0 and the default.
/// </summary>
public enum eCloudFlowBehavior {
    SwitchLeftRight,
    FlowTheSameWay
}
