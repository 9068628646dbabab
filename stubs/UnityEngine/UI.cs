// Plain stand-in for Unity's UI, events and event-system interfaces: state and callbacks only, no drawing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal abstract UnityEventBase Copy();
	}

	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
		internal override UnityEventBase Copy() { UnityEvent e = (UnityEvent)MemberwiseClone(); e.calls = new List<UnityAction>(calls); return e; }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
		internal override UnityEventBase Copy() { UnityEvent<T0> e = (UnityEvent<T0>)MemberwiseClone(); e.calls = new List<UnityAction<T0>>(calls); return e; }
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public class PointerEventData : BaseEventData
	{
		public Vector2 position, delta, pressPosition;
	}

	public interface IEventSystemHandler { }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

	/// <summary>
	/// Only two members here, while Unity's EventTriggerType also lists drag, drop, scroll, select,
	/// submit and other pointer events.
	/// </summary>
	public enum EventTriggerType { PointerEnter, PointerExit }

	/// <summary>The inspector's pointer wiring: calls each entry's callback on its event.</summary>
	public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
	{
		public class TriggerEvent : UnityEvent<BaseEventData> { }
		public class Entry
		{
			public EventTriggerType eventID;
			public TriggerEvent callback = new TriggerEvent();
		}
		public List<Entry> triggers = new List<Entry>();

		void Execute(EventTriggerType id, BaseEventData data)
		{
			foreach (Entry e in triggers)
				if (e.eventID == id) e.callback.Invoke(data);
		}
		public void OnPointerEnter(PointerEventData eventData) { Execute(EventTriggerType.PointerEnter, eventData); }
		public void OnPointerExit(PointerEventData eventData) { Execute(EventTriggerType.PointerExit, eventData); }
	}
}

namespace UnityEngine.SceneManagement
{
	// The scripts name the namespace but call none of its members.
	public static class SceneManager { }
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class RawImage : Graphic
	{
		public Texture2D texture;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on = true;
		/// <summary>Setting a new value fires onValueChanged, as in Unity.</summary>
		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Slider : Selectable
	{
		/// <summary>
		/// This is a plain field. In Unity, Slider.value is a property that clamps to
		/// minValue..maxValue and fires onValueChanged on a change; this stub does neither.
		/// </summary>
		public float value;
	}

	public class InputField : Selectable
	{
		/// <summary>
		/// This is a plain field. Unity's InputField.text setter also raises onValueChanged, but
		/// setting this one notifies no listener.
		/// </summary>
		public string text = "";
	}

	/// <summary>Clips its children to its rect (sizeDelta about its centre); the host shows only what lies inside.</summary>
	public class RectMask2D : Behaviour { }

	public class GridLayoutGroup : Behaviour
	{
		public enum Constraint { Flexible, FixedColumnCount }
		public Constraint constraint;
		public Vector2 cellSize = new Vector2(100, 100), spacing;
		public int constraintCount = 2;
	}
}
