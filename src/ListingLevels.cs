/*
 * Level grid of the level-selection page: holds the per-level entries shown in lines of eight,
 * the cell size and spacing of a line, and the scroll container moved by the pad. Each time the
 * page opens it rebuilds the entries from the level table, marks the current level and shows
 * every line, instantiating lines from the template when the scene holds too few.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListingLevels : MonoBehaviour
{
	public const int CellsPerLine = 8;

	public List<LevelInfos> levelInfos = new List<LevelInfos>();

	public int levelNum;

	public int numCell;

	public float cellWidth = 880f;

	public float cellHeight = 120f;

	public float space = 10f;

	public VerticalScrollContenerWithPad ScollPad;

	public UILevelLines linePrefab;

	public Transform content;

	public List<UILevelLines> lines = new List<UILevelLines>();

	private void OnEnable()
	{
		this.BuildInfos();
		this.ShowLines();
	}

	public void BuildInfos()
	{
		this.levelInfos.Clear();
		string current = this.CurrentLevelUid();
		this.levelNum = 0;
		List<Google2u.LevelDatasRow> rows = Google2u.LevelDatas.Instance.Rows;
		for (int i = 0; i < rows.Count; i++)
		{
			this.levelInfos.Add(new LevelInfos
			{
				data = rows[i],
				uid = rows[i]._uid
			});
			if ("LID" + rows[i]._uid == current)
			{
				this.levelNum = i;
			}
		}
		// UILevelLines compares numCell with the index of each cell: it is the number of levels.
		this.numCell = this.levelInfos.Count;
	}

	public void ShowLines()
	{
		int count = (this.numCell + CellsPerLine - 1) / CellsPerLine;
		Transform parent = (this.content != null) ? this.content : base.transform;
		this.lines.RemoveAll((UILevelLines l) => l == null);
		while (this.lines.Count < count && this.linePrefab != null)
		{
			UILevelLines line = Object.Instantiate<UILevelLines>(this.linePrefab, parent);
			line.gameObject.SetActive(true);
			this.lines.Add(line);
		}
		count = Mathf.Min(count, this.lines.Count);
		for (int i = 0; i < this.lines.Count; i++)
		{
			Ixmefen.Utils.Tools.Enabled(this.lines[i].gameObject, i < count);
			// A line shows again only for a new id, and the entries were rebuilt.
			this.lines[i].lineID = -1;
		}
		RectTransform rect = parent as RectTransform;
		if (rect != null)
		{
			rect.sizeDelta = new Vector2(rect.sizeDelta.x, (this.cellHeight + this.space) * count);
		}
		for (int i = 0; i < count; i++)
		{
			UILevelLines prev = (i > 0) ? this.lines[i - 1] : null;
			UILevelLines next = (i + 1 < count) ? this.lines[i + 1] : null;
			this.lines[i].ShowLine(i, this, prev, next);
		}
		if (this.ScollPad != null)
		{
			this.ScollPad.amount = Mathf.Max(1, count);
		}
	}

	private string CurrentLevelUid()
	{
		if (SharedData.worldManager != null && SharedData.worldManager.level != null && SharedData.worldManager.level.type == LevelType.Level)
		{
			return SharedData.worldManager.level.uid;
		}
		if (SharedData.savedCurrentLevel != null)
		{
			return SharedData.savedCurrentLevel.lastLevel;
		}
		return null;
	}
}
