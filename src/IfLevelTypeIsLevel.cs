/*
 * On enable, shows or hides button and object groups depending on the platform and on whether the
 * current level type is Level. It then chains the visible buttons into explicit controller
 * navigation. list collects the buttons enabled here in order: tvOS buttons first, then the level
 * or non-level buttons. The first and last buttons in list become menuElement's focus targets.
 */
using System.Collections.Generic;
using Ixmefen.Utils;
using UnityEngine;
using UnityEngine.UI;

public class IfLevelTypeIsLevel : MonoBehaviour
{
	public Button[] whenTVOS;

	public Button[] whenNotLevel;

	public GameObject[] goWhenNotLevel;

	public Button[] whenIsLevel;

	public GameObject[] goWhenIsLevel;

	public MenuElement menuElement;

	public Button topBumber;

	public Button bottomBumber;

	public Button LeftBumber;

	public Button RightBumber;

	private void OnEnable()
	{
		// One Navigation struct is reused across the loop; as a value type it is copied on each
		// assignment, so later edits never change buttons already set.
		Navigation navigation = default(Navigation);
		navigation.mode = Navigation.Mode.Explicit;
		List<Button> list = new List<Button>();
		if (Tools.IsTvOS)
		{
			foreach (Button button in whenTVOS)
			{
				Tools.Enabled(button.gameObject, true);
				list.Add(button);
			}
		}
		else
		{
			foreach (Button button in whenTVOS)
			{
				Tools.Enabled(button.gameObject, false);
			}
		}
		if (SharedData.currentLevelType == LevelType.Level)
		{
			foreach (Button button in whenNotLevel)
			{
				Tools.Enabled(button.gameObject, false);
			}
			foreach (Button button in whenIsLevel)
			{
				Tools.Enabled(button.gameObject, true);
				list.Add(button);
			}
			foreach (GameObject go in goWhenNotLevel)
			{
				Tools.Enabled(go, false);
			}
			foreach (GameObject go in goWhenIsLevel)
			{
				Tools.Enabled(go, true);
			}
		}
		else
		{
			foreach (Button button in whenIsLevel)
			{
				Tools.Enabled(button.gameObject, false);
			}
			foreach (Button button in whenNotLevel)
			{
				Tools.Enabled(button.gameObject, true);
				list.Add(button);
			}
			foreach (GameObject go in goWhenIsLevel)
			{
				Tools.Enabled(go, false);
			}
			foreach (GameObject go in goWhenNotLevel)
			{
				Tools.Enabled(go, true);
			}
		}
		// list must hold at least one button; if every group is empty, list[0] throws.
		int count = list.Count;
		menuElement.btnFocusTop = list[0];
		menuElement.btnFocusBottom = list[count - 1];
		// For example, with buttons A, B and C, A goes up to topBumber and down to B, B links A
		// and C, and C goes down to bottomBumber. Every button goes left and right to the side
		// bumpers.
		for (int j = 0; j < count; j++)
		{
			if (j < count - 1)
			{
				navigation.selectOnDown = list[j + 1];
			}
			else
			{
				navigation.selectOnDown = bottomBumber;
			}
			if (j > 0)
			{
				navigation.selectOnUp = list[j - 1];
			}
			else
			{
				navigation.selectOnUp = topBumber;
			}
			navigation.selectOnRight = RightBumber;
			navigation.selectOnLeft = LeftBumber;
			list[j].navigation = navigation;
		}
	}
}
