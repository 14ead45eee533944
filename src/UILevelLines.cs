/*
 * One row of the level grid. It positions itself by line index, fills its cells, and links each
 * cell's up and down pad navigation to the matching cell in the previous and next rows, or to the
 * bumper buttons.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UILevelLines : MonoBehaviour
{
	public int lineID = -1;

	public UILevelElement[] elementsInLine;

	public GameObject elements;

	public RectTransform rectTransform;

	public MenuElement menuElement;

	public ListingLevels listingLevel;

	private UnityEngine.Coroutine coroutineLoadElement;

	public UnityEngine.UI.Button topBumber;

	public UnityEngine.UI.Button bottomBumber;

	public void ShowLine(int _lineID, ListingLevels _listingLevel, UILevelLines prevLine, UILevelLines nextLine)
	{
		// Showing the same line again does nothing. A lineID of -1 marks a row never assigned, so
		// that row always goes on.
		if (this.lineID == _lineID && this.lineID != -1)
		{
			return;
		}
		this.lineID = _lineID;
		this.listingLevel = _listingLevel;
		Ixmefen.Utils.Tools.Enabled(this.elements, true);
		this.rectTransform.sizeDelta = new Vector2(this.listingLevel.cellWidth, this.listingLevel.cellHeight);
		this.rectTransform.anchoredPosition = new Vector2(0f, -(this.listingLevel.cellHeight + this.listingLevel.space) * this.lineID);
		if (this.coroutineLoadElement != null)
		{
			base.StopCoroutine(this.coroutineLoadElement);
		}
		this.coroutineLoadElement = base.StartCoroutine(this.CoroutineLoadElement());
		for (int i = 0; i < this.elementsInLine.Length; i++)
		{
			Button selectOnUp;
			// A neighbour cell is a target only when its button is interactable. Disabled cells
			// and missing rows send navigation to the bumpers instead.
			if (prevLine != null && prevLine.elementsInLine[i].button.interactable)
			{
				selectOnUp = prevLine.elementsInLine[i].button;
			}
			else
			{
				selectOnUp = this.topBumber;
			}
			Button selectOnDown;
			if (nextLine != null && nextLine.elementsInLine[i].button.interactable)
			{
				selectOnDown = nextLine.elementsInLine[i].button;
			}
			else
			{
				selectOnDown = this.bottomBumber;
			}
			this.elementsInLine[i].ChangeNavigation(selectOnUp, selectOnDown);
		}
	}

	private IEnumerator CoroutineLoadElement()
	{
		for (int i = 0; i < this.elementsInLine.Length; i++)
		{
			UILevelElement element = this.elementsInLine[i];
			// The grid index is lineID * CellsPerLine + i. Cells at or past numCell are disabled
			// rather than shown.
			if (this.listingLevel.numCell > this.lineID * ListingLevels.CellsPerLine + i)
			{
				element.ShowElement(this.lineID * ListingLevels.CellsPerLine + i, this.listingLevel);
			}
			else
			{
				element.DisableElement();
			}
		}
		yield return null;
	}
}
