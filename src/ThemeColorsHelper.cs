/*
 * Lets the scene lighting be tuned from the inspector, in edit mode as well. OnEnable copies the
 * current ambient colours, light colour and floor material colour into the fields. Update then
 * writes the fields back every frame, sets the camera background to the ground colour, and
 * rebuilds result as a copyable text line.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ThemeColorsHelper : MonoBehaviour
{
	public Color ambiantSky;	
	public Color ambiantEquator;
	public Color ambiantGround;
	public Color lightColor;
	public Color floorColor;
	
	public Light mainLight;
	public Material floorMaterial;
	public Camera mainCamera;
	
	/// <summary>
	/// Holds five tab-separated "r, g, b, a" groups on a 0–255 scale, in the order sky, equator,
	/// ground, light, floor; the last group has no trailing tab.
	/// </summary>
	public string result = string.Empty;
	
	void OnEnable()
	{
		ambiantSky = RenderSettings.ambientSkyColor;
		ambiantEquator = RenderSettings.ambientEquatorColor;
		ambiantGround = RenderSettings.ambientGroundColor;
		
		if (mainLight != null)
			lightColor = mainLight.color;
		if (floorMaterial != null)
			floorColor = floorMaterial.color;
	}
	
	void Update ()
	{
		if (isActiveAndEnabled == false || mainLight == null || floorMaterial == null)
			return;
		
		RenderSettings.ambientSkyColor = ambiantSky;
		RenderSettings.ambientEquatorColor = ambiantEquator;
		RenderSettings.ambientGroundColor = ambiantGround;
		
		// With no camera assigned, the background goes to the gameplay camera from SharedData
		// instead.
		if (mainCamera == null)
		{
			SharedData.gameplay.camHandler.cam.backgroundColor = ambiantGround;
		}
		else
		{
			mainCamera.backgroundColor = ambiantGround;
		}
		
		mainLight.color = lightColor;
		floorMaterial.color = floorColor;
		
		result = string.Empty;
		// RGB are floored and alpha is truncated, so (0.5, 0.25, 1, 1) gives "127, 63, 255, 255".
		result += Mathf.Floor(ambiantSky.r * 255) + ", " +
				Mathf.Floor(ambiantSky.g * 255) + ", " +
				Mathf.Floor(ambiantSky.b * 255) + ", " +
				(int)(ambiantSky.a * 255) + "\t";
		result += Mathf.Floor(ambiantEquator.r * 255) + ", " +
				Mathf.Floor(ambiantEquator.g * 255) + ", " +
				Mathf.Floor(ambiantEquator.b * 255) + ", " +
				(int)(ambiantEquator.a * 255) + "\t";
		result +=  Mathf.Floor(ambiantGround.r * 255) + ", " +
				Mathf.Floor(ambiantGround.g * 255) + ", " +
				Mathf.Floor(ambiantGround.b * 255) + ", " +
				(int)(ambiantGround.a * 255) + "\t";
		result += Mathf.Floor(lightColor.r * 255) + ", " +
				Mathf.Floor(lightColor.g * 255) + ", " +
				Mathf.Floor(lightColor.b * 255) + ", " +
				(int)(lightColor.a * 255) + "\t";
		result += Mathf.Floor(floorColor.r * 255) + ", " +
				Mathf.Floor(floorColor.g * 255) + ", " +
				Mathf.Floor(floorColor.b * 255) + ", " +
				(int)(floorColor.a * 255);
	}
}
