/*
 * Loops an exit sign animation while enabled. The first child's X scale runs from 0 to 5 and back
 * each second along specialCurve, while the object slides from 0 to 3 on local X.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

public class ExitSignAnim : MonoBehaviour
{
	public AnimationCurve specialCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.25f, 1f), new Keyframe(0.75f, 1f), new Keyframe(1f, 0f));

	private void OnEnable()
	{
		// Both tweens carry the GameObject as their id, so this call and OnDisable kill them
		// together, and re-enabling never stacks duplicates.
		DOTween.Kill(base.gameObject, true);
		base.transform.GetChild(0).localScale = new Vector3(5f, 5f, 5f);
		base.transform.GetChild(0).DOScaleX(0f, 1f).From()
			.SetEase(specialCurve)
			.SetLoops(-1)
			.SetId(base.gameObject);
		base.transform.localPosition = new Vector3(0f, 0f, 0f);
		base.transform.DOLocalMoveX(3f, 1f).SetLoops(-1).OnComplete(delegate
		{
			base.gameObject.transform.parent.gameObject.SetActive(false);
		})
			.SetId(base.gameObject);
	}

	private void OnDisable()
	{
		DOTween.Kill(base.gameObject, true);
	}
}
