/*
 * Fills in the locked-door texts each time the object is enabled, using localized templates and
 * the DoorKey count held in the tab menu's data.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class TextDataUpdater : MonoBehaviour
{
	public enum TextDataType
	{
		None,
		LockDoorTimer
	}

	public TextDataUpdater.TextDataType type;

	public UnityEngine.UI.Text textComponent;

	public UnityEngine.UI.Text keyButtonText;

	public UnityEngine.UI.Text bitsButtonText;

	private void Start()
	{
	}

	/// <summary>
	/// The singular template is used for a count of 1 or less, which includes 0; higher counts use
	/// the plural one.
	/// </summary>
	private string NumKey()
	{
		if ((int)SharedData.tabMenu.data["DoorKey"] <= 1)
		{
			return string.Format(LocalizationManager.GetTermTranslation("dynamic/key"), SharedData.tabMenu.data["DoorKey"]);
		}
		return string.Format(LocalizationManager.GetTermTranslation("dynamic/keys"), SharedData.tabMenu.data["DoorKey"]);
	}

	private void OnEnable()
	{
		this.textComponent.text = string.Format(LocalizationManager.GetTermTranslation("dynamic/locked door text"), this.NumKey());
		this.keyButtonText.text = string.Format(LocalizationManager.GetTermTranslation("dynamic/use X keys"), this.NumKey());
		// The cost is 600 bits per key, so 3 keys give 1800. A count of 0 or below falls back to
		// 600.
		int bitsCost = (int)SharedData.tabMenu.data["DoorKey"] * 600;
		if (bitsCost <= 0)
		{
			bitsCost = 600;
		}
		this.bitsButtonText.text = "-" + bitsCost;
	}
}
