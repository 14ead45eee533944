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

	private UnityEngine.UI.Button toggle;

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
			int num = SharedData.tabMenu.tabs.Length;
			this.toggle = SharedData.tabMenu.tabs[prevTabId].GetComponent<UnityEngine.UI.Button>();
			UiBumpers.Bumper bumper = this.bumper;
			if (bumper != UiBumpers.Bumper.RIGHT)
			{
				if (bumper == UiBumpers.Bumper.LEFT)
				{
					if (prevTabId - 1 < 0 || (prevTabId - 1 < 1 && SharedData.currentLevelType != LevelType.Level && !Ixmefen.Utils.Tools.IsTvOS))
					{
						this.toggle = SharedData.tabMenu.tabs[num - 1].GetComponent<UnityEngine.UI.Button>();
					}
					else
					{
						this.toggle = SharedData.tabMenu.tabs[prevTabId - 1].GetComponent<UnityEngine.UI.Button>();
					}
				}
			}
			else if (prevTabId + 1 >= num)
			{
				if (SharedData.currentLevelType == LevelType.Level || Ixmefen.Utils.Tools.IsTvOS)
				{
					this.toggle = SharedData.tabMenu.tabs[0].GetComponent<UnityEngine.UI.Button>();
				}
				else
				{
					this.toggle = SharedData.tabMenu.tabs[1].GetComponent<UnityEngine.UI.Button>();
				}
			}
			else
			{
				this.toggle = SharedData.tabMenu.tabs[prevTabId + 1].GetComponent<UnityEngine.UI.Button>();
			}
			this.toggle.Select();
			base.StartCoroutine(this.CoroutineSelectIt());
		}
	}

	private IEnumerator CoroutineSelectIt()
	{
		yield return null;
		this.toggle.Select();
		yield break;
	}
}
