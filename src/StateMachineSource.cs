/// <summary>
/// State callback kinds, from OnStateEnter (0) through OnStateUpdate (3).
/// </summary>
public enum StateMachineSource {
    OnStateEnter,
    OnStateExit,
    OnStateMove,
    OnStateUpdate
}
