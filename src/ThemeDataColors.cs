/*
 * The six colours of a theme as applied to the scene: the three ambient colours, the main light,
 * the floor and the level thumbnails. Components may swap in a modified copy while a theme is
 * being applied.
 */
using UnityEngine;

public class ThemeDataColors
{
	public Color ambiantSky;

	public Color ambiantEquator;

	public Color ambiantGround;

	public Color lightColor;

	public Color floorColor;

	public Color thumbsColor;

	public ThemeDataColors(Color ambiantSky, Color ambiantEquator, Color ambiantGround, Color lightColor, Color floorColor, Color thumbsColor)
	{
		this.ambiantSky = ambiantSky;
		this.ambiantEquator = ambiantEquator;
		this.ambiantGround = ambiantGround;
		this.lightColor = lightColor;
		this.floorColor = floorColor;
		this.thumbsColor = thumbsColor;
	}
}
