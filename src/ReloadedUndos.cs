/*
 * On enable, plays the SuccessMedium Master Audio sound and calls RefillUndo. It then writes the
 * bits count as "x" plus the number and asks each TimeCoinsVisualizer to update, so the refresh
 * comes after the refill call.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReloadedUndos : MonoBehaviour
{
	public Text bitsQuantity;
	public TimeCoinsVisualizer[] timeCoinsToUpdate;

	void OnEnable()
	{
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("SuccessMedium");
		SharedData.tabMenu.RefillUndo();
		
		if (bitsQuantity != null)
			bitsQuantity.text = "x" + SharedData.tabMenu.GetBits();
		
		foreach(TimeCoinsVisualizer timeCoinVisualizer in timeCoinsToUpdate)
		{
			timeCoinVisualizer.UpdateTimeCoins();
		}
	}
}
