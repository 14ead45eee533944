/*
 * On Start, enables the ToNextLevel objects only when the current level has a nextLevel, and the
 * ToLevelSelector objects only when its levelSel flag is set.
 */
using Ixmefen.Utils;
using UnityEngine;

public class ExitLevel : MonoBehaviour
{
	public GameObject[] ToNextLevel;

	public GameObject[] ToLevelSelector;

	private void Start()
	{
		foreach (GameObject nextLevelSign in ToNextLevel)
		{
			// Only an exact empty string hides the signs; a null nextLevel is not equal to
			// string.Empty and shows them.
			if (SharedData.worldManager.level.nextLevel == string.Empty)
			{
				Tools.Enabled(nextLevelSign, false);
			}
			else
			{
				Tools.Enabled(nextLevelSign, true);
			}
		}
		foreach (GameObject levelSelectorSign in ToLevelSelector)
		{
			if (!SharedData.worldManager.level.levelSel)
			{
				Tools.Enabled(levelSelectorSign, false);
			}
			else
			{
				Tools.Enabled(levelSelectorSign, true);
			}
		}
	}
}
