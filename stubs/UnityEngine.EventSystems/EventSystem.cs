// Stand-in for UnityEngine.EventSystems: the current EventSystem tracks the selected object and sends select to its handlers; input modules are shells.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { }
	public interface IPointerUpHandler : IEventSystemHandler { }
	public interface IPointerExitHandler : IEventSystemHandler { }

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public abstract class UIBehaviour : MonoBehaviour { }

	public class EventSystem : UIBehaviour
	{
		static EventSystem active;
		GameObject selected;
		bool selecting;

		// The enabled EventSystem, or one created on first use when the scene has none.
		public static EventSystem current
		{
			get
			{
				if (active == null) active = new GameObject("EventSystem").AddComponent<EventSystem>();
				return active;
			}
			set { active = value; }
		}

		protected virtual void OnEnable() { if (active == null) active = this; }
		protected virtual void OnDisable() { if (active == this) active = null; }

		public GameObject currentSelectedGameObject => selected;
		public bool alreadySelecting => selecting;

		public void SetSelectedGameObject(GameObject target)
		{
			if (selecting || target == selected) return;
			selecting = true;
			try
			{
				selected = target;
				foreach (ISelectHandler h in Handlers<ISelectHandler>(selected)) h.OnSelect(new BaseEventData(this));
			}
			finally { selecting = false; }
		}

		// The components of go that implement T, skipping disabled behaviours, as Unity's event dispatch does.
		internal static List<T> Handlers<T>(GameObject go) where T : class
		{
			List<T> list = new List<T>();
			if (go == null) return list;
			foreach (T h in go.GetComponents<T>())
				if (!(h is Behaviour b) || b.isActiveAndEnabled) list.Add(h);
			return list;
		}
	}

	public abstract class BaseInputModule : UIBehaviour
	{
		public virtual void ActivateModule() { }
	}
}
