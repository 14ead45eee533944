/*
 * Rolls the ball's first child according to the player's movement. All other SkinInterface members
 * are empty, so the ball ignores animation, sound, taps and blocked state.
 */
using UnityEngine;

public class RollingBall : MonoBehaviour, SkinInterface
{
  MainPlayer player;
    public void InternalStart(MainPlayer p) {
      player = p;
    }
    public void InternalReset()
    {

    }

    public void InternalMoveInput(Directions dir, bool isPushing)
    {
    }

    public void InternalHappyTime()
    {

    }

    public void InternalCancelHappyTime()
    {

    }

    public void InternalCannotMove()
    {

    }

    public void InternalWinItem(bool boolean)
    {

    }

    public void InternalWarpTo(Vector2 pos)
    {

    }

    public void InternalSetBlockedState(bool boolean)
    {
    }

  public void InternalStateFromAnimator(int animHash, StateMachineSource source){

  }

  public void InternalSetAnimTrigger(string triggerName) {
  }

  public void InternalUpdate (){
    if(player.magnitude > 0){
      // The first child is taken as the rolling mesh. Each world unit of offset from
      // player.lastPos turns it 90 degrees: z offset about X, and x offset negated about Z. For
      // example, 0.5 units in +x gives -45 about Z, applied on top of the child's current
      // rotation.
      Transform body = transform.GetChild(0);
      body.localRotation = Quaternion.Euler(new Vector3 ((-player.lastPos.z + transform.position.z) * 90, 0 ,-(-player.lastPos.x + transform.position.x) * 90)) * transform.GetChild(0).localRotation;
    }
  }

  public void InternalTap()
  {

  }

  public void InternalFail()
  {

  }

  public void InternalHello()
  {

  }

  public void InternalObstacleGetRidAnim(ObstacleTools tool, bool active)
  {
  }
}
