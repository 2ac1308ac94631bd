// Stand-in for the game engine's UI, event-system and event modules (UnityEngine.UI,
// UnityEngine.EventSystems, UnityEngine.Events; not here). The widgets hold their state; the host sends
// pointer events by calling the handlers with a PointerEventData.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class CanvasGroup : Component { public float alpha = 1; }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke() { foreach (var c in calls.ToArray()) c(); }
	}
	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void Invoke(T0 arg0) { foreach (var c in calls.ToArray()) c(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }
	public class PointerEventData : BaseEventData
	{
		public Vector2 position { get; set; }
	}
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
	}
	public class Image : Graphic { public float fillAmount = 1; }

	public class Scrollbar : UIBehaviour
	{
		public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
		public class ScrollEvent : UnityEvent<float> { }
		public Direction direction;
		public RectTransform handleRect;
		public Graphic targetGraphic;
		public float size = 0.2f;
		float val;
		public ScrollEvent onValueChanged = new ScrollEvent();
		public float value { get { return val; } set { value = Mathf.Clamp01(value); if (val != value) { val = value; onValueChanged.Invoke(value); } } }
	}

	public class ScrollRect : UIBehaviour
	{
		public RectTransform content;
		public bool horizontal = true, vertical = true;
	}
}
