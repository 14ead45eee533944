/*
 * Opens and closes a block by tweening fullBlock's Z scale and tracks the state in open. Toggle
 * calls Open or Close only when the requested state differs. Every tween uses this transform as
 * its id, so a new tween, and OnDestroy, kill the previous one.
 */
using DG.Tweening;
using UnityEngine;

public class MicroBlockAnim : MonoBehaviour
{
	public GameObject fullBlock;

	public bool open;

	public void OnEnable()
	{
		if (open)
		{
			fullBlock.SetActive(true);
			return;
		}
		fullBlock.SetActive(false);
		// A closed block starts flat on Z, so Open grows it from 0.
		fullBlock.transform.localScale = new Vector3(1f, 1f, 0f);
	}

	private void OnDestroy()
	{
		DOTween.Kill(base.transform);
	}

	public void Toggle(bool shouldOpen)
	{
		if (shouldOpen && !open)
		{
			Open();
		}
		else if (!shouldOpen && open)
		{
			Close();
		}
	}

	public void Open()
	{
		open = true;
		if (DOTween.IsTweening(base.transform))
		{
			DOTween.Kill(base.transform);
		}
		fullBlock.SetActive(true);
		Vector3 toPlayer = SharedData.player.transform.localPosition - base.transform.position;
		// The duration grows with the player's offset on the larger of X or Z, capped at 3. For
		// example, an offset of 5 gives 3 × 0.4 = 1.2 seconds, plus up to 0.5 seconds of random
		// extra.
		float distance = Mathf.Min(3f, Mathf.Max(Mathf.Abs(toPlayer.x), Mathf.Abs(toPlayer.z)));
		fullBlock.transform.DOScaleZ(10f, distance * 0.4f + Random.value * 0.5f).SetEase(Ease.OutBack).SetId(base.transform);
	}

	public void Close()
	{
		if (DOTween.IsTweening(base.transform))
		{
			DOTween.Kill(base.transform);
		}
		open = false;
		// fullBlock is hidden only after the shrink completes; an Open called meanwhile kills this
		// tween before its callback runs.
		fullBlock.transform.DOScaleZ(0f, 0.3f + Random.value * 0.5f).SetEase(Ease.OutBack).SetId(base.transform).OnComplete(delegate
		{
			fullBlock.SetActive(false);
		});
	}
}
