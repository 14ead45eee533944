// The tutorial hints (TutoDisplay) follow the player's taps, moves, restarts and the exit opening, and hide with a pad.
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : Fresh
{
	// A keyboard move marks a pad in use for the whole session (InputsController.ChangeInputType).

	static bool[] Hints(TutoDisplay tuto) => tuto.elements.Select(e => e.activeSelf).ToArray();
	static TutoDisplay Scene => Object.FindObjectOfType<TutoDisplay>();

	// Another tutorial, enabled as a level prefab would bring it.
	static TutoDisplay Tutorial(int number)
	{
		GameObject holder = new GameObject("Tutorial" + number);
		holder.SetActive(false);
		TutoDisplay tuto = holder.AddComponent<TutoDisplay>();
		tuto.TutoNum = number;
		tuto.elements = new[] { new GameObject("Hint0"), new GameObject("Hint1"), new GameObject("Hint2") };
		foreach (GameObject hint in tuto.elements) hint.SetActive(false);
		holder.SetActive(true);
		return tuto;
	}

	[Fact]
	public void TheFirstHintShowsAtLaunchAndTapsAndRestartsSwitchIt()
	{
		Boot();
		Assert.Equal(new[] { true, false, false }, Hints(Scene));
		// a tap at the far end of the row asks for the second hint, one near the start for the first again
		Run("tap 9 2");
		Assert.Equal(new[] { false, true, false }, Hints(Scene));
		Run("tap 1 2");
		Assert.Equal(new[] { true, false, false }, Hints(Scene));
		Run("tap 9 2");
		Assert.Equal(new[] { false, true, false }, Hints(Scene));
		Run("click TabUIController.RestartLevel", "wait 1.5");
		Assert.Equal(new[] { true, false, false }, Hints(Scene));
	}

	[Fact]
	public void WithAPadNoHintShows()
	{
		SharedData.usePad = true;
		Boot();
		Run("tap 9 2");
		Assert.Equal(new[] { false, false, false }, Hints(Scene));
	}

	[Fact]
	public void TheExitOpeningSwitchesTheHintOnTheNextMove()
	{
		Boot();
		TutoDisplay tuto = Tutorial(3);
		Assert.Equal(new[] { true, false, false }, Hints(tuto));
		Run("right", "right", "right", "right");
		Assert.False(SharedData.levelUnlocked);
		Assert.Equal(new[] { true, false, false }, Hints(tuto));
		// pushing the block off the row's end clears the way up to the exit: it opens
		Run("right");
		Assert.True(SharedData.levelUnlocked);
		Assert.Equal(new[] { false, true, false }, Hints(tuto));
	}

	[Fact]
	public void MovesDropTheFirstHintAndTheOpenExitShowsTheLast()
	{
		Boot();
		TutoDisplay tuto = Tutorial(1);
		Assert.Equal(new[] { true, false, false }, Hints(tuto));
		Run("right", "right");
		Assert.Equal(new[] { false, false, false }, Hints(tuto));
		Run("right", "right", "right");
		Assert.True(SharedData.levelUnlocked);
		Assert.Equal(new[] { false, false, true }, Hints(tuto));
		Run("click TabUIController.RestartLevel", "wait 1.5");
		Assert.Equal(new[] { true, false, false }, Hints(tuto));
	}
}
