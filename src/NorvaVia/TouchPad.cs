/*
 * Tracks one pointer on a UI panel. The first pointer down is claimed, drags from that pointer
 * update its position and last per-event delta, and its release clears the claim and delta.
 * Callers poll this state; GetRatio relies on Start having computed the panel's pixel size.
 * ConsumeDelta lets a reader zero the delta so a frame with no drag does not reuse it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace NorvaVia
{
	public class TouchPad : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
	{
		static TouchPad instance;
		bool touched;
		int pointerID;
		Vector2 delta;
		Vector2 position;
		Vector2 ratio;

		[SerializeField] Canvas canvas;
		float width;
		float height;

		public bool IsTouched
		{
			get {return touched;}
		}

		public float Width
		{
			get {return width;}
		}

		public float Height
		{
			get {return height;}
		}

		void Start()
		{
			RectTransform trans = GetComponent<RectTransform>();
			// The size is scaled by the canvas factor so it is in the same pixel space as pointer
			// positions.
			width = trans.rect.width * canvas.scaleFactor;
			height = trans.rect.height * canvas.scaleFactor;
		}

		public void OnPointerDown(PointerEventData data)
		{
			// While a pointer is held, later pointers are ignored.
			if(!touched)
			{
				touched = true;
				pointerID = data.pointerId;
				position = data.position;
			}
		}

		public void OnDrag(PointerEventData data)
		{
			if(data.pointerId == pointerID)
			{
				delta = data.delta;
				position = data.position;
			}
		}

		public void OnPointerUp(PointerEventData data)
		{
			if(data.pointerId == pointerID)
			{
				delta = Vector2.zero;
				touched = false;
			}
		}

		public Vector2 GetDelta()
		{
			return delta;
		}

		public Vector2 GetPosition()
		{
			return position;
		}

		public Vector2 GetRatio()
		{
			// Example: x = 300 on a pad 600 pixels wide gives 0.5.
			ratio.x = position.x / width;
			ratio.y = position.y / height;
			return ratio;
		}

		public void ConsumeDelta()
		{
			delta = Vector2.zero;
		}
	}
}
