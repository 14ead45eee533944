/*
 * The contract a skin implements to react to the player. It is handed a MainPlayer at start, then
 * receives movement, tap, reward, failure, animation-state and obstacle callbacks.
 */
using UnityEngine;

public interface SkinInterface {
    void InternalStart(MainPlayer p);
    void InternalReset();
    void InternalUpdate();
    void InternalMoveInput(Directions dir, bool isPushing);
    void InternalHappyTime();
    void InternalCancelHappyTime();
    void InternalWarpTo(Vector2 pos);
    void InternalCannotMove();
    void InternalTap();
    void InternalHello();
    void InternalFail();
    void InternalWinItem(bool boolean);
    void InternalSetBlockedState(bool boolean);
    /// <summary>
    /// source tells which state-machine callback reported animHash, so one method can serve enter,
    /// exit, move and update events.
    /// </summary>
    void InternalStateFromAnimator(int animHash, StateMachineSource source);
    void InternalSetAnimTrigger(string animName);
    void InternalObstacleGetRidAnim(ObstacleTools tool, bool active);
}
