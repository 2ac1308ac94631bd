// Stand-in for the game engine's UI, event-system and event modules (UnityEngine.UI,
// UnityEngine.EventSystems, UnityEngine.Events; not here). The widgets hold their state; the host sends
// pointer events by calling the handlers with a PointerEventData.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Widgets only hold plain fields, with Scrollbar.value clamped to 0..1, and UnityEvent calls
	/// its listeners in the order they were added.
	/// </summary>
	public class CanvasGroup : Component { public float alpha = 1; }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke() { foreach (var c in calls.ToArray()) c(); }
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
	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
	}
	public class Image : Graphic { public float fillAmount = 1; }

	public class Scrollbar : UIBehaviour
	{
		public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
		public Direction direction;
		public RectTransform handleRect;
		public Graphic targetGraphic;
		public float size = 0.2f;
		float val;
		public float value { get { return val; } set { val = Mathf.Clamp01(value); } }
	}

	public class ScrollRect : UIBehaviour
	{
		public RectTransform content;
		public bool horizontal = true, vertical = true;
	}
}
