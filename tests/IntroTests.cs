// The intro: on a first launch the intro scene plays; its Skip button or the end of its clip loads the game scene.
using System.IO;
using UnityEngine;
using Xunit;

public class IntroTests : Fresh
{
	// Loads the loader as the host does and runs until the intro scene is up; gives the time it came up.
	static float UntilIntro()
	{
		Scenes.Register();
		Engine.LoadScene("Loader");
		Engine.Focus(true);
		for (int i = 0; i < 30 * 30 && Engine.currentScene != "Intro"; i++) Engine.Step();
		Assert.Equal("Intro", Engine.currentScene);
		return Time.time;
	}

	static void UntilGame()
	{
		for (int i = 0; i < 30 * 30 && !Commands.GameRunning; i++) Engine.Step();
		Assert.True(Commands.GameRunning);
	}

	[Fact]
	public void SkipLoadsTheGameSceneAtOnce()
	{
		float start = UntilIntro();
		Engine.Run(1f);
		Assert.Equal("clicked LoadNextScene.Skip", Commands.Click("LoadNextScene.Skip", null));
		UntilGame();
		Assert.True(Time.time < start + 3f);
		Assert.Equal(1, PlayerPrefs.GetInt("FirstLoad"));
		Assert.Equal("LID0", SharedData.worldManager.level.uid);
	}

	[Fact]
	public void WithoutASkipTheEndOfTheClipLoadsTheGameScene()
	{
		float start = UntilIntro();
		Engine.Run(Scenes.IntroLength - 1f);
		Assert.Equal("Intro", Engine.currentScene);
		UntilGame();
		Assert.True(Time.time >= start + Scenes.IntroLength);
	}
}
