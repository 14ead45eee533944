/*
 * Drives the player character on the level grid: it holds grid and world positions, moves between
 * tiles, and forwards every animation request to the attached skin. MoveTo, WarpTo, TransitionTo
 * and MoveToUndo set the positions. For MoveTo, Update interpolates tile to tile, chains the next
 * queued input, and on arrival highlights surroundings and reports the move to gameplay. The
 * others use DOTween tweens tagged "player", which OnDestroy kills. The main player also runs
 * looping movement sounds with speed-based pitch, an idle voice timer and a short stop callback. A
 * non-main player only turns its skin to face its own movement.
 */
using System;
using System.Runtime.CompilerServices;
using CodeStage.AntiCheat.ObscuredTypes;
using DarkTonic.MasterAudio;
using DG.Tweening;
using Ixmefen.Utils;
using UnityEngine;

public class MainPlayer : MonoBehaviour
{
	public bool isMainPlayer = true;

	public bool isMoving;

	public bool isPushing;

	public float moveTime = 0.2f;

	public float innactiveTimerMax = 60f;

	public float innactiveTimer;

	public bool movedLastSecond;

	public float movedLastSecondCounter;

	public Vector2 position;

	public bool initialized;

	public bool shownInUi;

	public string skinName;

	public SkinInterface skin;

	public GameObject skinGameObject;

	public Action onStop;

	public Vector2 lastPosition;

	public bool undoAnimation;

	public bool blocked;

	private float soundPitchSpeed;

	private PlaySoundResult trackSound;

	private PlaySoundResult moveSound;

	public float lerp;

	public bool sequencePlaying;

	public Vector3 lastPositionWorld;

	public Vector3 nextPositionWorld;

	public Vector3 lastPos = Vector3.zero;

	public Directions direction = Directions.NONE;

	public Directions faceDirection = Directions.NONE;

	public Vector3 velocity;

	public float magnitude;

	/// <summary>
	/// Replaces any existing skin, parents the new one at the origin with unit scale and lets it
	/// initialise against this player. UI previews go to layer 8 along with all children and are
	/// left uninitialised.
	/// </summary>
	public void Setup(GameObject newSkin)
	{
		if (skinGameObject)
		{
			UnityEngine.Object.Destroy(skinGameObject);
		}
		skinGameObject = newSkin;
		skin = newSkin.GetComponent<SkinInterface>();
		newSkin.transform.SetParent(base.transform, false);
		newSkin.transform.localPosition = Vector3.zero;
		newSkin.transform.localScale = new Vector3(1f, 1f, 1f);
		skin.InternalStart(this);
		if (shownInUi)
		{
			skinGameObject.layer = 8;
			Tools.SetChildrensLayer(base.gameObject, 8);
		}
		initialized = !shownInUi;
	}

	public void Reset(Directions dir)
	{
		faceDirection = Directions.NONE;
		skin.InternalReset();
		MoveCommand(dir, false);
	}

	/// <summary>
	/// Velocity is the world displacement since the previous frame; magnitude stays 0 when it is
	/// zero, and both feed the skin and the sound pitch.
	/// </summary>
	public void Update()
	{
		if (shownInUi || skin == null)
		{
			return;
		}
		velocity = -lastPos + base.transform.position;
		magnitude = 0f;
		if (velocity.sqrMagnitude > 0.0)
		{
			magnitude = velocity.magnitude;
		}
		skin.InternalUpdate();
		lastPos = base.transform.position;
		if (SharedData.isUndoing)
		{
			return;
		}
		if (isMainPlayer)
		{
			if (!sequencePlaying)
			{
				if (isMoving)
				{
					// At 5 per second a tile takes about 0.2 s. Tweened moves set sequencePlaying,
					// which skips this stepping.
					lerp += Time.smoothDeltaTime * 5f;
					Vector3 position = Vector3.Lerp(lastPositionWorld, nextPositionWorld, lerp);
					if (lerp >= 1f)
					{
						isMoving = false;
						// When a new move is chained, only the whole tile is subtracted so the
						// overshoot carries into the next tile: 1.07 becomes 0.07. An overshoot of
						// two or more tiles restarts at 0.
						if (SharedData.inputs.directions.Count != 0)
						{
							SharedData.inputs.CheckNextMove();
							// isMoving was cleared above, so it is true here only if CheckNextMove
							// started another move.
							if (isMoving)
							{
								PlayerStartMove();
								if (lerp >= 2f)
								{
									lerp = 0f;
								}
								else
								{
									lerp--;
								}
								position = Vector3.Lerp(lastPositionWorld, nextPositionWorld, lerp);
							}
							else
							{
								lerp = 0f;
								position = nextPositionWorld;
								PlayerStopMove();
							}
						}
						else
						{
							lerp = 0f;
							PlayerStopMove();
							position = nextPositionWorld;
						}
					}
					base.transform.localPosition = position;
				}
				else if (SharedData.inputs.newMove)
				{
					SharedData.inputs.CheckNextMove();
				}
			}
			// Both loops restart whenever the move sound is not playing, so they are always
			// running in pairs while the player exists.
			if (moveSound == null || !moveSound.ActingVariation.IsPlaying)
			{
				trackSound = MasterAudio.PlaySound3DFollowTransform("PR8_Track", base.transform);
				moveSound = MasterAudio.PlaySound3DFollowTransform("PR8_Move", base.transform);
			}
			// The pitch eases toward magnitude × 25 − 0.5 while moving and toward 0 when idle. For
			// example, 0.04 world units in a frame targets a pitch of 0.5.
			soundPitchSpeed = Mathf.Lerp(soundPitchSpeed, isMoving ? (magnitude * 25f - 0.5f) : 0f, Time.smoothDeltaTime * 10f);
			if (moveSound != null)
			{
				moveSound.ActingVariation.VarAudio.pitch = soundPitchSpeed;
				// The loops stop only once the player is fully still and the pitch has decayed
				// below 0.02, so the sound winds down rather than cutting off.
				if (!isMoving && magnitude == 0f && soundPitchSpeed < 0.02f)
				{
					trackSound.ActingVariation.Stop();
					moveSound.ActingVariation.Stop();
				}
			}
			if (SharedData.isEnabled && !blocked)
			{
				if (!isMoving)
				{
					innactiveTimer += Time.deltaTime;
					// After each bored line the next wait is drawn again: 60 plus an integer from
					// 0 to 89 seconds.
					if (innactiveTimer > innactiveTimerMax)
					{
						MasterAudio.PlaySoundAndForget("PR8_Vox_Bored");
						innactiveTimer = 0f;
						innactiveTimerMax = 60 + UnityEngine.Random.Range(0, 90);
					}
				}
				else
				{
					innactiveTimer = 0f;
				}
				// onStop fires once, after the player has stayed still for more than 0.1 s
				// following any move or warp.
				if (movedLastSecond && !isMoving)
				{
					movedLastSecondCounter += Time.deltaTime;
					if (movedLastSecondCounter > 0.1f)
					{
						movedLastSecondCounter = 0f;
						movedLastSecond = false;
						if (onStop != null)
						{
							onStop();
						}
					}
				}
			}
		}
		else
		{
			// The x component is negated before conversion, so a non-main player's facing follows
			// the direction of its own motion.
			Directions dir = SharedData.inputs.GetDirectionFromVector2(new Vector2(0f - velocity.x, velocity.z), Vector2.zero);
			MoveCommand(dir, false);
		}
	}

	public void PlayerStartMove()
	{
		SharedData.gameplay.UnLightTheSurroundings();
	}

	public void PlayerStopMove()
	{
		SharedData.gameplay.HighlightTheSurroundings();
		SharedData.gameplay.EventMove(position);
		// A facing requested while moving is applied here on arrival, then cleared.
		if (faceDirection != Directions.NONE && direction != faceDirection)
		{
			MoveCommand(faceDirection, false);
			faceDirection = Directions.NONE;
		}
	}

	public void StateFromAnimator(int animHash, StateMachineSource source)
	{
		skin.InternalStateFromAnimator(animHash, source);
	}

	public void SetAnimTrigger(string triggerName)
	{
		skin.InternalSetAnimTrigger(triggerName);
	}

	public void SetBlockedState(bool value, bool loading = false)
	{
		blocked = value;
		// When the stored integer "Mint" is above 20, the player stays blocked whatever value is
		// passed. The skin still receives the passed value.
		if (ObscuredPrefs.GetInt("Mint") > 20)
		{
			blocked = true;
		}
		skin.InternalSetBlockedState(value);
	}

	public bool IsBlocked()
	{
		return blocked;
	}

	public void CannotMove()
	{
		if (SharedData.currentLevelType == LevelType.LevelSelector)
		{
			skin.InternalCannotMove();
			MasterAudio.PlaySoundAndForget("PR8_Vox_No");
		}
	}

	public void HappyTime()
	{
		skin.InternalHappyTime();
	}

	public void CancelHappyTime()
	{
		skin.InternalCancelHappyTime();
	}

	public void WinItem(bool value)
	{
		if (value)
		{
			MasterAudio.PlaySoundAndForget("PR8_Vox_Key");
		}
		skin.InternalWinItem(value);
	}

	public void SetSkin(string _skinName)
	{
		skinName = _skinName;
		// The loaded skin is set up on the shared player, not necessarily on this instance.
		Singleton<ResourceLoader>.Instance.Load("Skins/" + _skinName, delegate(GameObject go)
		{
			GameObject skin = UnityEngine.Object.Instantiate(go);
			SharedData.player.Setup(skin);
		});
	}

	/// <summary>
	/// Splits the angle of (x, y) into four 90° sectors starting at −135°. (1, 0) gives 2, (0, 1)
	/// gives 3, (0, −1) gives 1, and (−1, 0) gives 0, because angles above 135° fall through to the
	/// final return.
	/// </summary>
	public int GetDirection(float x, float y)
	{
		float step = 1.57079637f;
		float angle = Mathf.Atan2(y, x);
		float stepCount = (0f - step) - step / 2f;
		for (int i = 0; i < 4; i++)
		{
			if (angle > stepCount)
			{
				stepCount += step;
				continue;
			}
			return i;
		}
		return 0;
	}

	/// <summary>
	/// Last and next world positions are made equal so that Update's interpolation cannot drift.
	/// movedLastSecond arms the stop callback.
	/// </summary>
	public void WarpTo(Vector2 pos)
	{
		undoAnimation = false;
		base.transform.position = SharedData.origin.ToWorld(pos);
		lastPosition = pos;
		position = lastPosition;
		nextPositionWorld = SharedData.origin.ToWorld(position);
		lastPositionWorld = nextPositionWorld;
		movedLastSecond = true;
		if (isMainPlayer && SharedData.savedCurrentLevel != null)
		{
			SharedData.savedCurrentLevel.playerPositionX = (int)position.x;
			SharedData.savedCurrentLevel.playerPositionY = (int)position.y;
		}
		if (skin != null)
		{
			skin.InternalWarpTo(pos);
		}
	}

	/// <summary>
	/// Update interpolates from the previous target to the new one. Both saved coordinates are
	/// truncated to int, so grid coordinates are expected to be whole.
	/// </summary>
	public void MoveTo(Vector2 coord)
	{
		undoAnimation = false;
		lastPosition = position;
		position = coord;
		lastPositionWorld = nextPositionWorld;
		nextPositionWorld = SharedData.origin.ToWorld(coord);
		isMoving = true;
		movedLastSecond = true;
		if (isMainPlayer && SharedData.savedCurrentLevel != null)
		{
			SharedData.savedCurrentLevel.playerPositionX = (int)position.x;
			SharedData.savedCurrentLevel.playerPositionY = (int)position.y;
		}
	}

	/// <summary>
	/// The state changes happen when the tween starts playing, not on this call. The caller
	/// receives the tween so it can sequence it. A transition uses its own speed and ease and does
	/// not save the position, while a normal step uses moveTime with linear ease.
	/// </summary>
	public Tween TransitionTo(Vector2 coord, bool isTransition = false, float transitionSpeed = 2f, Ease transitionEase = Ease.InOutQuad)
	{
		Tween tween = base.transform.DOLocalMove(SharedData.origin.ToWorld(coord), isTransition ? transitionSpeed : moveTime).OnPlay(delegate
		{
			isMoving = true;
			sequencePlaying = true;
			lastPosition = position;
			position = coord;
			lastPositionWorld = nextPositionWorld;
			nextPositionWorld = SharedData.origin.ToWorld(coord);
			Directions dir = (Directions)SharedData.inputs.GetDirection(nextPositionWorld.x - lastPositionWorld.x, nextPositionWorld.z - lastPositionWorld.z);
			MoveCommand(dir, false);
			if (isMainPlayer)
			{
				if (!isTransition && SharedData.savedCurrentLevel != null)
				{
					SharedData.savedCurrentLevel.playerPositionX = (int)position.x;
					SharedData.savedCurrentLevel.playerPositionY = (int)position.y;
				}
				if (trackSound == null || !trackSound.ActingVariation.IsPlaying)
				{
					trackSound = MasterAudio.PlaySound3DFollowTransform("PR8_Track", base.transform);
					moveSound = MasterAudio.PlaySound3DFollowTransform("PR8_Move", base.transform);
				}
			}
		}).SetEase(isTransition ? transitionEase : Ease.Linear)
			.OnComplete(delegate
			{
				isMoving = false;
				sequencePlaying = false;
			})
			.SetId("player");
		return tween;
	}

	/// <summary>
	/// Tweens straight to the coordinate over speed seconds. Setting sequencePlaying keeps Update
	/// from interpolating until the tween completes.
	/// </summary>
	public void MoveToUndo(Vector2 coord, float speed, Directions dir, bool push)
	{
		undoAnimation = true;
		lastPosition = position;
		position = coord;
		movedLastSecond = true;
		sequencePlaying = true;
		lastPositionWorld = nextPositionWorld;
		nextPositionWorld = SharedData.origin.ToWorld(coord);
		MoveCommand(dir, push);
		if (isMainPlayer && SharedData.savedCurrentLevel != null)
		{
			SharedData.savedCurrentLevel.playerPositionX = (int)position.x;
			SharedData.savedCurrentLevel.playerPositionY = (int)position.y;
		}
		base.transform.DOLocalMove(SharedData.origin.ToWorld(coord), speed).SetId("player").OnComplete(delegate
		{
			sequencePlaying = false;
		});
	}

	public void MoveCommand(Directions dir, bool push = false)
	{
		direction = dir;
		isPushing = push;
		skin.InternalMoveInput(dir, push);
	}

	public void OnDestroy()
	{
		if (isMainPlayer)
		{
			DOTween.Kill("player");
		}
	}

	public void Shake(Vector3 vec, AnimationCurve curve)
	{
		// The shake's y is applied on world z at a tenth of its size over 0.075 s. It is a
		// blendable move, so it adds to a move tween already running.
		base.transform.DOBlendableMoveBy(new Vector3(vec.x * 0.1f, 0f, vec.y * 0.1f), 0.075f).SetId("player").SetEase(curve);
	}

	public void Tap()
	{
		if (isMainPlayer && !blocked)
		{
			skin.InternalTap();
		}
	}

	public void Hello()
	{
		if (isMainPlayer)
		{
			skin.InternalHello();
		}
	}

	public void Fail()
	{
		if (isMainPlayer)
		{
			skin.InternalFail();
		}
	}

	public void ObstacleGetRidAnim(ObstacleTools tool, bool active)
	{
		if (isMainPlayer)
		{
			if (active && tool == ObstacleTools.FireTool)
			{
				MasterAudio.PlaySoundAndForget("Fire_Extinguish");
			}
			skin.InternalObstacleGetRidAnim(tool, active);
		}
	}
}
