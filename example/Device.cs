/*
 * The device's part: the screen and platform settings, and a finger or mouse turned into the
 * stand-in engine's input, one frame at a time.
 */
using UnityEngine;

public static class Device
{
	static Vector2 last;

	public static void Setup (RuntimePlatform platform)
	{
		Screen.width = 800;
		Screen.height = 480;
		Screen.dpi = 160;
		Application.platform = platform;
		Input.SetMouseButton (0, false);
		Input.touches = new Touch[0];
	}

	static bool Touches { get { return Application.platform == RuntimePlatform.Android; } }

	static void SetTouch (TouchPhase phase, Vector2 pos)
	{
		Input.touches = new[] { new Touch { phase = phase, position = pos, deltaPosition = pos - last } };
		last = pos;
	}

	/// <summary>Puts the finger down (or presses the mouse) at a screen point.</summary>
	public static void Press (float x, float y)
	{
		Vector2 pos = new Vector2 (x, y);
		if (Touches) {
			SetTouch (TouchPhase.Began, pos);
			Engine.Frame ();
			SetTouch (TouchPhase.Stationary, pos);
		} else {
			Input.mousePosition = pos;
			Input.SetMouseButton (0, true);
		}
		Engine.Frame ();
	}

	public static void Drag (float x, float y)
	{
		Vector2 pos = new Vector2 (x, y);
		if (Touches)
			SetTouch (TouchPhase.Moved, pos);
		else
			Input.mousePosition = pos;
		Engine.Frame ();
	}

	public static void Release ()
	{
		if (Touches) {
			SetTouch (TouchPhase.Ended, last);
			Engine.Frame ();
			Input.touches = new Touch[0];
		} else {
			Input.SetMouseButton (0, false);
		}
		Engine.Frame ();
	}
}
