/*
 * Enumerates seven notification categories, numbered 0 to 6 in declared order.
 */
namespace Ixmefen.Notifications {
    public enum NotificationType {
        Stars,
        Bits,
        Share,
        Keys,
        NewKey,
        Timer,
        Moves
    }
}
