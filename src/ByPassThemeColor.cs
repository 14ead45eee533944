/*
 * Overrides the world theme colors while this component is enabled. OnEnable subscribes OnTheme to
 * worldManager.onThemeChange and then calls RefreshTheme(true). OnDisable unsubscribes and calls
 * RefreshTheme(false). OnTheme rebuilds worldManager.themeDataColors from the manager's current
 * colors according to bypassType: it scales them, adds or removes the inspector colors, or
 * replaces them outright. The handler reads the manager's themeDataColors rather than its
 * themeData argument.
 */
using System;
using Ixmefen.Utils;
using UnityEngine;

public class ByPassThemeColor : MonoBehaviour
{
	public enum BypassType
	{
		Multiply,
		ReplaceColor,
		AddColor,
		RemoveColor
	}

	public BypassType bypassType;

	/// <summary>
	/// The Light offsets are used only in Multiply mode. Each offset has 1 added to it, giving a
	/// factor from 0 to 2, so 0 passes the color factor 1.
	/// </summary>
	[Range(-1f, 1f)]
	public float ambiantSkyLight;

	[Range(-1f, 1f)]
	public float ambiantEquatorLight;

	[Range(-1f, 1f)]
	public float ambiantGroundLight;

	[Range(-1f, 1f)]
	public float lightColorLight;

	[Range(-1f, 1f)]
	public float floorColorLight;

	[Range(-1f, 1f)]
	public float thumbColorLight;

	/// <summary>
	/// These colors are used by the AddColor, RemoveColor and ReplaceColor modes, which ignore the
	/// Light offsets.
	/// </summary>
	public Color32 ambiantSky;

	public Color32 ambiantEquator;

	public Color32 ambiantGround;

	public Color32 lightColor;

	public Color32 floorColor;

	public Color32 thumbColor;

	private void OnEnable()
	{
		// Subscribing before the refresh puts the handler in place before the theme is refreshed.
		SharedData.worldManager.onThemeChange += OnTheme;
		SharedData.worldManager.RefreshTheme(true);
	}

	private void OnDisable()
	{
		SharedData.worldManager.onThemeChange -= OnTheme;
		// The handler is removed first, so the refresh with false no longer passes through
		// OnTheme.
		SharedData.worldManager.RefreshTheme(false);
	}

	private void OnTheme(ThemeDataColors themeData)
	{
		switch (bypassType)
		{
			case BypassType.Multiply:
				// Each channel's offset is shifted by 1 before multiplying; for example,
				// ambiantSkyLight = -0.5 multiplies the sky color by 0.5.
				SharedData.worldManager.themeDataColors = new ThemeDataColors(Tools.MultiplyNoAlpha(SharedData.worldManager.themeDataColors.ambiantSky, ambiantSkyLight + 1f), Tools.MultiplyNoAlpha(SharedData.worldManager.themeDataColors.ambiantEquator, ambiantEquatorLight + 1f), Tools.MultiplyNoAlpha(SharedData.worldManager.themeDataColors.ambiantGround, ambiantGroundLight + 1f), Tools.MultiplyNoAlpha(SharedData.worldManager.themeDataColors.lightColor, lightColorLight + 1f), Tools.MultiplyNoAlpha(SharedData.worldManager.themeDataColors.floorColor, floorColorLight + 1f), Tools.MultiplyNoAlpha(SharedData.worldManager.themeDataColors.thumbsColor, thumbColorLight + 1f));
				break;
			case BypassType.AddColor:
				SharedData.worldManager.themeDataColors = new ThemeDataColors(Tools.AddToColor(SharedData.worldManager.themeDataColors.ambiantSky, ambiantSky), Tools.AddToColor(SharedData.worldManager.themeDataColors.ambiantEquator, ambiantEquator), Tools.AddToColor(SharedData.worldManager.themeDataColors.ambiantGround, ambiantGround), Tools.AddToColor(SharedData.worldManager.themeDataColors.lightColor, lightColor), Tools.AddToColor(SharedData.worldManager.themeDataColors.floorColor, floorColor), Tools.AddToColor(SharedData.worldManager.themeDataColors.thumbsColor, thumbColor));
				break;
			case BypassType.RemoveColor:
				SharedData.worldManager.themeDataColors = new ThemeDataColors(Tools.RemoveToColor(SharedData.worldManager.themeDataColors.ambiantSky, ambiantSky), Tools.RemoveToColor(SharedData.worldManager.themeDataColors.ambiantEquator, ambiantEquator), Tools.RemoveToColor(SharedData.worldManager.themeDataColors.ambiantGround, ambiantGround), Tools.RemoveToColor(SharedData.worldManager.themeDataColors.lightColor, lightColor), Tools.RemoveToColor(SharedData.worldManager.themeDataColors.floorColor, floorColor), Tools.RemoveToColor(SharedData.worldManager.themeDataColors.thumbsColor, thumbColor));
				break;
			case BypassType.ReplaceColor:
				// Replace discards the current theme and uses the six inspector colors as they
				// are.
				SharedData.worldManager.themeDataColors = new ThemeDataColors(ambiantSky, ambiantEquator, ambiantGround, lightColor, floorColor, thumbColor);
				break;
		}
	}
}
