/*
 * A tab button that, when selected, asks the shared tab menu to show the menu matching its id and,
 * in pad mode, records itself as the last selected button. Select(view) shows or hides the select
 * marker and rewrites the button's colors from PressedSet when view is true, or from NormalSet
 * otherwise.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class TabUISelector : MonoBehaviour, ISelectHandler
{
	public int id;

	public GameObject select;

	public Button button;

	public Color[] NormalSet;

	public Color[] PressedSet;

	public void OnSelect(BaseEventData eventData)
	{
		SharedData.tabMenu.ShowMenu(id);
		if (SharedData.usePad)
		{
			SharedData.tabMenu.DelcareLastSelectedButton(gameObject);
		}
	}

	/// <summary>
	/// Array entries map in order to the normal, highlighted, pressed and disabled colors, and a
	/// shorter array leaves the rest as they were. A two-entry set, for example, changes only the
	/// normal and highlighted colors.
	/// </summary>
	public void Select(bool view)
	{
		Ixmefen.Utils.Tools.Enabled(select, view);
		ColorBlock colors = button.colors;
		if (!view)
		{
			if (this.NormalSet.Length >= 1)
			{
				colors.normalColor = this.NormalSet[0];
			}
			if (this.NormalSet.Length >= 2)
			{
				colors.highlightedColor = this.NormalSet[1];
			}
			if (this.NormalSet.Length >= 3)
			{
				colors.pressedColor = this.NormalSet[2];
			}
			if (this.NormalSet.Length >= 4)
			{
				colors.disabledColor = this.NormalSet[3];
			}
		}
		else
		{
			if (this.PressedSet.Length >= 1)
			{
				colors.normalColor = this.PressedSet[0];
			}
			if (this.PressedSet.Length >= 2)
			{
				colors.highlightedColor = this.PressedSet[1];
			}
			if (this.PressedSet.Length >= 3)
			{
				colors.pressedColor = this.PressedSet[2];
			}
			if (this.PressedSet.Length >= 4)
			{
				colors.disabledColor = this.PressedSet[3];
			}
		}
		// ColorBlock is a struct, so the edits above only take effect once the copy is assigned
		// back to the button.
		button.colors = colors;
	}
}
