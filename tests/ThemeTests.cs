// Themes: the level's theme colours are applied, and a ByPassThemeColor on a level prefab changes them while it is enabled.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ThemeTests : Fresh
{
	static WorldManager World => SharedData.worldManager;
	/// <summary>
	/// Every expected colour in these tests comes from the TID0 row.
	/// </summary>
	static Google2u.ThemeDataRow Row => Google2u.ThemeData.Instance.GetRow("TID0");
	/// <summary>
	/// The header colour is read from the image of the ApplyColorTheme component.
	/// </summary>
	static Color Header => ((ApplyColorTheme)Commands.FindComponent("ApplyColorTheme")).image.color;
	/// <summary>
	/// Adds 0.3 to each RGB channel and forces alpha to 1; for example, a colour of (0.2, 0.4, 0.6,
	/// 0.5) becomes (0.5, 0.7, 0.9, 1).
	/// </summary>
	static Color Tint(Color c) => new Color(c.r + 0.3f, c.g + 0.3f, c.b + 0.3f, 1f);

	[Fact]
	public void TheThemeIsAppliedAndTheGardenDecorDarkensTheFloorWhileItIsThere()
	{
		Boot();
		Assert.Equal(Row._ambiantSky, RenderSettings.ambientSkyColor);
		Assert.Equal(Row._lightColor, World.mainLight.color);
		Assert.Equal(Row._floorColor, World.floor.material.color);
		// The ambient ground colour is used as the camera background.
		Assert.Equal(Row._ambiantGround, World.mainCamera.backgroundColor);
		Run("click TabUIController.ShowLevel LID6");
		// The level page header uses the tinted thumbs colour.
		Assert.Equal(Tint(Row._thumbsColor), Header);

		// LID6 is played, then LID7 is only shown, so LID6 stays the loaded level.
		Run("click TabUIController.PlayLevel 0", "wait 3", "click TabUIController.ShowLevel LID7");
		Assert.Equal("LID6", World.level.uid);
		// While LID6 is loaded the floor is the theme floor colour at half strength, and the light
		// keeps its colour.
		Assert.Equal(Ixmefen.Utils.Tools.MultiplyNoAlpha(Row._floorColor, 0.5f), World.floor.material.color);
		Assert.Equal(Row._lightColor, World.mainLight.color);
		Assert.Equal(Tint(Row._thumbsColor), Header);

		Run("click TabUIController.PlayLevel 0", "wait 3");
		Assert.Equal("LID7", World.level.uid);
		// Once LID7 is loaded the floor is back at the plain theme colour.
		Assert.Equal(Row._floorColor, World.floor.material.color);
	}

	// Add and Remove shift each colour by its own field (the thumbs from the thumbs colour), Replace sets them; disabling undoes it.
	[Theory]
	[InlineData(ByPassThemeColor.BypassType.AddColor, 1f)]
	[InlineData(ByPassThemeColor.BypassType.RemoveColor, -1f)]
	[InlineData(ByPassThemeColor.BypassType.ReplaceColor, 0f)]
	public void ABypassShiftsOrReplacesEachColourUntilDisabled(ByPassThemeColor.BypassType type, float sign)
	{
		Boot();
		GameObject go = new GameObject("Bypass");
		// The object stays inactive while it is set up, so enabling it later applies the bypass
		// with its fields already filled in.
		go.SetActive(false);
		ByPassThemeColor bypass = go.AddComponent<ByPassThemeColor>();
		bypass.bypassType = type;
		bypass.floorColor = new Color32(20, 20, 20, 0);
		bypass.thumbColor = new Color32(40, 40, 40, 0);
		go.SetActive(true);
		// Add (+1) and Remove (-1) shift the theme colour by the bypass colour scaled without
		// alpha; Replace (0) takes the bypass colour itself, e.g. floor 20/255 ≈ 0.078 on each
		// channel.
		Color floor = sign == 0f ? (Color)bypass.floorColor : Row._floorColor + Ixmefen.Utils.Tools.MultiplyNoAlpha(bypass.floorColor, sign);
		Color thumbs = sign == 0f ? (Color)bypass.thumbColor : Row._thumbsColor + Ixmefen.Utils.Tools.MultiplyNoAlpha(bypass.thumbColor, sign);
		// The alpha is 0 only for Replace, which takes it from the Color32, and 1 otherwise.
		Assert.Equal(new Color(floor.r, floor.g, floor.b, sign == 0f ? 0f : 1f), World.floor.material.color);
		Assert.Equal(new Color(thumbs.r, thumbs.g, thumbs.b, sign == 0f ? 0f : 1f), World.themeDataColors.thumbsColor);
		// Disabling restores both the floor and the thumbs colour.
		go.SetActive(false);
		Assert.Equal(Row._floorColor, World.floor.material.color);
		Assert.Equal(Row._thumbsColor, World.themeDataColors.thumbsColor);
	}

	[Fact]
	public void WithoutThemeColoursTheUiTintFallsBackToBlue()
	{
		Boot();
		// With no theme colours the header tint is built on Color.blue.
		World.themeDataColors = null;
		Run("click TabUIController.ShowLevel LID1");
		Assert.Equal(Tint(Color.blue), Header);
	}
}
