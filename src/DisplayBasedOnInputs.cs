/*
 * Shows or hides its GameObject depending on the last input type reported by the shared inputs.
 * Each flag says whether the object should be visible for that kind of input. It subscribes once
 * to the input-change event and applies the current state at once. It stays subscribed while
 * disabled and unsubscribes only on destroy.
 */
using UnityEngine;

public class DisplayBasedOnInputs : MonoBehaviour
{
	public string actualInput;

	public bool Mouse = true;

	public bool Keyboard = true;

	public bool Joystick = true;

	public bool Remote = true;

	public bool Touch = true;

	private bool init;

	private void Start()
	{
		// OnEnable runs before Start, so calling it again covers the case where the shared inputs
		// were not yet set on the first call.
		OnEnable();
	}

	private void OnEnable()
	{
		if (!SharedData.inputs)
		{
			return;
		}
		// The init flag stops a second subscription when the object is re-enabled, because
		// OnDisable does not unsubscribe.
		if (!init)
		{
			SharedData.inputs.OnInputChange += OnInputChange;
			init = true;
		}
		OnInputChange();
	}

	/// <summary>
	/// Left empty on purpose in effect: the handler must stay attached while disabled, since it is
	/// what re-enables the object when input switches.
	/// </summary>
	private void OnDisable()
	{
	}

	private void OnDestroy()
	{
		UnsubscribeEvent();
	}

	private void UnsubscribeEvent()
	{
		if (SharedData.inputs != null)
		{
			SharedData.inputs.OnInputChange -= OnInputChange;
		}
		init = false;
	}

	/// <summary>
	/// An input type outside these five leaves visibility unchanged.
	/// </summary>
	public void OnInputChange()
	{
		actualInput = SharedData.inputs.lastInputType.ToString();
		if (SharedData.inputs.lastInputType == InputType.Mouse)
		{
			Ixmefen.Utils.Tools.Enabled(base.gameObject, Mouse);
		}
		else if (SharedData.inputs.lastInputType == InputType.Keyboard)
		{
			Ixmefen.Utils.Tools.Enabled(base.gameObject, Keyboard);
		}
		else if (SharedData.inputs.lastInputType == InputType.Joystick)
		{
			Ixmefen.Utils.Tools.Enabled(base.gameObject, Joystick);
		}
		else if (SharedData.inputs.lastInputType == InputType.Remote)
		{
			Ixmefen.Utils.Tools.Enabled(base.gameObject, Remote);
		}
		else if (SharedData.inputs.lastInputType == InputType.Touch)
		{
			Ixmefen.Utils.Tools.Enabled(base.gameObject, Touch);
		}
	}
}
