/// <summary>
/// Six invite recipient responses, numbered from 0 (Accepted) to 5 (NoAnswer).
/// </summary>
public enum GK_InviteRecipientResponse {
    Accepted,
    Declined,
    Failed,
    Incompatible,
    UnableToConnect,
    NoAnswer
}
