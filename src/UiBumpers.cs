/*
 * Edge buttons for pad navigation that pass selection on instead of keeping it. When the last
 * selection was a tab, TOP and BOTTOM first try to move focus into that tab's menu content.
 * Otherwise LEFT and RIGHT move to the neighbouring tab with wraparound, and TOP and BOTTOM go
 * back to the previous tab. The chosen tab is selected now and again one frame later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UiBumpers : MonoBehaviour, ISelectHandler
{
	public enum Bumper
	{
		TOP,
		RIGHT,
		BOTTOM,
		LEFT
	}

	public UiBumpers.Bumper bumper;

	private UnityEngine.UI.Button tabButton;

	public void OnSelect(BaseEventData eventData)
	{
		if (SharedData.usePad)
		{
			if (SharedData.tabMenu.lastSelectedButton.CompareTag("Tabs"))
			{
				if (this.bumper == UiBumpers.Bumper.TOP)
				{
					if (SharedData.tabMenu.lastSelectedButton.GetComponent<MenuElement>().Focus())
					{
						return;
					}
				}
				else if (this.bumper == UiBumpers.Bumper.BOTTOM && SharedData.tabMenu.lastSelectedButton.GetComponent<MenuElement>().FocusBottom())
				{
					return;
				}
			}
			int prevTabId = SharedData.tabMenu.prevTabId;
			int tabCount = SharedData.tabMenu.tabs.Length;
			this.tabButton = SharedData.tabMenu.tabs[prevTabId].GetComponent<UnityEngine.UI.Button>();
			if (this.bumper != UiBumpers.Bumper.RIGHT)
			{
				if (this.bumper == UiBumpers.Bumper.LEFT)
				{
					// Wrapping left from tab 0 lands on the last tab. Outside a Level and off
					// tvOS, tab 1 also wraps to the last tab, so tab 0 is skipped.
					if (prevTabId - 1 < 0 || (prevTabId - 1 < 1 && SharedData.currentLevelType != LevelType.Level && !Ixmefen.Utils.Tools.IsTvOS))
					{
						this.tabButton = SharedData.tabMenu.tabs[tabCount - 1].GetComponent<UnityEngine.UI.Button>();
					}
					else
					{
						this.tabButton = SharedData.tabMenu.tabs[prevTabId - 1].GetComponent<UnityEngine.UI.Button>();
					}
				}
			}
			else if (prevTabId + 1 >= tabCount)
			{
				// Wrapping right from the last tab lands on tab 0 only in a Level or on tvOS, and
				// on tab 1 otherwise.
				if (SharedData.currentLevelType == LevelType.Level || Ixmefen.Utils.Tools.IsTvOS)
				{
					this.tabButton = SharedData.tabMenu.tabs[0].GetComponent<UnityEngine.UI.Button>();
				}
				else
				{
					this.tabButton = SharedData.tabMenu.tabs[1].GetComponent<UnityEngine.UI.Button>();
				}
			}
			else
			{
				this.tabButton = SharedData.tabMenu.tabs[prevTabId + 1].GetComponent<UnityEngine.UI.Button>();
			}
			this.tabButton.Select();
			// Selection is repeated on the next frame by CoroutineSelectIt.
			base.StartCoroutine(this.CoroutineSelectIt());
		}
	}

	private IEnumerator CoroutineSelectIt()
	{
		yield return null;
		this.tabButton.Select();
		yield break;
	}
}
