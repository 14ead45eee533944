/*
 * When a gamepad is in use, selects this object's Button on enable so pad navigation has a
 * starting point; without a Button it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonFocus : MonoBehaviour
{
	private void OnEnable()
	{
		if (SharedData.usePad)
		{
			Button component = base.gameObject.GetComponent<Button>();
			if (component)
			{
				component.Select();
			}
		}
	}
}
