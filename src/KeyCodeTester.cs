/*
 * Debug display that polls every KeyCode value each frame and lists the keys being held.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyCodeTester : MonoBehaviour
{
	public Text text;

	private int[] values;

	private void Awake()
	{
		values = (int[])System.Enum.GetValues(typeof(KeyCode));
	}

	private void Update()
	{
		string pressedKeys = string.Empty;
		for (int i = 0; i < values.Length; i++)
		{
			if (Input.GetKey((KeyCode)values[i]))
			{
				pressedKeys = pressedKeys + ((KeyCode)values[i]).ToString() + "\n";
			}
		}
		// The text is rewritten only while at least one key is down, so the last report stays
		// visible after the keys are released.
		if (pressedKeys != string.Empty)
		{
			// Each report starts with the OS and device model, then lists every connected joystick
			// name before the keys.
			this.text.text = "OS = " + SystemInfo.operatingSystem + "\nDevice Model = " + SystemInfo.deviceModel + "\n";
			string[] joystickNames = Input.GetJoystickNames();
			foreach (string joystickName in joystickNames)
			{
				this.text.text += "JoystickNames: " + joystickName + "\n";
			}
			this.text.text += "KeyCode Tester:\n" + pressedKeys;
		}
	}
}
