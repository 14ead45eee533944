// Stand-in for Rewired: a player whose actions read the stand-in keyboard (UnityEngine.Input).
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public class Player
	{
		// Button actions and the key each one reads.
		static readonly Dictionary<string, KeyCode> buttonKeys = new Dictionary<string, KeyCode>
		{
			{ "Submit", KeyCode.Return },
			{ "Cancel", KeyCode.Escape },
			{ "Menu", KeyCode.M },
			{ "CloseMenu", KeyCode.C },
			{ "Rewind", KeyCode.Backspace },
			{ "AutoExit", KeyCode.X },
			{ "Click", KeyCode.Space },
		};

		// Actions of the "Gameplay" map category: they read as released while that category is off (menu open); a button released
		// meanwhile still reports its release. The axes are in the orientation maps ("Default", "DefaultReverse"), which stay on.
		static readonly HashSet<string> gameplayActions = new HashSet<string> { "Rewind", "AutoExit" };

		// Axis actions: negative key, positive key. Others (PitchController, RotateController) read 0.
		static readonly Dictionary<string, KeyCode[]> axisKeys = new Dictionary<string, KeyCode[]>
		{
			{ "Horizontal", new[] { KeyCode.LeftArrow, KeyCode.RightArrow } },
			{ "Vertical", new[] { KeyCode.DownArrow, KeyCode.UpArrow } },
		};

		public readonly int id;
		public readonly ControllerHelper controllers = new ControllerHelper();
		readonly Dictionary<string, float> current = new Dictionary<string, float>();
		readonly Dictionary<string, float> previous = new Dictionary<string, float>();

		internal Player(int id)
		{
			this.id = id;
		}

		internal void NextFrame()
		{
			foreach (string axis in axisKeys.Keys)
			{
				float value;
				current.TryGetValue(axis, out value);
				previous[axis] = value;
				current[axis] = GetAxis(axis);
			}
		}

		internal static bool AnyMappedKeyUsed()
		{
			foreach (KeyCode k in buttonKeys.Values)
				if (Used(k)) return true;
			foreach (KeyCode[] pair in axisKeys.Values)
				if (Used(pair[0]) || Used(pair[1])) return true;
			return false;
		}

		static bool Used(KeyCode k)
		{
			return Input.GetKey(k) || Input.GetKeyDown(k) || Input.GetKeyUp(k);
		}

		static float Prev(Dictionary<string, float> values, string name)
		{
			float value;
			values.TryGetValue(name, out value);
			return value;
		}

		public float GetAxis(string actionName)
		{
			KeyCode[] pair;
			if (!axisKeys.TryGetValue(actionName, out pair))
				return 0f;
			return (Input.GetKey(pair[1]) ? 1f : 0f) - (Input.GetKey(pair[0]) ? 1f : 0f);
		}

		public float GetAxisRawPrev(string actionName) { return Prev(previous, actionName); }

		bool Off(string actionName)
		{
			bool on;
			return gameplayActions.Contains(actionName) && controllers.maps.enabledCategories.TryGetValue("Gameplay", out on) && !on;
		}

		public bool GetButtonDown(string actionName)
		{
			KeyCode k;
			return !Off(actionName) && buttonKeys.TryGetValue(actionName, out k) && Input.GetKeyDown(k);
		}

		public bool GetButtonUp(string actionName)
		{
			KeyCode k;
			return buttonKeys.TryGetValue(actionName, out k) && Input.GetKeyUp(k);
		}

		public bool GetAnyButtonDown()
		{
			foreach (KeyCode k in buttonKeys.Values)
				if (Input.GetKeyDown(k)) return true;
			return false;
		}

		public bool GetAnyButtonUp()
		{
			foreach (KeyCode k in buttonKeys.Values)
				if (Input.GetKeyUp(k)) return true;
			return false;
		}

		public sealed class ControllerHelper
		{
			public readonly MapHelper maps = new MapHelper();
			readonly List<Joystick> joysticks = new List<Joystick>();

			public IList<Joystick> Joysticks { get { return joysticks; } }

			public Controller GetLastActiveController()
			{
				return ReInput.lastActive;
			}

			public Controller GetControllerWithTag(ControllerType controllerType, string tag)
			{
				if (controllerType == ControllerType.Custom && ReInput.remote.tag == tag)
					return ReInput.remote;
				return null;
			}

			// Map categories are remembered; only the "Gameplay" one gates actions (see gameplayActions).
			public sealed class MapHelper
			{
				internal readonly Dictionary<string, bool> enabledCategories = new Dictionary<string, bool>();

				public void SetMapsEnabled(bool state, string categoryName)
				{
					enabledCategories[categoryName] = state;
				}
			}
		}
	}
}
