/*
 * Drives the undo button in the level HUD. Refresh slides it in or out based on the current level
 * and shared save data, and UpdateAmount redraws the two rings and the count, animating any change
 * since the last call. The main animations share one DOTween id, so building a new one first
 * completes the old one. The pulse uses its own id. A press either steps the gameplay undo or, in
 * reset mode, restarts the level. undoCount holds the count seen at the last update, and changes
 * are measured against it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UndoButtonUI : MonoBehaviour
{
	public int _value;
	public int _oldValue;

	public bool isReset = false;

	public RectTransform rect;
	public CanvasGroup cGroup;

	public Image circle;

	public Image imgTimeCoinsLimit;
	public Image imgTimeCoinsAmount;
	public Image icon;

	public Sprite[] sprite;

	public Sprite regularCircle;
	public Sprite infiniteCircle;

	public Text value;
	public Text addedValue;

	public RectTransform valueText;
	public CanvasGroup gValueText;

	public RectTransform addedValueText;
	public CanvasGroup gAddedValueText;

	public GameObject circlePulse;

	Sequence seq;

	public int undoCount = -1;

	public bool isTransition;

	public bool isActive = true;
	public bool isVisible = true;

	public int undoDiff = -1;

	public bool pulse = false;
	public bool arm = false;

	void DeclareSequence (bool reinit = false)
	{
		// Killing with complete set to true jumps running tweens to their end state. An
		// interrupted show or hide still leaves final positions and alphas before the new sequence
		// starts.
		if ((seq != null) && DOTween.IsTweening("undoButton"))
			DOTween.Kill("undoButton", true);
		
		seq = DOTween.Sequence().SetId("undoButton");
	}
	
	void Start()
	{
		if (SharedData.savedSharedData != null) {
			undoCount = SharedData.savedSharedData.undoCount;
		}
		Refresh();
	}

	public void Show()
	{
		isTransition = true;

		DeclareSequence();

		ChangeToReset();

		// The sequence reset and ChangeToReset happen even when the button is already visible;
		// only the slide-in is skipped.
		if (isVisible) { return; }
		isVisible = true;

		// The button starts 180 units left and shrunk by 70 units. It slides in over 0.5 s, then
		// fades in while growing back over 0.3 s, and isActive turns true only when all of this
		// ends.
		rect.sizeDelta = new Vector2(-70f, -70f);
		rect.anchoredPosition = new Vector2(-180f, 0f);

		circle.enabled = false;
		cGroup.alpha = 0f;
		gValueText.alpha = 0f;
		gAddedValueText.alpha = 0f;

		seq.Append(rect.DOAnchorPos(Vector2.zero, 0.5f).SetEase(Ease.OutBack));
		seq.Append(cGroup.DOFade(1f, 0.2f));

		seq.Join(gValueText.DOFade(1f, 0.2f));
		seq.Join(rect.DOSizeDelta(Vector2.zero, 0.3f).SetEase(Ease.Linear));

		seq.AppendCallback(() => isActive = true);
	}

	public void Hide()
	{
		isActive = false;
		isTransition = true;

		// isActive and isTransition change even when the button is already hidden.
		if (!isVisible) { return; }
		isVisible = false;

		DeclareSequence();

		cGroup.alpha = 1f;

		seq.Join(rect.DOAnchorPos(new Vector2(-150f, 0f), 0.5f).SetEase(Ease.Linear));

		seq.Append(cGroup.DOFade(0f, 0.4f));
	}

	public void ToggleUndoPulse(bool value)
	{
		DOTween.Kill("undoPulse", false);
		pulse = value;
		if (value) {
			icon.sprite = sprite[2];
			Sequence seqPulse = DOTween.Sequence().SetId("undoPulse");
			seqPulse.Append(circlePulse.transform.DOScale(1f, 1f).SetEase(Ease.OutBack));
			// Grows the pulse to scale 1, then swings between 1 and 5 for 1000 yoyo loops. Turning
			// it off kills that by id and shrinks it to 0.
			seqPulse.Append(circlePulse.transform.DOScale(5f, 0.5f).SetEase(Ease.InOutQuad).SetLoops(1000, LoopType.Yoyo));
		} else {
			circlePulse.transform.DOScale(0f, 0.5f).SetEase(Ease.InBack).SetId("undoPulse");
		}
	}

	public void Arm()
	{
		arm = true;

		circle.enabled = true;
		icon.sprite = sprite[2];
	}

	public void Disarm()
	{
		icon.sprite = sprite[0];

		// The icon goes back to the first sprite even when the button was not armed.
		if (!arm) return;
		arm = false;

		DeclareSequence();

		circle.enabled = false;
	}

	public void StartUndo()
	{
		if (!isReset) {
			SharedData.gameplay.UndoMove();
		} 
	}
	
	public void StopUndo()
	{
		if (!isReset) {
			SharedData.gameplay.StopUndoMove();
		}else {
			SharedData.tabMenu.RestartLevel();
		}
	}

	public void ChangeToReset(bool _isReset = false)
	{
		// With undoMax 0, the icon, the text and the reset mode all stay as they were.
		if (SharedData.savedSharedData.undoMax == 0) return;

		if (_isReset) {
			icon.sprite = sprite[1];
			value.text = I2.Loc.LocalizationManager.GetTermTranslation("dynamic/Restart");
		} else {
			icon.sprite = sprite[0];
			value.text = string.Format("x{0}", SharedData.savedSharedData.undoCount);
		}

		isReset = _isReset;
	}

	public void UpdateAmount()
	{
		// In infinite mode both rings are full and the count text is cleared. Sprites are swapped
		// only when they differ.
		if (SharedData.gameplay.isTimeCoinsInfinit()) {
			if (imgTimeCoinsAmount.sprite != infiniteCircle) {
				imgTimeCoinsAmount.sprite = infiniteCircle;
				imgTimeCoinsLimit.sprite = infiniteCircle;
				imgTimeCoinsAmount.color = Color.white;
			}
			imgTimeCoinsAmount.fillAmount = 1;
			imgTimeCoinsLimit.fillAmount = 1;
			value.text = System.String.Empty;
			return;
		}

		
		if (imgTimeCoinsAmount.sprite != regularCircle) {
			imgTimeCoinsAmount.sprite = regularCircle;
			imgTimeCoinsLimit.sprite = regularCircle;
		}

		// With a stored undoCount of 3 and a saved count of 5, undoDiff is +2. Fills divide by 30,
		// so 15 undos fill half the ring.
		undoDiff = SharedData.savedSharedData.undoCount - undoCount;

		int lastCount = SharedData.savedSharedData.undoCount;

		imgTimeCoinsAmount.fillAmount = SharedData.savedSharedData.undoCount / 30f;
		imgTimeCoinsLimit.fillAmount = SharedData.tabMenu.GetUndoMax(SharedData.tabMenu.GetCurrentUndoMaxLevel()) / 30f;

		if (SharedData.savedSharedData.undoMax == 0) return;

		// An empty history disarms the button before any change animation is considered.
		if (SharedData.gameplay.history.Count <= 0) Disarm();

		if (undoDiff == 0) {
			value.text = string.Format("x{0}", SharedData.savedSharedData.undoCount);
		} else {
			addedValueText.anchoredPosition = new Vector2(382f, 6f);

			if (!arm) {
				Arm();
			}
			DeclareSequence();
		
			// The gain or loss label flies from x 382 to 174 while fading in, then fades out.
			seq.Append(addedValueText.DOAnchorPos(new Vector2(174f, 6f), 1f).SetEase(Ease.OutQuad));
			seq.Join(gAddedValueText.DOFade(1f, 0.5f));
			seq.Append(gAddedValueText.DOFade(0f, 0.5f));

			// At the end of the sequence, the new count is written into addedValue, not into
			// value.
			seq.AppendCallback(()=>addedValue.text = string.Format("x{0}", SharedData.savedSharedData.undoCount));
		}

		value.text = string.Format("x{0}", lastCount);

		if (undoDiff > 0) {
			addedValue.text = "+" + undoDiff.ToString();
		} else if (undoDiff < 0) {
			addedValue.text = undoDiff.ToString();
		}

		// Stores the new baseline so the next call only animates further changes.
		undoCount = SharedData.savedSharedData.undoCount;
	}

	public void Refresh()
	{
		if ((SharedData.savedSharedData != null) && (SharedData.currentLevelType == LevelType.Level)
		    && SharedData.savedSharedData.undoMax != 0) {
			// On the start level neither Show nor Hide runs, so the button keeps its previous
			// state.
			if (SharedData.worldManager.level.uid != SharedData.worldManager.startLevel) {
				if (SharedData.worldManager.level.type == LevelType.Level) {
					Show();
				} else {
					Hide();
				}
			}
		} else {
			Hide();
		}
		
		if (SharedData.savedSharedData != null) {
			UpdateAmount();
		}
	}
}
