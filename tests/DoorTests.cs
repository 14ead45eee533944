// The doors job: a closed key door opens the door popup with its id and key cost, a premium door the premium popup,
// and a door opened with keys stays open after a relaunch.
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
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
	public void KeyDoorShowsItsCostOpensWithAKeyAndStaysOpenThenThePremiumDoorShowsThePremiumPopup()
	{
		ToKeyDoor();
		Assert.Equal("SID0", SharedData.worldManager.level.uid);
		Assert.Equal(new Vector2(6, 2), SharedData.player.position);
		Assert.True(Tab.IsPopupOpen(PopupName.DoorAlert));
		Assert.Equal(("SID0d0", 1), ((string)Tab.data["DoorId"], (int)Tab.data["DoorKey"]));

		Tab.AddKeys(1);
		Run("click TabUIController.OpenDoorWithKeys", "wait 3");
		Assert.Equal(0, SharedData.savedSharedData.keyCount);
		Assert.Equal(1, SharedData.savedSharedData.doors["SID0d0"]);
		Assert.Equal(MenuStatus.Closed, Tab.menuStatus);

		Relaunch();
		Assert.Equal("SID0", SharedData.worldManager.level.uid);
		Run("right");
		Assert.Equal(new Vector2(7, 2), SharedData.player.position);
		Assert.Equal(MenuStatus.Closed, Tab.menuStatus);
		// On along the row to the link 'A' on the right edge, which leads into SID9, then right to its premium door.
		for (int i = 0; i < 7; i++) Run("right");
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

	// The store's gate products are tagged "SID9d0": a paid purchase opens the premium door of SID9 and the player walks through.
	[Fact]
	public void APaidPremiumDoorOpensTheDoorOfSelectorSID9()
	{
		ToKeyDoor();
		Tab.AddKeys(1);
		Run("click TabUIController.OpenDoorWithKeys", "wait 3");
		for (int i = 0; i < 8; i++) Run("right");
		Run("wait 3", "right", "right");
		Assert.True(Tab.IsPopupOpen(PopupName.PremiumDoorAlert));
		UnityPurchasing.PaymentApproves = product => true;
		try { Run("click TabUIController.BuyPremiumDoor", "wait 3"); }
		finally { UnityPurchasing.PaymentApproves = product => false; }
		Assert.Equal(1, SharedData.savedSharedData.doors["SID9d0"]);
		Run("right");
		Assert.Equal(new Vector2(3, 2), SharedData.player.position);
	}
}
