/// <summary>
/// Popup identifiers with explicit values 0 to 23, plus None at -1. Because None is not 0, a
/// default-initialized PopupName is ReloadUndos, not None.
/// </summary>
public enum PopupName {
    None = -1,
    ReloadUndos = 0,
    ExtendsUndos = 1,
    ViewAds = 2,
    ReloadedUndos = 3,
    UpgradedUndo = 4,
    Levels = 5,
    GetMoreBits = 6,
    BestValuePack = 7,
    MisteryBox = 8,
    Language = 9,
    DoorAlert = 10,
    Share = 11,
    AboutKeys = 12,
    NewSkin = 13,
    RecivedBits = 14,
    SolutionEnable = 15,
    Alert = 16,
    UseSocial = 17,
    PremiumDoorAlert = 18,
    Credits = 19,
    ResetAllProgress = 20,
    InviteFriends = 21,
    HowToGetBits = 22,
    CrossPromotion = 23
}
