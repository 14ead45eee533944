/*
 * Drives the game camera: frames the current level, follows the player when the level asks for it,
 * plays the short camera sequences for items, doors and a stuck robot, and carries the rewind
 * screen effect. The camera keeps its rotation and only moves: AdjustScreen places it over the grid
 * centre (or the focus point) at the distance that fits the grid, less the level's padding (percent
 * of the screen per side), in its field of view. The sequences move toward a point and come back
 * to where the camera belongs, the player-side calls run on their own timers so that a new camera
 * move cannot swallow them.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;

public class CameraHandler : MonoBehaviour
{
	private const string TweenId = "CameraHandler";

	public Camera cam;

	public RewindEffect rewind;

	public bool follow;

	public float followSpan = 9f;

	// Camera position minus the framed point, and the position the last AdjustScreen aimed at.
	private Vector3 offset = new Vector3(0f, 10f, -6f);

	private Vector3 home;

	private float groundY;

	private void Awake()
	{
		if (this.cam == null)
		{
			this.cam = Camera.main;
		}
		if (this.rewind == null && this.cam != null)
		{
			this.rewind = this.cam.GetComponent<RewindEffect>();
			if (this.rewind == null)
			{
				this.rewind = this.cam.gameObject.AddComponent<RewindEffect>();
			}
		}
		if (this.rewind != null)
		{
			this.rewind.enabled = false;
		}
		if (this.cam != null)
		{
			this.home = this.cam.transform.position;
		}
	}

	private void LateUpdate()
	{
		if (!this.follow || this.cam == null || SharedData.player == null || DOTween.IsTweening(TweenId))
		{
			return;
		}
		this.cam.transform.position = this.PlayerGround() + this.offset;
	}

	public void AdjustScreen(float time, Vector3 focus = default(Vector3))
	{
		if (this.cam == null)
		{
			return;
		}
		Transform t = this.cam.transform;
		if (Vector3.Dot(t.forward, Vector3.down) < 0.1f)
		{
			t.rotation = Quaternion.Euler(60f, 0f, 0f);
		}
		float w = Mathf.Max(1f, SharedData.width);
		float h = Mathf.Max(1f, SharedData.height);
		Vector3 centre = SharedData.origin.ToWorld((w - 1f) * 0.5f, (h - 1f) * 0.5f);
		bool hasFocus = focus != default(Vector3);
		if (!hasFocus && this.follow && SharedData.player != null)
		{
			focus = this.PlayerGround();
			hasFocus = true;
		}
		if (hasFocus)
		{
			centre = focus;
			w = Mathf.Min(w, this.followSpan);
			h = Mathf.Min(h, this.followSpan);
		}
		Padding pad = (SharedData.worldManager != null && SharedData.worldManager.level != null) ? SharedData.worldManager.level.padding : null;
		float left = (pad != null) ? pad.left : 0f;
		float right = (pad != null) ? pad.right : 0f;
		float top = (pad != null) ? pad.top : 0f;
		float bottom = (pad != null) ? pad.bottom : 0f;
		// Share of the screen left for the grid, and where the middle of that share lies.
		float mx = Mathf.Clamp(1f - (left + right) / 100f, 0.2f, 1f);
		float my = Mathf.Clamp(1f - (top + bottom) / 100f, 0.2f, 1f);
		float sx = Mathf.Clamp((left - right) / 100f, -0.8f, 0.8f);
		float sy = Mathf.Clamp((bottom - top) / 100f, -0.8f, 0.8f);
		float tan = Mathf.Tan(this.cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
		float aspect = Mathf.Max(0.1f, this.cam.aspect);
		Quaternion inverse = Quaternion.Inverse(t.rotation);
		float distance = 3f;
		for (int i = 0; i < 4; i++)
		{
			Vector3 corner = new Vector3(((i & 1) == 0) ? (-w * 0.5f) : (w * 0.5f), 0f, ((i & 2) == 0) ? (-h * 0.5f) : (h * 0.5f));
			Vector3 l = inverse * corner;
			distance = Mathf.Max(distance, Mathf.Abs(l.x) / (tan * aspect * mx) - l.z);
			distance = Mathf.Max(distance, Mathf.Abs(l.y) / (tan * my) - l.z);
		}
		Vector3 target = centre - t.forward * distance - t.right * (sx * distance * tan * aspect) - t.up * (sy * distance * tan);
		this.offset = target - centre;
		this.groundY = centre.y;
		this.home = target;
		DOTween.Kill(TweenId, false);
		if (time <= 0f)
		{
			t.position = target;
		}
		else
		{
			t.DOMove(target, time).SetEase(Ease.InOutQuad).SetId(TweenId);
		}
	}

	public void Follow(bool value)
	{
		this.follow = value;
	}

	public void PlayerWinItemSequence(bool value)
	{
		MainPlayer player = SharedData.player;
		if (player == null || player.skin == null)
		{
			return;
		}
		player.WinItem(value);
		if (!value)
		{
			return;
		}
		this.ZoomSequence(player.transform.position, 0.6f, 0.5f, 1.5f, 0.5f);
		DOVirtual.DelayedCall(2.5f, delegate
		{
			if (SharedData.player != null && SharedData.player.skin != null)
			{
				SharedData.player.WinItem(false);
			}
		});
	}

	public void PlayerStuckSequence(float time)
	{
		if (SharedData.player == null)
		{
			return;
		}
		this.ZoomSequence(SharedData.player.transform.position, 0.75f, time, 1f, time);
	}

	public void PlayerOpenDoorSequence(GameObject door)
	{
		if (door == null)
		{
			return;
		}
		this.ZoomSequence(door.transform.position, 0.7f, 0.6f, 1.2f, 0.6f);
		DOVirtual.DelayedCall(0.6f, delegate
		{
			if (door == null)
			{
				return;
			}
			Animator animator = door.GetComponent<Animator>();
			if (animator != null)
			{
				animator.SetTrigger("Open");
			}
			MasterAudio.PlaySound3DAndForget("Gate_Open", door.transform, false, 1f, null, 0f, null);
			if (SharedData.player != null && SharedData.player.skin != null)
			{
				SharedData.player.Hello();
			}
		});
	}

	// Moves to zoom times the usual distance from point, holds, then goes back to where the camera
	// belongs at that moment (over the player when following, else the last framing).
	private void ZoomSequence(Vector3 point, float zoom, float inTime, float hold, float outTime)
	{
		if (this.cam == null)
		{
			return;
		}
		Transform t = this.cam.transform;
		DOTween.Kill(TweenId, false);
		point.y = this.groundY;
		Vector3 near = point + this.offset * zoom;
		Sequence seq = DOTween.Sequence().SetId(TweenId);
		seq.Append(t.DOMove(near, Mathf.Max(0.01f, inTime)).SetEase(Ease.InOutQuad));
		seq.AppendInterval(hold);
		seq.Append(DOVirtual.Float(0f, 1f, Mathf.Max(0.01f, outTime), delegate(float x)
		{
			t.position = Vector3.Lerp(t.position, this.Home(), x);
		}));
	}

	private Vector3 Home()
	{
		if (this.follow && SharedData.player != null)
		{
			return this.PlayerGround() + this.offset;
		}
		return this.home;
	}

	private Vector3 PlayerGround()
	{
		Vector3 p = SharedData.player.transform.position;
		p.y = this.groundY;
		return p;
	}
}
