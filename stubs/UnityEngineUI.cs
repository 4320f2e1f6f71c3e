// Stand-in for UnityEngine.UI and UnityEngine.EventSystems: plain components holding the values
// the scripts read and write. The host plays the event system by calling the handlers itself.
using UnityEngine;

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		float fill;
		public Sprite sprite;
		public Material material = new Material();
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0, 1); } }
	}

	public class Scrollbar : Behaviour
	{
		public float value;
		public bool interactable = true;
		public bool IsInteractable() { return interactable; }
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

	public class PointerEventData
	{
		/// <summary>The pointer's screen position.</summary>
		public Vector2 position;
	}

	public class EventTrigger
	{
		public class TriggerEvent { }
	}
}
