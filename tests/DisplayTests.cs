// Displays chosen by input device, platform and level type.
using System.Linq;
using UnityEngine;
using Xunit;

public class DisplayTests : Fresh
{
	/// <summary>
	/// Objects with the name that are destroyed or not live are skipped, so only what is on screen
	/// counts.
	/// </summary>
	static bool Shown(string name) => Engine.objects.Any(g => !g.destroyed && g.IsLive && g.name == name);

	static void Page(string uid) => Run("click TabUIController.ShowLevel " + uid);

	[Fact]
	public void SwitchingFromTouchToKeysSwitchesTheHintsAndTheLevelPageHelp()
	{
		Boot();
		// A tap sets Touch as the last input and leaves usePad off; the arrow key further down
		// switches both.
		Run("tap 1 2");
		Assert.Equal(InputType.Touch, SharedData.inputs.lastInputType);
		Assert.False(SharedData.usePad);
		Assert.True(Shown("TouchHint"));
		Assert.False(Shown("PadHint"));
		Page("LID1");
		Assert.True(Shown("TouchHelp") && Shown("SwipeHint") && Shown("Play"));
		Assert.False(Shown("PadHelp") || Shown("Back"));
		// Three Escapes are sent to leave the level page before the keyboard check.
		Run("key Escape", "key Escape", "key Escape");

		Run("right");
		Assert.Equal(InputType.Keyboard, SharedData.inputs.lastInputType);
		Assert.True(SharedData.usePad);
		Assert.True(Shown("PadHint"));
		Assert.False(Shown("TouchHint"));
		Page("LID1");
		Assert.True(Shown("PadHelp"));
		Assert.False(Shown("TouchHelp") || Shown("SwipeHint"));
	}

	// With a pad on a remote the Android TV remote help shows; outside a level the not-level buttons show.
	[Fact]
	public void TheRemoteHelpAndTheNotLevelButtonsShowWhereTheyApply()
	{
		Boot();
		Run("right");
		SharedData.useRemote = true;
		// A LevelSelector level type makes the page show Back instead of Play.
		SharedData.currentLevelType = LevelType.LevelSelector;
		// useRemote is reset in finally so it does not outlast this page even if opening it
		// throws; the page keeps what it showed.
		try { Page("LID1"); }
		finally { SharedData.useRemote = false; }
		EnableOnPlatform help = (EnableOnPlatform)Commands.FindComponent("EnableOnPlatform");
		Assert.True(help.TargetRemoteAndroidTV.activeSelf);
		Assert.False(help.TargetPad.activeSelf);
		Assert.True(Shown("Back"));
		Assert.False(Shown("Play"));
	}
}
