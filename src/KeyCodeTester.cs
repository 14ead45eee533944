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
		string text = string.Empty;
		for (int i = 0; i < values.Length; i++)
		{
			if (Input.GetKey((KeyCode)values[i]))
			{
				text = text + ((KeyCode)values[i]).ToString() + "\n";
			}
		}
		if (text != string.Empty)
		{
			this.text.text = "OS = " + SystemInfo.operatingSystem + "\nDevice Model = " + SystemInfo.deviceModel + "\n";
			string[] joystickNames = Input.GetJoystickNames();
			foreach (string text2 in joystickNames)
			{
				Text text3 = this.text;
				text3.text = text3.text + "JoystickNames: " + text2 + "\n";
			}
			Text text4 = this.text;
			text4.text = text4.text + "KeyCode Tester:\n" + text;
		}
	}
}
