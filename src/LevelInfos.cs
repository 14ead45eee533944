/*
 * What a level cell of the level grid shows, filled once from the level table, the save and the
 * theme the first time the cell is displayed.
 */
using UnityEngine;

[System.Serializable]
public class LevelInfos
{
	public bool fetched;

	public Google2u.LevelDatasRow data;

	public Color normalColor;

	public Color disabledColor;

	public int uid;

	public uint levelState;

	public _SavedLevelData leveldata;

	public bool hasSeen;

	public Google2u.ThemeDataRow theme;

	public int numStars;
}
