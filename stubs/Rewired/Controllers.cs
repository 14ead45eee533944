// Stand-in for Rewired: controller objects (the stand-in keyboard, an idle remote, joysticks that never connect).
namespace Rewired
{
	public enum ControllerType
	{
		Keyboard,
		Mouse,
		Joystick,
		Custom
	}

	public class Controller
	{
		public string name { get; private set; }
		public ControllerType type { get; private set; }
		public string tag { get; private set; }

		internal Controller(string name, ControllerType type, string tag)
		{
			this.name = name;
			this.type = type;
			this.tag = tag;
		}
	}

	public class Joystick : Controller
	{
		public bool supportsVibration { get { return false; } }

		internal Joystick(string name) : base(name, ControllerType.Joystick, null) { }

		public void SetVibration(float leftMotorValue, float rightMotorValue) { }
	}

	public class CustomController : Controller
	{
		internal CustomController(string name, string tag) : base(name, ControllerType.Custom, tag) { }

		// The remote's buttons drive no action here (only the keyboard does).
		public void SetButtonValue(int index, bool value) { }
	}
}
