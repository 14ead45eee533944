// Stand-in for Rewired's Unity UI input module: keeps the two settings the game toggles.
using UnityEngine.EventSystems;

namespace Rewired.Integration.UnityUI
{
	public class RewiredStandaloneInputModule : BaseInputModule
	{
		public bool allowActivationOnMobileDevice;
		public bool MoveOneElementPerAxisPress = true;
	}
}
