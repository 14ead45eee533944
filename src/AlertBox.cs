/*
 * Shows a modal alert whose look is chosen by alertType. Each time it is enabled it hides all
 * three screens, resets its RectTransform offsets, rotation and scale, writes message into the
 * text, and reveals the one screen that matches the type. While enabled it listens to the shared
 * tab menu's cancel event and answers it by toggling that menu.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AlertBox : MonoBehaviour
{
	public AlertType alertType;

	public string message;

	public GameObject popup;

	public RectTransform rect;

	public GameObject screenSuccess;

	public GameObject screenInfo;

	public GameObject screenError;

	public Text text;

	public Action OnValid;

	public void OnEnable()
	{
		SharedData.tabMenu.onCancel += OnCancel;
		Ixmefen.Utils.Tools.Enabled(screenSuccess, false);
		Ixmefen.Utils.Tools.Enabled(screenInfo, false);
		Ixmefen.Utils.Tools.Enabled(screenError, false);
		rect.localPosition = new Vector3(0f, 0f, 0f);
		rect.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		rect.anchoredPosition = new Vector2(0f, 0f);
		rect.sizeDelta = new Vector2(0f, 0f);
		rect.localScale = new Vector3(1f, 1f, 1f);
		text.text = message;
		// Any alertType other than these three leaves every screen hidden, so only the text shows.
		switch (alertType)
		{
		case AlertType.Info:
			Ixmefen.Utils.Tools.Enabled(screenInfo, true);
			break;
		case AlertType.Error:
			Ixmefen.Utils.Tools.Enabled(screenError, true);
			break;
		case AlertType.Success:
			Ixmefen.Utils.Tools.Enabled(screenSuccess, true);
			break;
		}
	}

	public void OnDisable()
	{
		// OnDestroy removes the same handler again; removing a handler that is not attached leaves
		// the delegate unchanged.
		SharedData.tabMenu.onCancel -= OnCancel;
	}

	public void OnDestroy()
	{
		SharedData.tabMenu.onCancel -= OnCancel;
	}

	public void OnCancel()
	{
		SharedData.tabMenu.ToggleMenu();
	}
}
