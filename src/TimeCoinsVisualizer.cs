/*
 * Shows the saved undo count and limit as image fills against a fixed 30, plus a rich-text label,
 * in one of three modes: refill preview, next-upgrade preview or plain. With infinite time coins,
 * both values are pinned to 30 and the label shows ∞. Each update kills the previous DOTween
 * sequence, and the two preview modes fill it with a fade out and back in that loops forever as a
 * yoyo.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TimeCoinsVisualizer : MonoBehaviour {

	public Image imgTimeCoinsAmount;
	public Image imgTimeCoinsAmountBase;
	public Image imgTimeCoinsLimit;
	public Text text;
	public bool showRefill;
	public bool showNextUpgrade;

	private Sequence seq;
	/// <summary>
	/// Full-scale value for every fill; for example, 12 undos fill 0.4 of the bar.
	/// </summary>
	private int maxTimeCoins = 30;
	public int HighlightFontSize = 40;
	public string multiplySign = "x";

	void OnEnable () {
		UpdateTimeCoins (SharedData.savedSharedData.undoCount, SharedData.savedSharedData.undoMax);
	}

	public void UpdateTimeCoins(){
		UpdateTimeCoins (SharedData.savedSharedData.undoCount, SharedData.savedSharedData.undoMax);
	}

	private void UpdateTimeCoins (int timeCoinsAmount, int timeCoinsLimit) {
		if (SharedData.gameplay.isTimeCoinsInfinit ()) {
			timeCoinsAmount = maxTimeCoins;
			timeCoinsLimit = maxTimeCoins;
		}
		imgTimeCoinsAmount.fillAmount = (float)timeCoinsAmount / (float)maxTimeCoins;
		imgTimeCoinsLimit.fillAmount = (float)timeCoinsLimit / (float)maxTimeCoins;
		seq.Kill ();
		seq = DOTween.Sequence ();
		
		if (showRefill) {
			if (imgTimeCoinsAmountBase != null) {
				imgTimeCoinsAmountBase.fillAmount = (float)timeCoinsAmount / (float)maxTimeCoins;
			}
			// In refill mode the base image shows the current amount and the blinking image shows
			// the limit, so the blinking part is the gap a refill would close.
			imgTimeCoinsAmount.fillAmount = (float)timeCoinsLimit / (float)maxTimeCoins;
			seq.Append (imgTimeCoinsAmount.DOFade (0, 0.2f));
			seq.Append (imgTimeCoinsAmount.DOFade (1, 0.3f));
			seq.SetLoops (-1, LoopType.Yoyo);
			if (text != null && SharedData.gameplay.isTimeCoinsInfinit ()) {
				text.text = "∞";
			} else if (text != null && SharedData.savedSharedData.undoCount == 0 && SharedData.savedSharedData.undoMax == 0) {
				text.text = string.Empty;
			} else if (text != null) {
				text.text = multiplySign + "<color=#F3E707FF>" + timeCoinsLimit.ToString () + "</color>/<size=40%>" + timeCoinsLimit.ToString () + "</size>";
			}


		} else if (showNextUpgrade) {
			// Limit at the next upgrade level. The base shows the current limit and the blinking
			// limit image shows the upgraded one.
			int limit = SharedData.tabMenu.GetUndoMax(SharedData.tabMenu.GetCurrentUndoMaxLevel()+1);
			if (imgTimeCoinsAmountBase != null) {
				imgTimeCoinsAmountBase.fillAmount = (float)timeCoinsLimit / (float)maxTimeCoins;
			}
			imgTimeCoinsLimit.fillAmount = (float)limit / (float)maxTimeCoins;
			seq.Append (imgTimeCoinsLimit.DOFade (0, 0.2f));
			seq.Append (imgTimeCoinsLimit.DOFade (1, 0.3f));
			seq.SetLoops (-1, LoopType.Yoyo);
			if (text != null && SharedData.gameplay.isTimeCoinsInfinit ()) {
				text.text = "∞";
			} else if (text != null && SharedData.savedSharedData.undoCount == 0 && SharedData.savedSharedData.undoMax == 0) {
				text.text = string.Empty;
			} else if (text != null) {
				text.text = multiplySign + limit.ToString () + "<size=80%><color=#F3E707FF>/" + limit.ToString () +"</color></size>";
			}

		} else if (text != null && SharedData.gameplay.isTimeCoinsInfinit ()) {
			text.text = "∞";
		} else if (text != null && SharedData.savedSharedData.undoCount == 0 && SharedData.savedSharedData.undoMax == 0) {
			text.text = string.Empty;
		} else if (text != null) {
			// For example, 5 of 10 gives "x5/<size=40%>10</size>", with the limit drawn smaller.
			text.text = multiplySign + timeCoinsAmount.ToString () + "/<size=40%>" + timeCoinsLimit.ToString () + "</size>";
		}
	}
}
