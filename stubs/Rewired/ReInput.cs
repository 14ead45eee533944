// Stand-in for Rewired: ReInput hands out players and controllers and raises InputSourceUpdateEvent once per frame.
using System;
using System.Collections.Generic;

namespace Rewired
{
	public static class ReInput
	{
		public static event Action InputSourceUpdateEvent;

		public static readonly PlayerHelper players = new PlayerHelper();
		public static readonly ControllerHelper controllers = new ControllerHelper();

		internal static readonly Controller keyboard = new Controller("Keyboard", ControllerType.Keyboard, null);
		internal static readonly CustomController remote = new CustomController("Remote Controller", "RemoteController");
		internal static Controller lastActive;

		static ReInput()
		{
			UnityEngine.Engine.InputPhase += OnFrame;
		}

		// Runs at the start of each frame: keep the previous axis values, note the keyboard as last active, then tell listeners.
		static void OnFrame()
		{
			foreach (Player p in players.all)
				p.NextFrame();
			if (Player.AnyMappedKeyUsed())
				lastActive = keyboard;
			if (InputSourceUpdateEvent != null)
				InputSourceUpdateEvent();
		}

		public sealed class PlayerHelper
		{
			internal readonly List<Player> all = new List<Player>();

			public Player GetPlayer(int playerId)
			{
				foreach (Player p in all)
					if (p.id == playerId)
						return p;
				Player created = new Player(playerId);
				all.Add(created);
				return created;
			}
		}

		public sealed class ControllerHelper
		{
			public Controller GetLastActiveController()
			{
				return lastActive;
			}
		}
	}
}
