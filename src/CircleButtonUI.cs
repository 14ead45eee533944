/*
 * Animates a round indicator that slides in, shows a value, can fill a circle and float an
 * added-value label, holds, then fades out and disables itself. AddNewValue stores the new value,
 * fill range and delay in fields. It then either restarts the DOTween sequence or keeps extending
 * it, and calls updateState, which sets the starting visuals and appends tweens. Hide appends the
 * exit. isHiding is true from the end of the fill animation through the hold and the exit.
 * AddNewValue uses it to restart with an intro instead of queuing behind a fade.
 */
using DG.Tweening;
using Ixmefen.Utils;
using UnityEngine;
using UnityEngine.UI;

public class CircleButtonUI : MonoBehaviour
{
	public float extraDelay;

	public RectTransform rect;

	public CanvasGroup cGroup;

	public RectTransform valueText;

	public CanvasGroup gValueText;

	public RectTransform addedValueText;

	public Image circleQuantity;

	public Text value;

	public Text addedValue;

	public string _value = string.Empty;

	public string _oldValue = string.Empty;

	public string _addedValue = string.Empty;

	public Color colorNeutral;

	public Color colorPositive;

	public Color colorNegative;

	public bool autoEnable = true;

	public bool autoHide = true;

	private Sequence seq;

	public float _fill = 1f;

	public float _fillStart;

	public bool isHiding;

	private void OnEnable()
	{
		if (autoEnable)
		{
			updateState();
		}
	}

	private void OnDisable()
	{
		seq.Kill(true);
	}

	/// <summary>
	/// Builds a new sequence when asked to, or when there is none or it is no longer active (killed
	/// or completed). Otherwise later appends extend the one already running.
	/// </summary>
	private void DeclareSequence(bool reinit = false)
	{
		if (reinit || seq == null || !seq.IsActive())
		{
			seq = DOTween.Sequence();
		}
	}

	public void updateState(bool intro = true)
	{
		DeclareSequence();
		if (intro)
		{
			// The intro starts shrunk by 70 and shifted 180 to the left; tweens appended below
			// bring both back to zero.
			rect.sizeDelta = new Vector2(-70f, -70f);
			rect.anchoredPosition = new Vector2(-180f, 0f);
		}
		cGroup.alpha = 1f;
		if (circleQuantity)
		{
			// When the fill changes, the image keeps its current amount and the tween runs from
			// there. A restart with an intro snaps it to _fillStart first.
			if (intro || _fillStart == _fill)
			{
				circleQuantity.fillAmount = _fillStart;
			}
			// fillClockwise is set by AddNewValue from the sign of the target, so a negative
			// target draws in colorNegative.
			circleQuantity.color = ((!circleQuantity.fillClockwise) ? colorNegative : colorPositive);
		}
		// With a previous value, the old text shows first and the added label starts at x 382,
		// transparent. With no previous value the text changes at once, except that "Menu" leaves
		// it untouched.
		if (circleQuantity && _oldValue != string.Empty)
		{
			value.text = _oldValue;
			addedValue.text = _addedValue;
			addedValueText.anchoredPosition = new Vector2(382f, 6f);
			addedValue.color = new Color(colorNeutral.r, colorNeutral.g, colorNeutral.b, 0f);
		}
		else if (_value != "Menu")
		{
			value.text = _value;
		}
		gValueText.alpha = 0f;
		if (intro)
		{
			seq.Append(rect.DOAnchorPos(Vector2.zero, 0.5f).SetEase(Ease.OutBack));
			seq.Join(rect.DOSizeDelta(Vector2.zero, 0.3f).SetEase(Ease.Linear));
		}
		seq.Append(gValueText.DOFade(1f, 0.2f));
		// The added label fades in, then slides to x 174 and fades out while the circle fills over
		// 1 s; only after that does the text switch to the new value.
		if (circleQuantity && _oldValue != string.Empty)
		{
			seq.Join(addedValue.DOColor(new Color(colorNeutral.r, colorNeutral.g, colorNeutral.b, 1f), 0.1f));
			seq.Append(circleQuantity.DOFillAmount(_fill, 1f).SetEase(Ease.OutQuad));
			seq.Join(addedValueText.DOAnchorPos(new Vector2(174f, 6f), 1f).SetEase(Ease.OutQuad));
			seq.Join(addedValue.DOColor(new Color(colorNeutral.r, colorNeutral.g, colorNeutral.b, 0f), 1f));
			seq.AppendCallback(delegate
			{
				value.text = _value;
			});
			seq.AppendCallback(delegate
			{
				isHiding = true;
			});
			// The hold lasts 2 s with a circle and 3.2 s without one. extraDelay is added, and
			// only if it is positive.
			seq.AppendInterval(2f);
		}
		else if (circleQuantity)
		{
			seq.Append(circleQuantity.DOFillAmount(_fill, 1f).SetEase(Ease.OutQuad));
			seq.AppendCallback(delegate
			{
				isHiding = true;
			});
			seq.AppendInterval(2f);
		}
		else
		{
			seq.AppendCallback(delegate
			{
				isHiding = true;
			});
			seq.AppendInterval(3.2f);
		}
		if (extraDelay > 0f)
		{
			seq.AppendInterval(extraDelay);
		}
		seq.AppendCallback(delegate
		{
			isHiding = false;
		});
		if (autoHide)
		{
			Hide();
		}
	}

	public void Kill()
	{
		seq.Kill(true);
		Ixmefen.Utils.Tools.Enabled(base.gameObject, false);
	}

	public void AddNewValue(string _valueA, float _fillFrom = 0f, float _fillTo = 0f, string _addedValueA = "", string _oldValueA = "", float _extraDelay = 0f)
	{
		AddNewValue(false, _valueA, _fillFrom, _fillTo, _addedValueA, _oldValueA, _extraDelay);
	}

	public void AddNewValue(bool intro, string _valueA, float _fillFrom = 0f, float _fillTo = 0f, string _addedValueA = "", string _oldValueA = "", float _extraDelay = 0f)
	{
		extraDelay = _extraDelay;
		DeclareSequence();
		// The old value is kept only when an added value is given. It is the caller's old value if
		// one is passed, otherwise the current _value; for example, adding "+5" with no old value
		// shows the previous number before the new one.
		if (_addedValueA != string.Empty && _oldValueA == string.Empty)
		{
			_oldValue = _value;
		}
		else if (_addedValueA != string.Empty && _oldValueA != string.Empty)
		{
			_oldValue = _oldValueA;
		}
		else
		{
			_oldValue = string.Empty;
		}
		// A negative target fills counter-clockwise by its magnitude: -0.4 gives a fill of 0.4,
		// counter-clockwise, drawn in colorNegative.
		if (_fillTo < 0f)
		{
			_fill = Mathf.Abs(_fillTo);
			circleQuantity.fillClockwise = false;
		}
		else
		{
			_fill = _fillTo;
			circleQuantity.fillClockwise = true;
		}
		_fillStart = _fillFrom;
		_value = _valueA;
		_addedValue = _addedValueA;
		// During the hold or exit, the sequence is killed without completing and restarted with a
		// forced intro. An explicit intro completes the old sequence and moves this object to the
		// front. Otherwise the tweens queue onto the running sequence.
		if (isHiding && !intro)
		{
			seq.Kill();
			DeclareSequence(true);
			intro = true;
		}
		else if (intro)
		{
			base.transform.SetAsLastSibling();
			seq.Kill(true);
			DeclareSequence(true);
		}
		Ixmefen.Utils.Tools.Enabled(base.gameObject, true);
		updateState(intro);
	}

	public void Show()
	{
		// When inactive, the object is only enabled, and the intro is left to OnEnable if
		// autoEnable is set.
		if (base.gameObject.activeSelf)
		{
			updateState();
		}
		else
		{
			Ixmefen.Utils.Tools.Enabled(base.gameObject, true);
		}
	}

	public void Hide()
	{
		DeclareSequence();
		seq.AppendCallback(delegate
		{
			isHiding = true;
		});
		if (circleQuantity)
		{
			seq.Append(circleQuantity.DOColor(colorNeutral, 0.2f));
		}
		seq.Append(gValueText.DOFade(0f, 0.2f));
		seq.Append(cGroup.DOFade(0f, 0.4f));
		seq.Join(rect.DOAnchorPos(new Vector2(-150f, 0f), 0.5f).SetEase(Ease.Linear));
		seq.AppendCallback(delegate
		{
			isHiding = false;
		});
		seq.AppendCallback(delegate
		{
			Ixmefen.Utils.Tools.Enabled(base.gameObject, false);
		});
	}

	public void ClearCircle()
	{
		if (circleQuantity)
		{
			seq.Append(circleQuantity.DOColor(colorNeutral, 0.2f));
		}
	}
}
