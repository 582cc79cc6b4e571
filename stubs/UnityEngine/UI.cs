/*
 * Stand-in for Unity's UI (UnityEngine.UI: Text, Image, Button; and CanvasGroup), its events
 * (UnityEngine.Events) and the event system's click interface (UnityEngine.EventSystems). Nothing
 * is drawn; the host clicks an object by calling its click handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction> ();

		public void AddListener (UnityAction call) { listeners.Add (call); }

		public void Invoke ()
		{
			foreach (UnityAction call in listeners.ToArray ())
				call ();
		}
	}
}

namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool blocksRaycasts = true;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerClickHandler
	{
		void OnPointerClick (PointerEventData eventData);
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Material material = new Material ();
	}

	public class Button : Behaviour, IPointerClickHandler
	{
		public Events.UnityEvent onClick = new Events.UnityEvent ();

		public void OnPointerClick (PointerEventData eventData)
		{
			if (enabled)
				onClick.Invoke ();
		}
	}
}
