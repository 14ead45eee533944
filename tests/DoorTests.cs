// The doors job: a closed key door opens the door popup with its id and key cost, a premium door the premium popup.
using UnityEngine;
using Xunit;

public class DoorTests : Fresh
{
	// From the first launch to the selector SID0, then up onto the row of the doors and right up to the key door (7,2).
	static void ToKeyDoor()
	{
		Commands.Start();
		Run("click Gameplay.GoToLevelSelector", "up", "right", "right", "right", "right", "right");
	}

	static TabUIController Tab => SharedData.tabMenu;

	[Fact]
	public void KeyDoorShowsItsCostThenThePremiumDoorShowsThePremiumPopup()
	{
		ToKeyDoor();
		Assert.Equal("SID0", SharedData.worldManager.level.uid);
		Assert.Equal(new Vector2(6, 2), SharedData.player.position);
		Assert.True(Tab.IsPopupOpen(PopupName.DoorAlert));
		Assert.Equal(("SID0d0", 1), ((string)Tab.data["DoorId"], (int)Tab.data["DoorKey"]));

		// Through the opened door and along the row to the link 'A' on the right edge, which leads into SID9, then right to its premium door.
		Tab.AddKeys(1);
		Run("click TabUIController.OpenDoorWithKeys", "wait 3");
		for (int i = 0; i < 8; i++) Run("right");
		Run("wait 3");
		Assert.Equal("SID9", SharedData.worldManager.level.uid);
		Assert.Equal(new Vector2(1, 2), SharedData.player.position);
		Run("right", "right");
		Assert.Equal(new Vector2(2, 2), SharedData.player.position);
		Assert.True(Tab.IsPopupOpen(PopupName.PremiumDoorAlert));
		Assert.Equal("SID9d0", Tab.data["DoorId"]);
	}

	[Fact]
	public void WithoutEnoughKeysTheDoorStaysShutAndTheKeysPopupOpens()
	{
		ToKeyDoor();
		Run("click TabUIController.OpenDoorWithKeys");
		Assert.True(Tab.IsPopupOpen(PopupName.AboutKeys));
		Assert.False(SharedData.savedSharedData.doors.ContainsKey("SID0d0"));
		Run("right");
		Assert.Equal(new Vector2(6, 2), SharedData.player.position);
	}
}
