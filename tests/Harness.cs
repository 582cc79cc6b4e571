using System.Reflection;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts the example's scenes from a clean state and runs frames, failing on any script exception.</summary>
static class Harness
{
	static bool registered;

	public static void Load (string scene, RuntimePlatform platform = RuntimePlatform.WindowsPlayer)
	{
		Device.Setup (platform);
		typeof (TouchFactory).GetField ("touch", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		Time.timeScale = 1;
		PlayerPrefs.DeleteAll ();
		Social.Active = new Local ();
		if (!registered) {
			Scenes.Register ();
			registered = true;
		}
		Engine.Errors.Clear ();
		Debug.Lines.Clear ();
		Engine.LoadScene (scene);
		Engine.Frame ();
	}

	public static void Run (float seconds)
	{
		Engine.Run (seconds);
		Assert.Empty (Engine.Errors);
	}

	public static GameObject Find (string name)
	{
		GameObject go = GameObject.Find (name);
		Assert.NotNull (go);
		return go;
	}

	public static PlayerScript Player { get { return Find ("Player").GetComponent<PlayerScript> (); } }

	public static Vector3 Screen (Vector3 world) { return Camera.main.WorldToScreenPoint (world); }

	/// <summary>
	/// Presses on the player, drags to the screen point and releases; the fling applies in the next
	/// frame, which is run too. True when the aim line showed, that is when a jump was allowed.
	/// </summary>
	public static bool Fling (float x, float y)
	{
		Vector3 at = Screen (Player.transform.position);
		Device.Press (at.x, at.y);
		Device.Drag (x, y);
		bool aimed = Player.GetComponent<LineRenderer> ().vertexCount == 2;
		Device.Release ();
		Engine.Frame ();
		return aimed;
	}

	public static bool Logged (string text) { return Debug.Lines.Exists (l => l.Contains (text)); }

	public static void Click (string name) { Engine.Click (Find (name)); Engine.Frame (); }
}
