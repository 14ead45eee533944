/*
 * Loads sceneName in the background from Start but holds activation until Skip or Finished allows
 * it. While the load runs, skipCamera drifts right at 0.1 units per second until it reaches x = 0.
 * Skip replaces the cinematic with the loading UI and the skip camera, then lets the scene
 * activate. Finished first restores normal background loading priority and then skips.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadNextScene : MonoBehaviour
{
	private const float totalProgress = 0.9f;

	public string sceneName;

	public GameObject loadingUi;

	public Camera skipCamera;

	public GameObject skipButton;

	public GameObject cinematicCameras;

	public Animator cinematic;

	private AsyncOperation async;

	private void Start()
	{
		StartCoroutine(CoroutineLoadScene());
		loadingUi.SetActive(false);
	}

	private IEnumerator CoroutineLoadScene()
	{
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		async = SceneManager.LoadSceneAsync(sceneName);
		// Without this, the scene would switch as soon as it had finished loading.
		async.allowSceneActivation = false;
		float speed = 0.1f;
		// The loop ends when the camera reaches x = 0 or is destroyed; it never waits on the load
		// itself.
		while (skipCamera != null)
		{
			if (skipCamera.transform.position.x < 0f)
			{
				skipCamera.transform.position += new Vector3(speed * Time.deltaTime, 0f, 0f);
				yield return new WaitForEndOfFrame();
				continue;
			}
			yield break;
		}
	}

	public void Skip()
	{
		skipButton.SetActive(false);
		loadingUi.SetActive(true);
		cinematic.Stop();
		cinematicCameras.SetActive(false);
		skipCamera.gameObject.SetActive(true);
		// async is assigned in the coroutine started by Start, so Skip needs Start to have run
		// first.
		async.allowSceneActivation = true;
	}

	public void Finished()
	{
		Application.backgroundLoadingPriority = ThreadPriority.Normal;
		Skip();
	}
}
