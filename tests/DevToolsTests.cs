// The developer tools replay solutions, take the level images and show the frame rate and held keys.
using System.IO;
using UnityEngine;
using Xunit;

public class DevToolsTests : Fresh
{
	[Fact]
	public void AutoFinishLevelReplaysTheStoredSolutionToTheExit()
	{
		Boot();
		// Twenty seconds let the replay walk LID0 to its exit and on into LID1, and bit 1 of
		// LID0's state is then set.
		Run("click Gameplay.AutoFinishLevel", "wait 20");
		Assert.Equal("LID1", SharedData.worldManager.level.uid);
		Assert.Equal(1u, SharedData.savedSharedData.levels_states["LID0"] & 1u);
	}

	[Fact]
	public void AutoTakeLevelScreenshotWritesAnImageALevel()
	{
		string dir = Path.Combine(Application.dataPath, "_ixmeFen/Resources/LevelsImages");
		// Clearing the folder first makes the file count reflect only this run, one image for each
		// row of the level table.
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
		Boot();
		Run("click Gameplay.AutoTakeLevelScreenshot", "wait 60");
		Assert.Equal(Google2u.LevelDatas.Instance.Rows.Count, Directory.GetFiles(dir, "LID*.png").Length);
		Directory.Delete(dir, true);
	}

	[Fact]
	public void TheDebugTextsShowTheFrameRateAndTheHeldKeys()
	{
		Boot();
		Engine.KeyDown(KeyCode.F1);
		// After one second both frame-rate texts read 30, and F1, still held down, ends the key
		// tester's text.
		Engine.Run(1f);
		Assert.Equal("30.0 FPS", ((FPSDisplay)Commands.FindComponent("FPSDisplay")).fpsText.text);
		Assert.StartsWith("FPS:  30.00\n", Engine.guiTexts[0]);
		Assert.EndsWith("KeyCode Tester:\nF1\n", ((KeyCodeTester)Commands.FindComponent("KeyCodeTester")).text.text);
	}
}
