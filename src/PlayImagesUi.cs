/*
 * While enabled, swaps img to a random sprite every refreshRate seconds and avoids repeating the
 * previous choice when there is more than one sprite.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayImagesUi : MonoBehaviour
{
	public Image img;

	public Sprite[] sprites;

	public float refreshRate = 3f;

	private int max;

	private Coroutine coroutineRefresh;

	private int previousSel;

	private void Awake()
	{
		// max is read once here, so sprites added to the array later are never picked.
		max = sprites.Length;
	}

	private void OnEnable()
	{
		coroutineRefresh = StartCoroutine(CoroutineRefresh());
	}

	private void OnDisable()
	{
		if (coroutineRefresh != null)
		{
			StopCoroutine(coroutineRefresh);
		}
	}

	private IEnumerator CoroutineRefresh()
	{
		while (true)
		{
			yield return new WaitForSeconds(refreshRate);
			int sel;
			// The max > 1 check keeps a single sprite from looping forever. previousSel starts at
			// 0, so the first pick skips sprite 0 when there are several sprites.
			do
			{
				sel = Random.Range(0, max);
			}
			while (sel == previousSel && max > 1);
			img.sprite = sprites[sel];
			previousSel = sel;
		}
	}
}
