/*
 * Base for components that exist once for the whole game. Instance returns the live T already
 * in the scene, or else creates a GameObject named after T, adds T to it and keeps it across
 * scene loads. A destroyed instance is replaced on the next access.
 */
using UnityEngine;

namespace Ixmefen.Utils
{
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = Object.FindObjectOfType<T>();
					if (instance == null)
					{
						GameObject go = new GameObject(typeof(T).Name);
						instance = go.AddComponent<T>();
						Object.DontDestroyOnLoad(go);
					}
				}
				return instance;
			}
		}
	}
}
