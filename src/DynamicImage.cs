/*
 * Renders a camera into a square RenderTexture shown by a RawImage and sized by the quality
 * setting. It switches the shared 3D UI camera holder off and on with the component's enabled
 * state. Update recreates the texture whenever its contents are lost.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DynamicImage : MonoBehaviour
{
	public RawImage rawImage;
	public Camera cam;
	private bool isEnabled = false;
	private RenderTexture rt;

	public void Start () {
		float coef = 1f;

		if (Application.isEditor || Ixmefen.Utils.Tools.IsWSAWindowsDevice) {
			coef = 1.5f;
		}
		// Quality above 3 gives 768 px. Quality 3 gives 512 px, or 768 px in the editor or on a
		// WSA device. Lower quality gives 256 px, or 384 px with the 1.5 factor.
		if (SharedData.quality > 3) {
			rt = new RenderTexture(768, 768, 16, RenderTextureFormat.ARGB32);
		} else if (SharedData.quality > 2) {
			rt = new RenderTexture(Mathf.RoundToInt(512f * coef), Mathf.RoundToInt(512f * coef), 16, RenderTextureFormat.ARGB32);
		} else {
			rt = new RenderTexture(Mathf.RoundToInt(256f * coef), Mathf.RoundToInt(256f * coef), 16, RenderTextureFormat.ARGB32);
		}
		rt.Create();
		cam.targetTexture = rt;
		rawImage.texture = rt;
		isEnabled = true;
	}

	public void OnDisable()
	{
		isEnabled = false;
		StopCoroutine("CameraFix");
		SharedData.tabMenu.cameraUI3DHandler.SetActive(false);
	}

	public void OnDestroy()
	{
		if (rt != null) {
			rt.Release();
		}
	}

	public void OnEnable()
	{
		isEnabled = true;
		StartCoroutine("CameraFix");
	}

	/// <summary>
	/// Turns the holder back on only after two end-of-frame waits. OnDisable can stop this by name
	/// because OnEnable started it by string.
	/// </summary>
	IEnumerator CameraFix ()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		SharedData.tabMenu.cameraUI3DHandler.SetActive(true);
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if (!isEnabled) {
			return;
		}

		if ((rt != null) && !rt.IsCreated()) {
			rt.Create();
			cam.targetTexture = rt;
			rawImage.texture = rt;
		}
	}
}
