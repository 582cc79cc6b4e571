/*
 * Stand-in for Unity's built-in components: an orthographic Camera, Renderer with a box set by the
 * scene, LineRenderer, Material keeping values by name, GUITexture, AudioSource timing its clip,
 * AudioListener and an Animator keeping its parameters. Nothing is drawn or played.
 */
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect (0, 0, 1, 1);

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag ("MainCamera")) {
					Camera cam = go.camera;
					if (cam != null)
						return cam;
				}
				return null;
			}
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3 ((p.x - c.x) / HalfWidth * Screen.width / 2 + Screen.width / 2f,
				(p.y - c.y) / orthographicSize * Screen.height / 2 + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x - Screen.width / 2f) / (Screen.width / 2f) * HalfWidth,
				c.y + (p.y - Screen.height / 2f) / (Screen.height / 2f) * orthographicSize, c.z + p.z);
		}

		internal bool Sees (Bounds b)
		{
			Vector3 c = transform.position;
			return b.max.x >= c.x - HalfWidth && b.min.x <= c.x + HalfWidth
				&& b.max.y >= c.y - orthographicSize && b.min.y <= c.y + orthographicSize;
		}
	}

	public class Material
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		public Vector2 mainTextureScale = Vector2.one;

		public Material () { }

		public Material (Material source)
		{
			values = new Dictionary<string, object> (source.values);
			mainTextureScale = source.mainTextureScale;
		}

		public void SetTexture (string name, Texture value) { values [name] = value; }
		public Texture GetTexture (string name) { object v; return values.TryGetValue (name, out v) ? v as Texture : null; }
		public void SetFloat (string name, float value) { values [name] = value; }
		public float GetFloat (string name) { object v; return values.TryGetValue (name, out v) ? (float)v : 0f; }
	}

	/// <summary>A renderer whose bounds are a box of `size` (scaled by the transform) set by the scene.</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public Vector3 size = Vector3.one;
		public Material material = new Material ();

		public Bounds bounds { get { return new Bounds (transform.position, Vector3.Scale (size, transform.lossyScale)); } }
	}

	public class LineRenderer : Renderer
	{
		readonly List<Vector3> positions = new List<Vector3> ();

		public int vertexCount { get { return positions.Count; } }

		public void SetVertexCount (int count)
		{
			while (positions.Count < count)
				positions.Add (Vector3.zero);
			positions.RemoveRange (count, positions.Count - count);
		}

		public void SetPosition (int index, Vector3 position) { positions [index] = position; }
		public Vector3 GetPosition (int index) { return positions [index]; }
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color;
		public Texture texture;
	}

	public class AudioListener : Behaviour { }

	/// <summary>Times its clip: isPlaying stays true until the clip's length has run out.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		float startTime = float.NaN;

		public bool isPlaying {
			get { return clip != null && Engine.UnscaledTime < startTime + clip.length; }
		}

		public void Play () { PlayDelayed (0); }

		public void PlayDelayed (float delay)
		{
			startTime = Engine.UnscaledTime + delay;
			if (clip != null)
				Debug.Log ("Sound: " + name + " plays " + clip.name);
		}

		public void Stop () { startTime = float.NaN; }

		public void PlayOneShot (AudioClip clip) { PlayOneShot (clip, 1f); }

		public void PlayOneShot (AudioClip clip, float volumeScale)
		{
			if (clip != null)
				Debug.Log ("Sound: " + name + " plays " + clip.name + " once");
		}
	}

	/// <summary>
	/// Keeps bool parameters; a trigger is a bool that stays set, as nothing consumes it. The scene
	/// stands in for a clip's animation events with AddEvent: the method is sent a given time after
	/// the trigger.
	/// </summary>
	public class Animator : Behaviour
	{
		internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		List<KeyValuePair<string, KeyValuePair<string, float>>> events = new List<KeyValuePair<string, KeyValuePair<string, float>>> ();

		public bool GetBool (string name) { bool v; return bools.TryGetValue (name, out v) && v; }
		public void SetBool (string name, bool value) { bools [name] = value; }

		public void SetTrigger (string name)
		{
			bools [name] = true;
			foreach (var e in events) {
				if (e.Key == name)
					Engine.Schedule (this, e.Value.Key, e.Value.Value);
			}
		}

		public void AddEvent (string trigger, string method, float time)
		{
			events.Add (new KeyValuePair<string, KeyValuePair<string, float>> (trigger, new KeyValuePair<string, float> (method, time)));
		}
	}
}
