/*
 * Passes its private Finished call on to the linked LoadNextScene, which then activates the loaded
 * scene.
 */
using UnityEngine;

public class IntroFinishLoading : MonoBehaviour
{
	public LoadNextScene loadNextScene;

	private void Finished()
	{
		loadNextScene.Finished();
	}
}
