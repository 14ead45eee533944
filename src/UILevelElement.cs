/*
 * One cell of the level grid. ShowElement reads a LevelInfos entry from ListingLevels and fills it
 * when it is not yet fetched, using saved level data, level state flags, the theme row and the
 * star count. It then paints the button: selection box, colors, stars, badges for collect, time
 * and perfect completions, and the locked or data view. OnClick opens the level only when the cell
 * is shown as unlocked. UILevelLines calls ChangeNavigation to link the cell to neighbouring rows,
 * and OnSelect in pad mode tells the scroller which line has focus.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UILevelElement : MonoBehaviour, ISelectHandler
{
	public int uid;

	public string _name;

	public UnityEngine.UI.Text title;

	public UnityEngine.Camera UiCamera;

	public RectTransform rectTransform;

	public DisplayCollectibles displayCollectible;

	public UILevelLines levelLines;

	public UnityEngine.UI.Button button;

	public GameObject element;

	public GameObject dataview;

	public GameObject locked;

	public GameObject selectionBox;

	public UnityEngine.UI.Image[] stars;

	public Color starWhite;

	public Color starYellow;

	public Sprite emptyStar;

	public Sprite Star;

	public UnityEngine.UI.Image TimeAttack01;

	public UnityEngine.UI.Image CollectMania01;

	public UnityEngine.UI.Image PrefectMove01;

	public MenuElement menuElement;

	public Google2u.LevelDatasRow data;

	public bool dataLoaded;

	public bool usePad;

	public bool showLevel = true;

	private void OnEnable()
	{
		this.rectTransform = base.GetComponent<RectTransform>();
	}

	/// <summary>
	/// Hides both the locked and data views and makes the button non-interactable. Row navigation
	/// then treats this cell as absent.
	/// </summary>
	public bool DisableElement()
	{
		Ixmefen.Utils.Tools.Enabled(this.locked, false);
		Ixmefen.Utils.Tools.Enabled(this.dataview, false);
		this.button.interactable = false;
		return true;
	}

	/// <summary>
	/// Returns true on every path. When levelInfos.fetched is false, the entry is filled here. When
	/// it is true, the stored values are reused, and the method returns at once if this cell
	/// already shows that index.
	/// </summary>
	public bool ShowElement(int _uid, ListingLevels listingLevel)
	{
		LevelInfos levelInfos = listingLevel.levelInfos[_uid];
		if (!levelInfos.fetched)
		{
			this.data = levelInfos.data;
			this.uid = _uid;
			_SavedLevelData leveldata;
			// When a level has no save entry, TryGetValue leaves leveldata null and levelState 0.
			// A null leveldata later shows the cell as locked.
			SharedData.savedLevels.TryGetValue("LID" + this.data._uid, out leveldata);
			uint levelState = 0u;
			SharedData.savedSharedData.levels_states.TryGetValue("LID" + this.data._uid, out levelState);
			bool hasSeen = (levelState & (uint)LevelState.Seen) == (uint)LevelState.Seen;
			Google2u.ThemeDataRow themeRow = SharedData.worldManager.GetThemeRow(this.data._theme);
			if (themeRow != null)
			{
				// Adding the Color adds 0.3 to each of the four channels, alpha included, to
				// brighten the theme's thumb color.
				levelInfos.normalColor = themeRow._thumbsColor + new Color(0.3f, 0.3f, 0.3f);
				levelInfos.disabledColor = themeRow._thumbsColor + new Color(0.3f, 0.3f, 0.3f);
			}
			else
			{
				levelInfos.normalColor = Color.black;
				levelInfos.disabledColor = Color.black;
			}
			int stars = SharedData.tabMenu.GetStars("LID" + this.data._uid);
			levelInfos.uid = _uid;
			levelInfos.levelState = levelState;
			levelInfos.leveldata = leveldata;
			levelInfos.hasSeen = hasSeen;
			levelInfos.theme = themeRow;
			levelInfos.numStars = stars;
		}
		else if (this.uid == _uid)
		{
			return true;
		}
		this.uid = _uid;
		ColorBlock colors = this.button.colors;
		Ixmefen.Utils.Tools.Enabled(this.selectionBox, false);
		// The cell whose index equals listingLevel.levelNum gets the selection box and becomes the
		// menu's top focus target.
		if (levelInfos.uid == listingLevel.levelNum)
		{
			Ixmefen.Utils.Tools.Enabled(this.selectionBox, true);
			this.menuElement.btnFocusTop = this.button;
		}
		// The disabled color is copied along with the normal color, and only when the normal color
		// differs.
		if (colors.normalColor != levelInfos.normalColor)
		{
			colors.normalColor = levelInfos.normalColor;
			colors.disabledColor = levelInfos.disabledColor;
		}
		this.button.colors = colors;
		// Index 0 shows no stars. Other cells fill the stars in order, so numStars 2 gives two
		// yellow filled stars and one white empty one.
		if (levelInfos.uid == 0)
		{
			this.stars[0].enabled = false;
			this.stars[1].enabled = false;
			this.stars[2].enabled = false;
		}
		else
		{
			this.stars[0].enabled = true;
			this.stars[1].enabled = true;
			this.stars[2].enabled = true;
			if (levelInfos.numStars > 0)
			{
				this.stars[0].sprite = this.Star;
				this.stars[0].color = this.starYellow;
			}
			else
			{
				this.stars[0].sprite = this.emptyStar;
				this.stars[0].color = this.starWhite;
			}
			if (levelInfos.numStars > 1)
			{
				this.stars[1].sprite = this.Star;
				this.stars[1].color = this.starYellow;
			}
			else
			{
				this.stars[1].sprite = this.emptyStar;
				this.stars[1].color = this.starWhite;
			}
			if (levelInfos.numStars > 2)
			{
				this.stars[2].sprite = this.Star;
				this.stars[2].color = this.starYellow;
			}
			else
			{
				this.stars[2].sprite = this.emptyStar;
				this.stars[2].color = this.starWhite;
			}
		}
		// Each badge is shown only when its bit is set in the level state flags.
		Ixmefen.Utils.Tools.Enabled(this.CollectMania01.gameObject, (levelInfos.levelState & (uint)LevelState.FinishedCollect) == (uint)LevelState.FinishedCollect);
		Ixmefen.Utils.Tools.Enabled(this.TimeAttack01.gameObject, (levelInfos.levelState & (uint)LevelState.FinishedTime) == (uint)LevelState.FinishedTime);
		Ixmefen.Utils.Tools.Enabled(this.PrefectMove01.gameObject, (levelInfos.levelState & (uint)LevelState.FinishedPerfect) == (uint)LevelState.FinishedPerfect);
		this.button.interactable = true;
		if (levelInfos.leveldata != null)
		{
			Ixmefen.Utils.Tools.Enabled(this.locked, false);
			Ixmefen.Utils.Tools.Enabled(this.dataview, true);
			this.showLevel = true;
		}
		else
		{
			Ixmefen.Utils.Tools.Enabled(this.locked, true);
			Ixmefen.Utils.Tools.Enabled(this.dataview, false);
			this.showLevel = false;
		}
		// The current level always shows its data view and stays clickable, even with no saved
		// data.
		if (levelInfos.uid == listingLevel.levelNum)
		{
			Ixmefen.Utils.Tools.Enabled(this.locked, false);
			Ixmefen.Utils.Tools.Enabled(this.dataview, true);
			this.showLevel = true;
		}
		// The title shows data._uid, not the grid index.
		this.title.text = this.data._uid.ToString();
		this.dataLoaded = true;
		return true;
	}

	public void OnClick()
	{
		if (this.showLevel)
		{
			SharedData.tabMenu.ShowLevel("LID" + this.data._uid);
		}
	}

	/// <summary>
	/// Builds explicit navigation that keeps the current left and right targets. A null up or down
	/// argument leaves that direction empty rather than keeping its old target.
	/// </summary>
	public void ChangeNavigation(Button selectOnUp, Button selectOnDown)
	{
		Navigation navigation;
		navigation = new Navigation
		{
			mode = Navigation.Mode.Explicit,
			selectOnRight = this.button.navigation.selectOnRight,
			selectOnLeft = this.button.navigation.selectOnLeft
		};
		if (selectOnUp != null)
		{
			navigation.selectOnUp = selectOnUp;
		}
		if (selectOnDown != null)
		{
			navigation.selectOnDown = selectOnDown;
		}
		this.button.navigation = navigation;
	}

	/// <summary>
	/// In pad mode, the scroller is moved to this cell's line so the focused cell stays in view.
	/// </summary>
	public void OnSelect(BaseEventData eventData)
	{
		this.usePad = SharedData.usePad;
		if (SharedData.usePad)
		{
			this.levelLines.listingLevel.ScollPad.SetNumber(this.levelLines.lineID);
		}
	}
}
