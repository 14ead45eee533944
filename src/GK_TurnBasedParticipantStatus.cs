/// <summary>
/// Participant statuses numbered from Unknown 0 through Done 5 in declared order.
/// </summary>
public enum GK_TurnBasedParticipantStatus {
    Unknown,
    Invited,
    Declined,
    Matching,
    Active,
    Done
}
