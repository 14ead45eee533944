/*
 * On enable, writes the key and bit counts, the undo count and the win progress fill into the
 * footer widgets, skipping any that are not assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class RefreshFooterBar : MonoBehaviour
{
	public Text currencyKeyCount;
	public Text currencyCollectibleCount;
	public Text currencyUndosCount;
	
	public Image KeyCounter;
	
	public void OnEnable()
	{
		if (currencyKeyCount != null)
		{
			currencyKeyCount.text = 'x' + SharedData.tabMenu.GetKeys().ToString();
		}
		
		if (currencyCollectibleCount != null)
		{
			currencyCollectibleCount.text = 'x' + SharedData.tabMenu.GetBits().ToString();
		}
		
		if (currencyUndosCount != null && SharedData.gameplay.isTimeCoinsInfinit())
		{
			// Infinite time coins show ∞, and a zero count with a zero max shows nothing.
			// Otherwise, count 3 of max 5 shows "x3" followed by "/5" in rich-text size 35.
			currencyUndosCount.text = "∞";
		}
		else if (currencyUndosCount != null && SharedData.savedSharedData.undoCount == 0 && SharedData.savedSharedData.undoMax == 0)
		{
			currencyUndosCount.text = string.Empty;
		}
		else if (currencyUndosCount != null)
		{
			currencyUndosCount.text = 'x' + SharedData.savedSharedData.undoCount.ToString() + "<size=35>/" + SharedData.savedSharedData.undoMax.ToString() + "</size>";
		}
		
		if (KeyCounter != null)
		{
			// Win progress is a 0–1 fraction, so 3 of 10 wins fills 0.3.
			KeyCounter.fillAmount = (float)SharedData.savedSharedData.winCounter / (float)SharedData.savedSharedData.winCounterMax;
		}
	}
}
