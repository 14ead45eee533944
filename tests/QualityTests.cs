// Quality: a first launch picks the quality from memory size; a low frame rate lowers it step by step to 2 and keeps it.
using System.IO;
using UnityEngine;
using Xunit;

public class QualityTests : Fresh
{
	// The game's quality, the prefs value and the main light's shadows.
	static string State() => SharedData.quality + " " + PlayerPrefs.GetInt("Quality") + " " + SharedData.worldManager.mainLight.shadows;

	static void Launch()
	{
		Commands.Start();
		Run("focus on");
	}

	[Fact]
	public void AFirstLaunchPicksTheQualityFromMemoryAndKeepsItAtThirtyFrames()
	{
		SharedData.quality = 0;
		Launch();
		Assert.Equal("4 4 Hard", State());
		Engine.Run(25f);
		Assert.Equal("4 4 Hard", State());
	}

	[Fact]
	public void ALowFrameRateLowersTheQualityAndALaunchKeepsIt()
	{
		Launch();
		Run("fps 15");
		Engine.Run(22f);
		Assert.Equal("3 3 Hard", State());
		Engine.Run(22f);
		Assert.Equal("2 2 None", State());
		Engine.Run(22f);
		Assert.Equal("2 2 None", State());

		Run("quit");
		Engine.Reset();
		DG.Tweening.DOTween.Clear();
		SharedData.Reset();
		SharedData.quality = 0;
		Launch();
		Assert.Equal("2 2 None", State());
	}
}
