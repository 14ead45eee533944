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
		Navigation navigation = default(Navigation);
		navigation.mode = Navigation.Mode.Explicit;
		List<Button> list = new List<Button>();
		if (Tools.IsTvOS)
		{
			Button[] array = whenTVOS;
			foreach (Button button in array)
			{
				Tools.Enabled(button.gameObject, true);
				list.Add(button);
			}
		}
		else
		{
			Button[] array = whenTVOS;
			foreach (Button button2 in array)
			{
				Tools.Enabled(button2.gameObject, false);
			}
		}
		if (SharedData.currentLevelType == 0)
		{
			Button[] array = whenNotLevel;
			foreach (Button button3 in array)
			{
				Tools.Enabled(button3.gameObject, false);
			}
			array = whenIsLevel;
			foreach (Button button4 in array)
			{
				Tools.Enabled(button4.gameObject, true);
				list.Add(button4);
			}
			GameObject[] array2 = goWhenNotLevel;
			foreach (GameObject go in array2)
			{
				Tools.Enabled(go, false);
			}
			array2 = goWhenIsLevel;
			foreach (GameObject go2 in array2)
			{
				Tools.Enabled(go2, true);
			}
		}
		else
		{
			Button[] array = whenIsLevel;
			foreach (Button button5 in array)
			{
				Tools.Enabled(button5.gameObject, false);
			}
			array = whenNotLevel;
			foreach (Button button6 in array)
			{
				Tools.Enabled(button6.gameObject, true);
				list.Add(button6);
			}
			GameObject[] array2 = goWhenIsLevel;
			foreach (GameObject go3 in array2)
			{
				Tools.Enabled(go3, false);
			}
			array2 = goWhenNotLevel;
			foreach (GameObject go4 in array2)
			{
				Tools.Enabled(go4, true);
			}
		}
		int count = list.Count;
		menuElement.btnFocusTop = list[0];
		menuElement.btnFocusBottom = list[count - 1];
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
