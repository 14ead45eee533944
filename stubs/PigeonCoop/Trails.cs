// Stand-in for PigeonCoop trails: components whose ClearSystem only records whether they emit.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
	public class Trail : MonoBehaviour
	{
		public bool Emit = true;
		public void ClearSystem(bool emitState) { Emit = emitState; }
	}

	public class SmokePlume : MonoBehaviour
	{
		public bool Emit = true;
		public void ClearSystem(bool emitState) { Emit = emitState; }
	}
}
