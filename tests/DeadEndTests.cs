// Dead ends: a dead-end layout is known by its hash, the player shows blocked, help comes after the third block, and solution hints follow correct pushes.
using System.Linq;
using DamienG.Security.Cryptography;
using UnityEngine;
using Xunit;

public class DeadEndTests : Fresh
{
	[Fact]
	public void PushingIntoTheBlindAlleyBlocksAndTheThirdTimeOffersTheSolution()
	{
		Boot("LID6");
		// Each round repeats the same three pushes; the undo help shows every time, but only the
		// third block opens the SolutionEnable popup.
		for (int i = 1; i <= 3; i++)
		{
			Run("right", "right", "right", "wait 2");
			Assert.Equal(4, UndoTests.Block('%').x);
			// The stored blocked states are CRC-32 values of the layout text taken with the
			// player, so the same layout gives the same hash in each round.
			uint hash = Crc32.Compute(SharedData.worldManager.GetHashCodeText(UndoTests.Player));
			Assert.Contains(hash, SharedData.worldManager.blockedStates);
			Assert.True(SharedData.savedCurrentLevel.isBlocked);
			Assert.True(SharedData.player.IsBlocked());
			Assert.True(SharedData.tabMenu.UndoHelp.activeSelf);
			Assert.Equal(i == 3, SharedData.tabMenu.OpenPageNames().Contains("Popup:SolutionEnable"));
			Run("click TabUIController.RestartLevel", "wait 1");
			Assert.False(SharedData.savedCurrentLevel.isBlocked);
		}
		// the first block raised the free undo limit of a fresh save
		Assert.Equal(3, SharedData.savedSharedData.undoMax);
	}

	[Fact]
	public void AFreeLayoutIsNotBlocked()
	{
		Boot("LID6");
		Run("right", "right");
		// Two pushes leave % at x 3, one short of the x 4 dead end, so its hash is not among the
		// blocked states.
		Assert.Equal(3, UndoTests.Block('%').x);
		Assert.DoesNotContain(Crc32.Compute(SharedData.worldManager.GetHashCodeText(UndoTests.Player)), SharedData.worldManager.blockedStates);
		Assert.False(SharedData.savedCurrentLevel.isBlocked);
		Assert.False(SharedData.player.IsBlocked());
	}

	[Fact]
	public void SolutionStepsAdvanceOnCorrectPushesOnly()
	{
		Boot("LID6");
		// With hints on, a push that is not the first solution step leaves solutionsCurrentStep at
		// 0, though blockMoveCount still counts it.
		Run("click TabUIController.EnableSolution", "wait 1", "right", "right");
		Assert.Equal(0, SharedData.solutionsCurrentStep);
		Assert.Equal(1, SharedData.savedCurrentLevel.blockMoveCount);
		Run("click TabUIController.RestartLevel", "wait 1");
		var data = SharedData.worldManager.data;
		Assert.True(data.SolutionsLength > 1);
		for (int i = 0; i < data.SolutionsLength; i++)
		{
			Assert.Equal(i, SharedData.solutionsCurrentStep);
			var step = data.GetSolutions(i);
			Assert.Equal(SharedData.origin.ToWorld(step.X, step.Y, 0f), SharedData.gameplay.solutionStepObject.transform.position);
			// Each step's Dir is cast to Directions and lowercased into the move command, so RIGHT
			// becomes "right"; the tap on the step's cell comes first.
			Run("tap " + step.X + " " + step.Y, ((Directions)step.Dir).ToString().ToLowerInvariant(), "wait 0.6");
		}
		Assert.Equal(data.SolutionsLength, SharedData.solutionsCurrentStep);
		Assert.True(SharedData.exitDoor.isOpen);
	}
}
