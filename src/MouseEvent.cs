/*
 * Turns the first touch reported by TouchFactory into press, move and release events with world
 * positions. When built with colliders, it reacts only to presses that start on one of them.
 * Update must run every frame: it compares the current touch state with isMouseDown and with the
 * previous frame's state to choose which event to raise. Stop mutes move and release events for
 * the current press, and the mute clears on release.
 */
using UnityEngine;
using System.Collections.Generic;

public class MouseEvent
{	
	public delegate void OnMouseDownEvent(Vector3 pos);
	public delegate void OnMouseMoveEvent(Vector3 pos);
	public delegate void OnMouseUpEvent(Vector3 pos);
	
	public event OnMouseDownEvent onMouseDownEvent;
	public event OnMouseMoveEvent onMouseMoveEvent;
	public event OnMouseUpEvent onMouseUpEvent;

	private bool eventsStopped = false;
	private bool globalMouseDown = false;
	private bool isMouseDown = false;
	private Vector3 mouseStartPosition;
	private Vector3 lastMousePosition;
	public Vector3 MouseStartPosition { get { return mouseStartPosition; } }
	public bool IsMouseDown { get { return isMouseDown; } }

	private List<Collider2D> collidersList = new List<Collider2D>();
	public bool TouchSprite = true;

	public MouseEvent ()
	{
		TouchSprite = false;
	}

	public MouseEvent (Collider2D collider)
	{
		collidersList.Add(collider);
		TouchSprite = true;
	}

	public MouseEvent (params Collider2D[] colliders)
	{
		collidersList.AddRange(colliders);
		TouchSprite = true;
	}

	/// <summary>
	/// Stops at the first collider that contains the point; an empty list gives false.
	/// </summary>
	private bool OverlapPoint (Vector3 v)
	{
		bool res = false;
		Vector2 v2 = new Vector2 (v.x, v.y);

		foreach (Collider2D collider in collidersList)
		{
			if (collider.OverlapPoint (v2))
			{
				res = true;
				break;
			}
		}

		return res;
	}

	public void Update ()
	{
		if (Time.timeScale <= 0) {
			return;
		}
		bool mouseDown = TouchFactory.getTouchInterface ().GetTouch (0);

		if (mouseDown && !isMouseDown)
		{
			if (TouchSprite)
			{
				// A press counts only on the frame the touch begins, so a drag that slides onto a
				// collider is ignored.
				if (!globalMouseDown)
				{
					Vector3 v = getMousePos ();

					if (OverlapPoint (v))
					{
						mouseStartPosition = v;
						onMouseDownEvent (v);
						isMouseDown = true;
					}


				}
			}
			else
			{
				Vector3 v = getMousePos ();
				mouseStartPosition = v;
				onMouseDownEvent (v);
				isMouseDown = true;
			}
		}
		else if (mouseDown && isMouseDown && !eventsStopped)
		{
			onMouseMoveEvent.Invoke (getMousePos ());
		}
		else if (!mouseDown && isMouseDown
				&& TouchFactory.getTouchInterface().GetTouchCount() == 0)
		{
			if (!eventsStopped)
			{
				onMouseUpEvent.Invoke (lastMousePosition);
				isMouseDown = false;
			}
			else
			{
				eventsStopped = false;
				isMouseDown = false;
			}
		}

		globalMouseDown = mouseDown;
	}

	public void Stop ()
	{
		if (isMouseDown)
		{
			eventsStopped = true;
		}
	}

	private Vector3 getMousePos ()
	{
		TouchData data = TouchFactory.getTouchInterface ().GetTouchPosition (0);
		Vector3 v = data.Position;
		// Converted through the main camera with z cleared, and kept for the release event.
		lastMousePosition = Camera.main.ScreenToWorldPoint (v);
		lastMousePosition.z = 0;

		return lastMousePosition;
	}

		
}
