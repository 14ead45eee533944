// Test helper: every test starts on a fresh engine, a fresh data folder and cleared SharedData.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Fresh : IDisposable
{
	protected readonly string dataDir;

	protected Fresh()
	{
		dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataDir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		Engine.Reset();
		DG.Tweening.DOTween.Clear();
		SharedData.Reset();
		UnityEngine.Purchasing.UnityPurchasing.PaymentApproves = p => false;
		SharedData.usePad = SharedData.useRemote = false;
		SharedData.savedLevels = new System.Collections.Generic.Dictionary<string, _SavedLevelData>();
	}

	// Runs typed commands as the host does and gives what they printed.
	internal static string Run(params string[] commands)
	{
		StringWriter output = new StringWriter();
		foreach (string c in commands) Commands.Execute(c, output);
		return output.ToString();
	}

	// Boots the game (a second to settle); another level than LID0 is played from the level page in the given mode.
	internal static void Boot(string uid = "LID0", GameMode mode = GameMode.Adventure)
	{
		Commands.Start();
		Engine.Run(1f);
		if (uid != "LID0") Run("click TabUIController.ShowLevel " + uid, "click TabUIController.PlayLevel " + (int)mode, "wait 3");
		Assert.Equal(uid, SharedData.worldManager.level.uid);
	}

	// A new launch on the same data folder; gives the scenes it passed through.
	internal static System.Collections.Generic.List<string> Relaunch()
	{
		Engine.Reset();
		DG.Tweening.DOTween.Clear();
		SharedData.Reset();
		return Commands.Start();
	}

	public void Dispose()
	{
		Engine.Reset();
		DG.Tweening.DOTween.Clear();
		try { Directory.Delete(dataDir, true); } catch (IOException) { }
	}
}
