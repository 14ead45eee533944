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

	public void Dispose()
	{
		Engine.Reset();
		DG.Tweening.DOTween.Clear();
		try { Directory.Delete(dataDir, true); } catch (IOException) { }
	}
}
