// Stand-in for UnityEngine.EventSystems: the current EventSystem tracks the selected object and sends select/deselect to its handlers; input modules are shells.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
	public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
	public interface ICancelHandler : IEventSystemHandler { void OnCancel(BaseEventData eventData); }
	public interface IMoveHandler : IEventSystemHandler { void OnMove(AxisEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

	public enum MoveDirection { Left, Up, Right, Down, None }

	public abstract class AbstractEventData
	{
		protected bool m_Used;
		public virtual bool used => m_Used;
		public virtual void Use() { m_Used = true; }
		public virtual void Reset() { m_Used = false; }
	}

	public class BaseEventData : AbstractEventData
	{
		readonly EventSystem system;
		public BaseEventData(EventSystem eventSystem) { system = eventSystem; }
		public GameObject selectedObject { get => system != null ? system.currentSelectedGameObject : null; set { if (system != null) system.SetSelectedGameObject(value); } }
	}

	public class AxisEventData : BaseEventData
	{
		public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 moveVector;
		public MoveDirection moveDir = MoveDirection.None;
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left, Right, Middle }
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public int pointerId;
		public Vector2 position;
		public Vector2 delta;
		public Vector2 pressPosition;
		public int clickCount;
		public float clickTime;
		public InputButton button;
		public GameObject pointerEnter;
		public GameObject pointerPress;
	}

	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() => isActiveAndEnabled;
	}

	public class EventSystem : UIBehaviour
	{
		static EventSystem active;
		GameObject selected;
		bool selecting;
		public bool sendNavigationEvents = true;
		public int pixelDragThreshold = 10;
		public GameObject firstSelectedGameObject;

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

		public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, new BaseEventData(this));
		public void SetSelectedGameObject(GameObject target, BaseEventData pointer)
		{
			if (selecting || target == selected) return;
			selecting = true;
			try
			{
				foreach (IDeselectHandler h in Handlers<IDeselectHandler>(selected)) h.OnDeselect(pointer);
				selected = target;
				foreach (ISelectHandler h in Handlers<ISelectHandler>(selected)) h.OnSelect(pointer);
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
		public EventSystem eventSystem => EventSystem.current;
		public virtual void ActivateModule() { }
		public virtual void DeactivateModule() { }
		public virtual bool IsModuleSupported() => true;
		public virtual bool ShouldActivateModule() => enabled && gameObject.activeInHierarchy;
		public virtual void UpdateModule() { }
		public virtual void Process() { }
	}

	public class PointerInputModule : BaseInputModule { }
	public class StandaloneInputModule : PointerInputModule { }
}
