/*
 * Builds and holds the current level: loads levels, selectors, exits and corners from the level
 * tables, generates their objects around the grid origin, answers tile queries for a grid cell,
 * and applies the colour theme. Declared with the members its callers use; the bodies come later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ixmeFen.AfterLoop.Saves;
using UnityEngine;

public class WorldManager : MonoBehaviour
{
	public string startLevel = "LID0";

	public Light mainLight;

	public GameObject extinguisherParticles;

	public GameObject multibits;

	public GameObject LevelObject;

	public Google2u.LevelDatas levelDatas;

	public FBS_LevelState data;

	public uint[] blockedStates;

	public List<BlockData> levelExtras = new List<BlockData>();

	public Level level { get; set; }

	public ThemeDataColors themeDataColors { get; set; }

	public event Action beforeLoadingNewPrefab;

	public event Action<ThemeDataColors> onThemeChange;

	public void Init()
	{
		throw new NotImplementedException();
	}

	public void LoadLevel()
	{
		throw new NotImplementedException();
	}

	public Level LoadLevel(string uid, bool levelSel, string nextLevel)
	{
		throw new NotImplementedException();
	}

	public Level LoadLevelSelector(string uid)
	{
		throw new NotImplementedException();
	}

	public Level LoadExit()
	{
		throw new NotImplementedException();
	}

	public string CornerLevel(Level from, Level to, Vector2 coords, Vector2 newPosition, Vector2 signMove)
	{
		throw new NotImplementedException();
	}

	public Level LoadCornerLevel(string corner, LevelType type, string linkTo, char link)
	{
		throw new NotImplementedException();
	}

	public Vector2 LoadNewLevel(Level newLevel, Vector2 coords, Vector2 absolutePosition, char link, Directions dir, Vector2 signMove)
	{
		throw new NotImplementedException();
	}

	public IEnumerator CoroutineLoadData()
	{
		throw new NotImplementedException();
	}

	public void GenerateLevel()
	{
		throw new NotImplementedException();
	}

	public void RestoreSave()
	{
		throw new NotImplementedException();
	}

	public void UnloadLevel()
	{
		throw new NotImplementedException();
	}

	public void ReloadLevel()
	{
		throw new NotImplementedException();
	}

	public void GoToLevelSelector()
	{
		throw new NotImplementedException();
	}

	public string GetLevelSelectorName()
	{
		throw new NotImplementedException();
	}

	public LevelType GetLevelType(string uid)
	{
		throw new NotImplementedException();
	}

	public int LevelID(string uid)
	{
		throw new NotImplementedException();
	}

	public string GetHashCodeText(Vector2 playerPos)
	{
		throw new NotImplementedException();
	}

	public void CloseExit()
	{
		throw new NotImplementedException();
	}

	public void CloseLevel()
	{
		throw new NotImplementedException();
	}

	public void AddCollectible(Collectible collectible, GameObject prefab, bool flag)
	{
		throw new NotImplementedException();
	}

	public void ApplyTheme(Google2u.ThemeDataRow row)
	{
		throw new NotImplementedException();
	}

	public void RefreshTheme(bool flag)
	{
		throw new NotImplementedException();
	}

	public Google2u.ThemeDataRow GetThemeRow(string theme)
	{
		throw new NotImplementedException();
	}

	public BlockData getTile(Vector2 pos)
	{
		throw new NotImplementedException();
	}

	public BlockData getNonWalkableTile(Vector2 pos)
	{
		throw new NotImplementedException();
	}

	public BlockData getNonWalkableTile(int x, int y)
	{
		throw new NotImplementedException();
	}

	public BlockData getTileWithPadding(Vector2 pos)
	{
		throw new NotImplementedException();
	}

	public BlockData getTileWithPadding(int x, int y)
	{
		throw new NotImplementedException();
	}

	public bool isWall(int x, int y)
	{
		throw new NotImplementedException();
	}
}
