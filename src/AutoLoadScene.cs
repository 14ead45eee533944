/*
 * Runs the boot scene. Awake records whether the build passed the genuine check. Start seeds a few
 * saved settings, may launch a remote update check, and starts the loader. One frame later the
 * loader begins social sign-in and an async load of either the intro scene or the main scene.
 * Activation is held until load progress reaches 0.9, sign-in completes or three seconds pass, and
 * one more second elapses, with the slider and text marking each stage. The update check runs as
 * its own coroutine, and the loader never waits for it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

using System.Collections;
using System.Collections.Generic;

using GameAnalyticsSDK.Utilities;

using DG.Tweening;

using Ixmefen.Utils;

public class AutoLoadScene : MonoBehaviour
{
	public string introSceneName;
	public string sceneName;
	public bool useLoader = true;
	public Image slider;
	public Image sliderBackground;
	public float maxWidth = 100.0f;

	private AsyncOperation async;
	public Text loadingText;
	public bool useSaveGames;

	public bool ixmeFenPing = false;

	public bool socialLoadingComplete = false;
	public bool cloudLoadingComplete = false;

	public byte[] tmpCloudSave = null;
	public float cloudTime = -1f;
	public System.DateTime startLoading;

	void Awake()
	{
		Integrity();
		// Awake runs before Start, so the needRestart test in the cloud-save condition reads the
		// value written here, not one left from a previous session.
		ObscuredPrefs.SetBool("needRestart", false);
	}

	void Integrity ()
	{
		// The build is marked not genuine only when the platform supports the check and the check
		// fails; where the check is unavailable the flag is stored as true.
		if ((Application.genuineCheckAvailable) && (!Application.genuine)) {
			ObscuredPrefs.SetBool("genuine", false);
		} else {
			ObscuredPrefs.SetBool("genuine", true);
		}
	}


	void Start () {

		Application.targetFrameRate = 30;

		// "r" is stored as 0 on the first run and goes up by one on each later Start, so the third
		// launch stores 2.
		if (!PlayerPrefs.HasKey("r")) {
			PlayerPrefs.SetInt("r", 0);
		} else {
			PlayerPrefs.SetInt("r", PlayerPrefs.GetInt("r") + 1);
		}

		// Mint is seeded only when absent; CheckForUpdates also sets it back to 0 when the stored
		// build number changes.
		if (!ObscuredPrefs.HasKey("Mint")) {
			ObscuredPrefs.SetInt("Mint", 0);
		}

		// Quality is detected once and kept. A detected value above 3 selects quality level 0, and
		// any other value selects level 1, so 4 gives 0 and 2 gives 1.
		if (!PlayerPrefs.HasKey("Quality")) {
			int q = InitializeGame.AutoDetectQuality();
			PlayerPrefs.SetInt("Quality", q);
			QualitySettings.SetQualityLevel(q > 3 ? 0 : 1);
		}
		
		// Only the UTC day-of-month is stored and compared, so the check reruns whenever that
		// number differs from the stored one. It also runs on every start in the editor and until
		// the enableCloudSave key exists.
		var nowDate = System.DateTime.UtcNow;
		if (Application.isEditor || !ObscuredPrefs.HasKey("updateCheck") ||
		    (ObscuredPrefs.GetInt("updateCheck") != nowDate.Day) || !ObscuredPrefs.HasKey("enableCloudSave")) {
			ObscuredPrefs.SetInt("updateCheck", nowDate.Day);
			StartCoroutine (CheckForUpdates()); 
		}
	
		StartCoroutine(CoroutineDelayScene());

		// Cloud saves are used only when the build is genuine, enableCloudSave and
		// ActivateCloudSave both exist and are true, and needRestart is false. This runs after
		// CoroutineDelayScene has started, but that coroutine yields one frame before
		// ConnectToSocialNetwork reads useSaveGames.
		if ((ObscuredPrefs.GetBool("genuine")) && (ObscuredPrefs.HasKey("enableCloudSave") &&
		    (ObscuredPrefs.GetBool("enableCloudSave"))) && (!ObscuredPrefs.GetBool("needRestart")) &&
		    (ObscuredPrefs.HasKey("ActivateCloudSave")) && (ObscuredPrefs.GetBool("ActivateCloudSave"))) {
			useSaveGames = true;
		} else {
			useSaveGames = false;
		}
	}
	
	/// <summary>
	/// Fetches the remote JSON config and applies each entry under this bundle id whose target list
	/// holds the current platform or "*". The callback is invoked on every exit path, including no
	/// network, timeout, empty result and parse errors.
	/// </summary>
	IEnumerator CheckForUpdates(System.Action callback = null) {
		
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			if (callback != null) { callback(); }
			yield break;
		}

		var www = new WWW("https://updates.example/games/data.php?g=" + Application.bundleIdentifier + "&v=" + CurrentBundleVersion.version + "&p=" + Tools.Platform);
		
		// The timeout adds up frame delta time, so the loop stops after about 10 seconds of frames
		// and the request is then treated as failed below.
		float elapsedTime = 0;
		while (!www.isDone) {
			elapsedTime += Time.deltaTime;
			if (elapsedTime >= 10f) break;
			yield return null;
		}
		
		if (!www.isDone || !string.IsNullOrEmpty(www.error)) {
			Debug.LogError("Update check failed !\n" + string.Format("{0}", www.error));
			if (callback != null) { callback(); }
			yield break;
		}
		
		string rawResult = www.text;

		// System.Version reads "1.2.3" as Build 3. When a previously stored build differs from the
		// current one, Mint goes back to 0, and the current build is then stored.
		var currentVersion = new System.Version(CurrentBundleVersion.version);
		if (ObscuredPrefs.HasKey("versionChecked") && (currentVersion.Build != ObscuredPrefs.GetInt("versionChecked"))) {
			ObscuredPrefs.SetInt("Mint", 0);
		}
		ObscuredPrefs.SetInt("versionChecked", currentVersion.Build);
		
		try
		{
			// A bad cast or a bad version string anywhere in this block lands in the catch, which
			// logs and still falls through to the callback.
			Hashtable serializedResult = (Hashtable)GA_MiniJSON.JsonDecode(rawResult);
			
			if (serializedResult == null || serializedResult.Count <= 0) {
				if (serializedResult != null) {
					Debug.LogError("Error file empty !\n" + string.Format("{0}", serializedResult.Count));
				}
				if (callback != null) { callback(); }
				yield break;
			}			

			if (serializedResult.ContainsKey(Application.bundleIdentifier)) {
				ArrayList projectParam = (ArrayList)serializedResult[Application.bundleIdentifier];
				for (int i = 0; i < projectParam.Count; ++i) {
					Hashtable res = (Hashtable)projectParam[i];
					ArrayList targetParam = (ArrayList)res["target"];
					if (targetParam.Contains(Tools.Platform) || targetParam.Contains("*")) {

						// Matching entries are processed in order, so a later match overwrites the
						// shared values set by an earlier one.
						var newVersion = new System.Version((string)res["version"]);

						if (res.ContainsKey("lock_version")) {
							var lockVersion = new System.Version((string)res["lock_version"]);

							// Running below lock_version sets the lock and turns cloud save off.
							// From then on, cloud_save and social_rewards in this and later
							// entries are ignored.
							if (currentVersion < lockVersion) {
								SharedData.isVersionLocked = true;
								ObscuredPrefs.SetBool("enableCloudSave", false);
							}
						}

						if (res.ContainsKey("cloud_save") && (!SharedData.isVersionLocked)) {
							ObscuredPrefs.SetBool("enableCloudSave", (bool)res["cloud_save"]);
						}

						if (res.ContainsKey("social_rewards") && (!SharedData.isVersionLocked)) {
							ObscuredPrefs.SetBool("social_rewards", (bool)res["social_rewards"]);
						}


						// Versions compare component by component, so 1.10.0 counts as newer than
						// 1.9.0.
						SharedData.isNewVersionAvailable = currentVersion < newVersion;
						
						// The popup image uses the current language code, falling back to "*". The
						// link uses the platform, also falling back to "*". If neither key exists,
						// the previous shared value stays.
						if ((currentVersion < newVersion) && (((string)res["type"] == "popup"))) {
							Hashtable imageList = (Hashtable)res["image"];
							if (imageList.ContainsKey(I2.Loc.LocalizationManager.CurrentLanguageCode)) {
								SharedData.popupImage = (string)imageList[I2.Loc.LocalizationManager.CurrentLanguageCode];
							} else if (imageList.ContainsKey("*")) {
								SharedData.popupImage = (string)imageList["*"];
							}
							Hashtable linkList = (Hashtable)res["link"];
							if (linkList.ContainsKey(Tools.Platform)) {
								SharedData.popupLink = (string)linkList[Tools.Platform];
							} else if (linkList.ContainsKey("*")) {
								SharedData.popupLink = (string)linkList["*"];
							}
							Debug.Log("UPDATE IS THERE");
							SharedData.showCrossPromotionPopup = true;
						} 
					}
				}
			}
		}
		catch (System.Exception)
		{
			Debug.LogError("Update check failed !");
		}
		
		if (callback != null) { callback(); }

		yield break;
	}
	
	/// <summary>
	/// Shows an empty slider and yields one frame so Start finishes setting useSaveGames before
	/// sign-in reads it. Then sign-in and loading begin.
	/// </summary>
	IEnumerator CoroutineDelayScene () {

		if (slider != null) {
			slider.fillAmount = 0f;
			Tools.Enabled(slider.gameObject, true);
		}

		yield return null;

		ConnectToSocialNetwork();

		StartCoroutine(CoroutineLoadScene());
	}

	public void ConnectToSocialNetwork ()
	{
		// useSocial is set to -1 before the attempt and to 1 only in the completion callback. A
		// run where sign-in never completes leaves -1 stored, and later starts then skip the
		// attempt.
		if (!PlayerPrefs.HasKey("useSocial") || PlayerPrefs.GetInt("useSocial") != -1) {
			PlayerPrefs.SetInt("useSocial", -1);
			loadingText.text = I2.Loc.LocalizationManager.GetTermTranslation("dynamic/Connecting to Google Cloud");
			try {
				TabUIController.ConnectSocial(loadingText, () => {
					socialLoadingComplete = true;
					Debug.Log("[GoogleCloud] socialLoadingComplete");
					PlayerPrefs.SetInt("useSocial", 1);
				}, useSaveGames);
			} catch (System.Exception) {
				cloudLoadingComplete = true;
			}
			cloudLoadingComplete = true;
		}
	}
	
	IEnumerator CoroutineLoadScene () {
		Application.backgroundLoadingPriority = ThreadPriority.High;
		loadingText.text = I2.Loc.LocalizationManager.GetTermTranslation("dynamic/Loading Game");
		slider.DOFade(1f, 1f);
		sliderBackground.DOFade(0.2f, 1f);

		// The intro scene loads while FirstLoad is missing or below 1. The count is raised after
		// activation is allowed, so the second launch loads sceneName.
		if (!PlayerPrefs.HasKey("FirstLoad") || PlayerPrefs.GetInt("FirstLoad") < 1) {
			async = SceneManager.LoadSceneAsync(introSceneName);
		} else {
			async = SceneManager.LoadSceneAsync(sceneName);
		}
		// With activation disabled, progress stops at 0.9. That is why the loop exits there and
		// scales the fill by 0.9, so progress 0.45 shows a half-full slider.
		async.allowSceneActivation = false;

		while (!async.isDone && async.progress < 0.9f) {
			slider.fillAmount = Mathf.Min(async.progress / 0.9f, 1f);
			yield return null;
		}

		float timer = 0f;
		if (!socialLoadingComplete) {
			slider.fillAmount = 0.95f;
			loadingText.text = I2.Loc.LocalizationManager.GetTermTranslation("dynamic/Loading Game");
			// Waits at most 3 seconds of frame time for sign-in; the load continues whether or not
			// it finished.
			while (!socialLoadingComplete && (timer < 3f)) {
				timer += Time.deltaTime;
				yield return null;
			}
		}
		slider.fillAmount = 0.97f;
		loadingText.text = I2.Loc.LocalizationManager.GetTermTranslation("dynamic/Loading Game");
		Application.backgroundLoadingPriority = ThreadPriority.Normal;
		yield return new WaitForSeconds(1f);
		slider.fillAmount = 1f;
		slider.DOFade(0f, 1f);
		sliderBackground.DOFade(0f, 1f);
		async.allowSceneActivation = true;
		// GetInt gives 0 for a missing key, so the first completed load stores 1.
		PlayerPrefs.SetInt("FirstLoad", PlayerPrefs.GetInt("FirstLoad") + 1);
		PlayerPrefs.Save();
	}
}
