/*
 * Drives the robot skin's Animator, wheel mesh and body turning from the MainPlayer that calls it
 * through SkinInterface, and plays its voice sounds. InternalStart stores the player, and if that
 * has happened by the time Start runs, Start hands the player to the animator's
 * StateMachineRouter. Animator state changes then come back through InternalStateFromAnimator,
 * which plays voice lines and switches the tears and the cry loop. InternalUpdate runs each frame:
 * it smooths the Speed parameter and turns the body toward rotationTo, which InternalMoveInput and
 * InternalWinItem set. The blocked fade uses DOTween tweens tagged "CryingBot_" plus the player
 * name, so every new fade, reset or destroy kills the old one first.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Ixmefen.Utils;
using PigeonCoopToolkit.Effects.Trails;
using DarkTonic.MasterAudio;

public class DefaultBot : MonoBehaviour, SkinInterface
{
  /// <summary>
  /// Set by InternalStart. InternalReset and InternalSetBlockedState read player.name for the tween
  /// id, so InternalStart must run before either of them.
  /// </summary>
  MainPlayer player;
  public GameObject wheels;
  public Trail[] trails;
  public GameObject tears;
  public GameObject extinguisherCannon;
  public GameObject extinguisherParticles;
  //visuals
  public float rotationTo;
  public GameObject body;
  public Animator anim;
  /// <summary>
  /// True while the stuck or crying state is on. It caps Speed at 0.2 in InternalUpdate and decides
  /// which way InternalSetBlockedState fades.
  /// </summary>
  public bool blocked;
  public GameObject[] toDisableInUi;
  public bool demoMode;

    /// <summary>
    /// Handle to the 3D cry sound started on entering Cry. It is kept so the sound can be stopped
    /// on Cry exit, on unblocking, on reset and on destroy.
    /// </summary>
    public PlaySoundResult crySound;

    /// <summary>
    /// Smoothed value between 0 and 1 that heads toward 1 while the player moves and toward 0 when
    /// it stops.
    /// </summary>
    float moveAnimLerp;
  /// <summary>
  /// Last direction given, used to spot a reversal while pushing.
  /// </summary>
  Directions prevDir;
  /// <summary>
  /// Counts taps since the last reset. Starting from 0, taps one to five only increment it, and the
  /// sixth tap, seen with a count of 5, triggers tickle type 2.
  /// </summary>
  int tickleAmount;
  public void Start () {
    if (player != null)
    {
            // Lets the animator's state enter and exit events reach MainPlayer.StateFromAnimator.
            anim.GetBehaviour<StateMachineRouter>().player = player;
    }
    if (demoMode)
    {
      anim.SetTrigger("Default");
    }


        // Replaces anything under the cannon with a fresh copy of the shared extinguisher
        // particles. The copy stays disabled until InternalObstacleGetRidAnim turns it on.
        if (extinguisherCannon != null)
        {
            Ixmefen.Utils.Tools.RemoveChildren(extinguisherCannon);

            var particles = Instantiate(SharedData.worldManager.extinguisherParticles, Vector3.zero, Quaternion.identity);
            // With worldPositionStays false the copy keeps local values, and the next line then
            // centres it on the cannon.
            particles.transform.SetParent(extinguisherCannon.transform, false);
            particles.transform.localPosition = Vector3.zero;
            Ixmefen.Utils.Tools.Enabled(particles, false);

            extinguisherParticles = particles;
        }
    }

    /// <summary>
    /// Animator calls are guarded by this check. An Animator without an avatar counts as not ready,
    /// so the guarded calls do nothing.
    /// </summary>
    public bool IsAnimInitalized()
    {
        if (anim != null && anim.avatar != null) return true;
        return false;
    }

  public void InternalStart (MainPlayer p) {
    player = p;

    // Each listed object is disabled when the player is shown in the UI and enabled otherwise. An
    // empty array changes nothing.
    foreach (GameObject g in toDisableInUi)
    {
      if(p.shownInUi){
        Tools.Enabled(g, false);
      }else{
        Tools.Enabled(g, true);
      }
    }
  }

  public void OnDestroy () {
        if (crySound != null && crySound.ActingVariation != null)
        {
            crySound.ActingVariation.Stop();
        }

        InternalReset();
  }

  public void InternalReset () {
    blocked = false;
    // Kills any blocked fade still running, so it cannot write "blocked" back after the reset sets
    // it to 0.
    DOTween.Kill("CryingBot_" + player.name);
    if (tears != null) {
      tears.SetActive(false);
    }

        if (crySound != null && crySound.ActingVariation != null)
        {
            crySound.ActingVariation.Stop();
        }

        if (IsAnimInitalized())
        {
            anim.SetFloat("blocked", 0);
            // Only a Cry state is forced back to Idle; all other states are left alone.
            if (anim.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("Cry")) {
                anim.Play("Idle");
            }
        }
		
	}

	public void InternalUpdate () {
    if (player.magnitude > 0 && wheels != null) {
      wheels.transform.Rotate (player.undoAnimation ? -player.magnitude * 100 : player.magnitude * 100, 0, 0);
    }

    // The lerp rate is 10 for normal moves and 3 for undo. At 60 fps the normal rate gives about
    // 0.167, so each frame closes roughly a sixth of the gap.
    moveAnimLerp = Mathf.Lerp (moveAnimLerp, player.magnitude > 0 ? 1 : 0, Time.deltaTime * (player.undoAnimation ? 3 : 10));

    if (!blocked && IsAnimInitalized ()) {
      anim.SetFloat ("Speed", moveAnimLerp);
    } else if (IsAnimInitalized ()){
      // While blocked, Speed is capped at 0.2, so the walk animation barely plays.
      anim.SetFloat ("Speed", Mathf.Clamp (moveAnimLerp, 0, .2f));
    }

      // Eases the body's yaw toward the negated rotationTo. For example, UP stores -90 and the
      // body ends at 90.
      body.transform.localRotation = Quaternion.Lerp (body.transform.localRotation, Quaternion.Euler (new Vector3 (0, -rotationTo, 0)), 10 * Time.deltaTime);
  }
  public void InternalMoveInput (Directions dir, bool isPushing) {
    // When the bot reverses direction while pushing, push is dropped and set again 0.1 s later, so
    // the animator sees a fresh change to push.
    if (SharedData.inputs.isOpositeDirection(prevDir, dir) && isPushing)
    {
            anim.SetBool ("push", false);
            Tools.Delay(.1f, () => {
                anim.SetBool("push", true);
            });
        }
    else if (IsAnimInitalized ()) {
      anim.SetBool ("push", isPushing);
    }

        if (dir == Directions.UP) {
      rotationTo = -90;
    } else if (dir == Directions.LEFT) {
      rotationTo = 0;
    } else if (dir == Directions.DOWN) {
      rotationTo = 90;
    } else if (dir == Directions.RIGHT) {
      rotationTo = 180;
    }

    // Stored after the reversal check, so the next call compares against this direction.
    prevDir = dir;
  }
  public void InternalWarpTo (Vector2 pos) {
    // Clearing every trail on a warp keeps a streak from being drawn from the old position.
    if (trails == null) return;
    if (trails.Length > 0) {
      foreach (Trail t in trails) {
        t.ClearSystem (true);
      }
    }
  }
  public void InternalCannotMove () {
    if (IsAnimInitalized ())
      anim.SetTrigger ("no");
  }
  public void InternalHappyTime () {
    if (IsAnimInitalized ())
      anim.SetTrigger ("happyTime");
  }
  public void InternalCancelHappyTime () {
    if (IsAnimInitalized ())
      anim.ResetTrigger ("happyTime");
  }
  public void InternalWinItem (bool boolean) {
    if (IsAnimInitalized ())
      anim.SetBool ("grabKey", boolean);
    rotationTo = 90;
  }
  public void InternalSetBlockedState (bool value) {
    // Acts only on a change of state. A repeated value only stops the cry sound (when false) and
    // reassigns blocked.
    if (value == true && blocked == false) {
      DOTween.Kill ("CryingBot_" + player.name);
      // Fades "blocked" from its current value to 1 over one second, and clears push once the
      // value passes 0.5.
      DOVirtual.Float (anim.GetFloat("blocked"), 1, 1, (x) => {
          if (!IsAnimInitalized()) return;
          if (x > .5f) {
              anim.SetBool("push", false);
          }
          anim.SetFloat("blocked", x);
      }).SetId("CryingBot_" + player.name);
    } else if (value == false && blocked == true) {
      DOTween.Kill ("CryingBot_" + player.name);
      // Fades back to 0 over one second. On completion it leaves Cry, hides the tears and stops
      // the cry sound.
      DOVirtual.Float (anim.GetFloat("blocked"), 0, 1, (x) => {
          if (!IsAnimInitalized()) return;
          anim.SetFloat("blocked", x);
      }).OnComplete(() => {
          if (anim.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("Cry"))
          {
              anim.Play("Idle");
          }
          if (tears != null)
          {
              tears.SetActive(false);
          }

                    if (crySound != null && crySound.ActingVariation != null)
                    {
                        crySound.ActingVariation.Stop();
                    }
                }).SetId("CryingBot_" + player.name);
    }
    // Stops the sound at once on any false value, without waiting for the fade to finish.
    if(!value && crySound != null && crySound.ActingVariation != null)
    {
            crySound.ActingVariation.Stop();
    }

        blocked = value;
  }

  public void InternalSetAnimTrigger(string triggerName) {
    if (IsAnimInitalized ()) {
      anim.SetTrigger(triggerName);
    }
  }

  public void InternalStateFromAnimator(int animHash, StateMachineSource source)
  {
    // Every case except Cry reacts only on OnStateEnter. Cry also handles OnStateExit, to undo the
    // tears and the sound.
    if(animHash == Animator.StringToHash("tickle") && source == StateMachineSource.OnStateEnter)
    {
            MasterAudio.PlaySoundAndForget("PR8_Vox_Tap1");
        }
    else if (animHash == Animator.StringToHash("tickle2") && source == StateMachineSource.OnStateEnter)
    {
            MasterAudio.PlaySoundAndForget("PR8_Vox_Tap2");
        }
    else if (animHash == Animator.StringToHash("StopIt") && source == StateMachineSource.OnStateEnter)
    {
            MasterAudio.PlaySoundAndForget("PR8_Vox_Tap3");
        }
    else if (animHash == Animator.StringToHash("Hello") && source == StateMachineSource.OnStateEnter)
    {
            MasterAudio.PlaySoundAndForget("PR8_Vox_Hello");
        }
    else if (animHash == Animator.StringToHash("Happy") && source == StateMachineSource.OnStateEnter)
    {
            MasterAudio.PlaySoundAndForget("PR8_Vox_Win");
        }
    else if (animHash == Animator.StringToHash("Cry") && source == StateMachineSource.OnStateEnter)
    {
      if (tears != null)
      {
        tears.SetActive(true);
      }

            // The main player gets PR8_Vox_Stuck and any other player gets TrappedFriendLoop. The
            // sound is attached to this transform, and its handle is kept for stopping.
            crySound = MasterAudio.PlaySound3DAtTransform(player.isMainPlayer ? "PR8_Vox_Stuck" : "TrappedFriendLoop", transform);
    }else if (animHash == Animator.StringToHash("Cry") && source == StateMachineSource.OnStateExit)
    {
            if (tears != null)
            {
                tears.SetActive(false);
            }

            if(crySound != null && crySound.ActingVariation != null) crySound.ActingVariation.Stop();
    }
  }

  public void InternalTap()
  {
    if (IsAnimInitalized())
    {
      if(tickleAmount > 4)
      {
        anim.SetInteger("tickleType", 2);
        // This moves SharedData.player, which may not be the owner of this skin.
        SharedData.player.MoveCommand(Directions.DOWN);
        tickleAmount = 0;
      }else{
                tickleAmount++;
                // Range(0, 100) on ints returns 0 to 99, so types 0 and 1 are each chosen half the
                // time.
                anim.SetInteger("tickleType", UnityEngine.Random.Range(0, 100) >= 50 ? 1 : 0);
      }

      anim.SetTrigger("tickle");
    }
  }

  public void InternalHello()
  {
    if (IsAnimInitalized())
    {
            anim.SetTrigger("Hello");
    }
  }

  public void InternalFail()
  {
        MasterAudio.PlaySoundAndForget("PR8_Vox_Fail");
  }

  public void InternalObstacleGetRidAnim(ObstacleTools tool, bool active)
  {
    if (!IsAnimInitalized()) return;

    // With the fire tool, active shows the particles and restarts the smoke plume, and inactive
    // hides them. Any other tool plays the "no" trigger.
    if (tool == ObstacleTools.FireTool) {
      if(active)
      {
          anim.SetTrigger("StopFire");
          Tools.Enabled(extinguisherParticles, true);
          extinguisherParticles.GetComponentInChildren<SmokePlume>().ClearSystem(true);
      }else{
          Tools.Enabled(extinguisherParticles, false);
      }
    } else {
      anim.SetTrigger("no");
    }
  }
}
