/*
 * On enable, shows the image as a black silhouette, shakes it for 1.5 seconds eased by curve, then
 * fades it to white in 0.2 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DiscoverSkin : MonoBehaviour
{
	public Image img;

	public AnimationCurve curve;

	private void OnEnable()
	{
		img.color = Color.black;
		Sequence sequence = DOTween.Sequence();
		sequence.Append(img.rectTransform.DOShakePosition(1.5f, 20f, 10, 90f, false).SetEase(curve));
		sequence.Append(img.DOColor(Color.white, 0.2f));
	}
}
