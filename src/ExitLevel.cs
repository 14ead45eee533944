using Ixmefen.Utils;
using UnityEngine;

public class ExitLevel : MonoBehaviour
{
	public GameObject[] ToNextLevel;

	public GameObject[] ToLevelSelector;

	private void Start()
	{
		GameObject[] toNextLevel = ToNextLevel;
		foreach (GameObject gameObject in toNextLevel)
		{
			if (SharedData.worldManager.level.nextLevel == string.Empty)
			{
				Tools.Enabled(gameObject, false);
			}
			else
			{
				Tools.Enabled(gameObject, true);
			}
		}
		toNextLevel = ToLevelSelector;
		foreach (GameObject gameObject2 in toNextLevel)
		{
			if (!SharedData.worldManager.level.levelSel)
			{
				Tools.Enabled(gameObject2, false);
			}
			else
			{
				Tools.Enabled(gameObject2, true);
			}
		}
	}
}
