/*
 * Animates a small block that reacts to the player through Sync, its only public method. With
 * neither sensor set, the block simply stays closed. With a sensor, the block opens when the
 * player is within 4 units and on the same rounded X column (Y sensor) or Z row (X sensor), and it
 * always opens when proximityDefault is below 1. While open, an "out" state is scrubbed toward a
 * time derived from distance, and the block squashes on Y when the player is closer than 2 units.
 * Otherwise the block eases back to full scale and closes.
 */
using UnityEngine;

public class MiniBlockOnWay : MonoBehaviour
{
	public bool proximitySensorX;

	public bool proximitySensorY;

	public Animator anim;

	public float animTimeLine;

	private AnimatorStateInfo currentBaseState;

	public float proximityDefault = 1f;

	private void Start()
	{
		anim = base.gameObject.GetComponent<Animator>();
		// Random.Range with ints excludes the upper bound, so rand is 0 or 1.
		anim.SetInteger("rand", Random.Range(0, 2));
		anim.Play("MiniBlockAnim_close_idle");
	}

	public void Sync()
	{
		if (!(proximitySensorX || proximitySensorY))
		{
			anim.SetBool("closed", true);
			return;
		}
		float distance = Vector3.Distance(base.transform.position, SharedData.player.gameObject.transform.position);
		bool inLine = false;
		if ((Mathf.RoundToInt(base.transform.position.x) == Mathf.RoundToInt(SharedData.player.gameObject.transform.position.x) && proximitySensorY) || (Mathf.RoundToInt(base.transform.position.z) == Mathf.RoundToInt(SharedData.player.gameObject.transform.position.z) && proximitySensorX))
		{
			inLine = true;
		}
		currentBaseState = anim.GetCurrentAnimatorStateInfo(0);
		anim.speed = 1f;
		anim.enabled = true;
		if ((distance <= 4f && inLine) || proximityDefault < 1f)
		{
			if (anim.GetBool("closed"))
			{
				anim.SetBool("closed", false);
			}
			if (currentBaseState.IsTag("out"))
			{
				// A distance of 2 gives 1 - 1/4 = 0.75, while a distance of 1 gives 1, which is
				// capped at 0.9. A proximityDefault of 0.5 sets the floor to 0.5.
				float targetTime = 1f - (distance - 1f) / 4f;
				if (targetTime < 1f - proximityDefault)
				{
					targetTime = 1f - proximityDefault;
				}
				if (targetTime < 0f)
				{
					targetTime = 0f;
				}
				if (targetTime > 0.9f)
				{
					targetTime = 0.9f;
				}
				// Lerping by a fraction of the gap each frame smooths the scrub instead of jumping
				// straight to the target.
				animTimeLine = Mathf.Lerp(currentBaseState.normalizedTime, targetTime, Time.deltaTime * 4f);
				anim.Play(currentBaseState.shortNameHash, -1, animTimeLine);
				// The animator stays frozen while playback is more than 0.1 away from the target;
				// near the target it runs at speed 1.
				if (currentBaseState.normalizedTime < targetTime - 0.1f || currentBaseState.normalizedTime > targetTime + 0.1f)
				{
					anim.speed = 0f;
				}
			}
			else
			{
				anim.Play(currentBaseState.shortNameHash);
			}
			if (distance <= 2f)
			{
				// The height scales with distance; for example, a distance of 1 squashes the block
				// to half height.
				float scaleY = distance / 2f;
				base.transform.localScale = Vector3.Lerp(base.transform.localScale, new Vector3(1f, scaleY, 1f), Time.deltaTime * 20f);
			}
			else
			{
				base.transform.localScale = Vector3.Lerp(base.transform.localScale, new Vector3(1f, 1f, 1f), Time.deltaTime * 20f);
			}
			return;
		}
		if (base.transform.localScale != new Vector3(1f, 1f, 1f))
		{
			base.transform.localScale = Vector3.Lerp(base.transform.localScale, new Vector3(1f, 1f, 1f), Time.deltaTime * 20f);
		}
		// Near the end of an "out" state, the MiniBlockAnim state is played again before closing.
		if (currentBaseState.IsTag("out") && currentBaseState.normalizedTime >= 0.95f)
		{
			anim.Play("MiniBlockAnim");
		}
		if (!anim.GetBool("closed"))
		{
			anim.SetBool("closed", true);
		}
	}
}
