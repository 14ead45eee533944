/*
 * Plays DOTween entry and exit animations. Init swings the transform in from 60 degrees around Y,
 * with inv setting the sign, and can also scale up from half size and fade a CanvasGroup in. Exit
 * reverses this, then runs the callback and deactivates the object. Both share a tween id built
 * from the object's name, and killing it with completion first means a new animation starts from
 * the end state of the last one. Objects with the same name share that id.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class UiRotation : MonoBehaviour
{
	public Transform transforming;

	public bool inv;

	public CanvasGroup group;

	public bool zoom;

	public bool ignore;

	private void OnEnable()
	{
		if (this.ignore)
		{
			return;
		}
		this.Init();
	}

	public void Init()
	{
		DOTween.Kill("UiRotation" + base.gameObject.name, true);
		Sequence sequence = DOTween.Sequence().SetId("UiRotation" + base.gameObject.name).SetEase(Ease.OutCubic);
		if (this.transforming == null)
		{
			this.transforming = base.transform;
		}
		float angle = -60f;
		if (this.inv)
		{
			angle = 60f;
		}
		this.transforming.localRotation = Quaternion.Euler(0f, angle, 0f);
		// The rotation runs 0.7 s. The scale and fade are joined to it, so they start together and
		// finish after 0.4 s.
		sequence.Append(this.transforming.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.7f).SetEase(Ease.OutCubic));
		if (this.zoom)
		{
			this.transforming.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			sequence.Join(this.transforming.DOScale(1f, 0.4f).SetEase(Ease.OutCubic));
		}
		if (this.group != null)
		{
			this.group.alpha = 0f;
			sequence.Join(this.group.DOFade(1f, 0.4f).SetEase(Ease.Linear));
		}
	}

	public void Exit(Action callback = null)
	{
		if (this.ignore)
		{
			return;
		}
		DOTween.Kill("UiRotation" + base.gameObject.name, true);
		Sequence sequence = DOTween.Sequence().SetId("UiRotation" + base.gameObject.name).SetEase(Ease.OutCubic);
		if (this.transforming == null)
		{
			this.transforming = base.transform;
		}
		float angle = -60f;
		if (this.inv)
		{
			angle = 60f;
		}
		sequence.Append(this.transforming.DOLocalRotate(new Vector3(0f, angle, 0f), 0.3f).SetEase(Ease.OutCubic));
		if (this.zoom)
		{
			sequence.Join(this.transforming.DOScale(0.5f, 0.2f).SetEase(Ease.OutCubic));
		}
		if (this.group != null)
		{
			sequence.Join(this.group.DOFade(0f, 0.3f).SetEase(Ease.Linear));
		}
		// This runs after the appended tweens finish. When ignore is set, Exit returns early, so
		// neither the callback nor the deactivation happens.
		sequence.AppendCallback(delegate
		{
			if (callback != null)
			{
				callback();
			}
			base.gameObject.SetActive(false);
		});
	}
}
