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
		float num = Vector3.Distance(base.transform.position, SharedData.player.gameObject.transform.position);
		bool flag = false;
		if ((Mathf.RoundToInt(base.transform.position.x) == Mathf.RoundToInt(SharedData.player.gameObject.transform.position.x) && proximitySensorY) || (Mathf.RoundToInt(base.transform.position.z) == Mathf.RoundToInt(SharedData.player.gameObject.transform.position.z) && proximitySensorX))
		{
			flag = true;
		}
		currentBaseState = anim.GetCurrentAnimatorStateInfo(0);
		anim.speed = 1f;
		anim.enabled = true;
		if ((num <= 4f && flag) || proximityDefault < 1f)
		{
			if (anim.GetBool("closed"))
			{
				anim.SetBool("closed", false);
			}
			if (currentBaseState.IsTag("out"))
			{
				float num2 = 1f - (num - 1f) / 4f;
				if (num2 < 1f - proximityDefault)
				{
					num2 = 1f - proximityDefault;
				}
				if (num2 < 0f)
				{
					num2 = 0f;
				}
				if (num2 > 0.9f)
				{
					num2 = 0.9f;
				}
				animTimeLine = Mathf.Lerp(currentBaseState.normalizedTime, num2, Time.deltaTime * 4f);
				anim.Play(currentBaseState.shortNameHash, -1, animTimeLine);
				if (currentBaseState.normalizedTime < num2 - 0.1f || currentBaseState.normalizedTime > num2 + 0.1f)
				{
					anim.speed = 0f;
				}
			}
			else
			{
				anim.Play(currentBaseState.shortNameHash);
			}
			if (num <= 2f)
			{
				float num3 = num / 2f;
				base.transform.localScale = Vector3.Lerp(base.transform.localScale, new Vector3(1f, num3, 1f), Time.deltaTime * 20f);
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
