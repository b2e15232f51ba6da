// Stand-in for Unity's UI (UnityEngine.UI) and pointer events (UnityEngine.EventSystems): plain
// holders of text, images and values; the host raises the pointer events a touch would.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>Marks a UI component: its object's transform becomes a RectTransform.</summary>
	public interface IRectComponent { }

	public class Graphic : Behaviour, IRectComponent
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

	public class Selectable : Behaviour, IRectComponent
	{
		public bool interactable = true;
		/// <summary>
		/// Setting image does nothing in this stub, while in Unity it sets the graphic that the
		/// selectable tints.
		/// </summary>
		public Image image { get { return GetComponent<Image>(); } set { } }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent
		{
			List<Action> calls = new List<Action>();
			public void AddListener(Action call) { calls.Add(call); }
			public void RemoveAllListeners() { calls.Clear(); }
			public void Invoke() { foreach (Action a in calls.ToArray()) a(); }
		}
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		public float minValue, maxValue = 1;
		float current;
		/// <summary>
		/// This stub only clamps, while Unity also raises onValueChanged when the value is set.
		/// </summary>
		public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
	}

	public class InputField : Selectable
	{
		public class SubmitEvent
		{
			List<Action<string>> calls = new List<Action<string>>();
			public void AddListener(Action<string> call) { calls.Add(call); }
			public void Invoke(string text) { foreach (Action<string> a in calls.ToArray()) a(text); }
		}
		public string text = "";
		/// <summary>Raised with the text when editing ends.</summary>
		public SubmitEvent onEndEdit = new SubmitEvent();
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		public static EventSystem current;
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public Vector2 position, delta;
		public int pointerId;
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
	internal static class Placeholder { }
}
