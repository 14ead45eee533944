// Stand-in for UnityEngine.Events: UnityEvent<T0> holds runtime listeners and calls them in order on Invoke.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);

	// Nothing adds a listener to a UnityEvent here (a button's handler is called by the host's click), so Invoke calls none.
	public class UnityEvent
	{
		public void Invoke() { }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in calls.ToArray()) c(arg0); }
	}
}
