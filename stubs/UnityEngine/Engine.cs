/*
 * Stand-in for Unity's player loop, for the host (example/ and tests) to drive: scene builders
 * registered by name, prefabs registered by resource path, Awake for a clone inside Instantiate,
 * and Frame(), one frame of a fixed 0.02 s: pending Awake/Start, FixedUpdate, the physics step,
 * Update, due Invokes, LateUpdate, visibility messages, then destroys and a pending scene load.
 * Not part of Unity's API.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Object> toDestroy = new List<Object> ();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		class Invocation
		{
			public Component target;
			public string method;
			public float due;
		}

		static List<Invocation> invocations = new List<Invocation> ();
		static readonly HashSet<Renderer> visible = new HashSet<Renderer> ();
		static int pendingScene = -1;

		/// <summary>Exceptions thrown by scripts; as in Unity they are logged and the frame goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception> ();

		public static float UnscaledTime { get; private set; }

		/// <summary>Registers a scene builder; the build index is its place in this list.</summary>
		public static void AddScene (string name, Action build)
		{
			scenes.RemoveAll (s => s.Key == name);
			scenes.Add (new KeyValuePair<string, Action> (name, build));
		}

		/// <summary>Registers a built GameObject as the prefab at a resource path; it leaves the scene.</summary>
		public static void AddPrefab (string path, GameObject prefab)
		{
			RemoveFromScene (prefab);
			prefabs [path] = prefab;
		}

		static void RemoveFromScene (GameObject go)
		{
			objects.Remove (go);
			foreach (Transform child in go.transform)
				RemoveFromScene (child.gameObject);
		}

		internal static int SceneIndex (string name)
		{
			return scenes.FindIndex (s => s.Key == name);
		}

		internal static void RequestLoad (int index)
		{
			if (index >= 0 && index < scenes.Count)
				pendingScene = index;
			else
				Debug.Log ("Scene " + index + " couldn't be loaded: it is not in the scene list");
		}

		/// <summary>Loads a registered scene at once: the old one is destroyed, the builder builds the new one.</summary>
		public static void LoadScene (string name)
		{
			int index = SceneIndex (name);
			if (index < 0)
				throw new ArgumentException ("No scene named " + name);
			Load (index);
		}

		static void Load (int index)
		{
			pendingScene = -1;
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parent == null)
					Object.Destroy (go);
			DestroyPending ();
			objects.Clear ();
			invocations.Clear ();
			visible.Clear ();
			Physics2D.contacts.Clear ();
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes [index].Key;
			scenes [index].Value ();
		}

		/// <summary>Runs one frame.</summary>
		public static void Frame ()
		{
			UnscaledTime += FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;

			Awake (Behaviours ());
			foreach (Component c in Behaviours ()) {
				if (!c.started && Alive (c) && ((Behaviour)c).enabled) {
					c.started = true;
					Call (c, "Start");
				}
			}
			if (Time.timeScale > 0) {
				Broadcast ("FixedUpdate");
				Physics2D.Step (FrameTime);
			}
			Broadcast ("Update");
			RunInvocations ();
			Broadcast ("LateUpdate");
			UpdateVisibility ();
			DestroyPending ();
			Input.EndFrame ();
			if (pendingScene >= 0)
				Load (pendingScene);
		}

		/// <summary>Sends Awake to the behaviours, active ones, that haven't had it yet.</summary>
		internal static void Awake (IEnumerable<Object> objects)
		{
			foreach (Object o in objects) {
				Component c = o as Component;
				if (o is MonoBehaviour && !c.awoken && Alive (c)) {
					c.awoken = true;
					Call (c, "Awake");
				}
			}
		}

		/// <summary>Runs frames for the given seconds.</summary>
		public static void Run (float seconds)
		{
			for (int i = 0; i < Math.Round (seconds / FrameTime); i++)
				Frame ();
		}

		/// <summary>Clicks an object as the event system would: every click handler on it.</summary>
		public static void Click (GameObject go)
		{
			foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler> ())
				handler.OnPointerClick (new PointerEventData ());
		}

		/// <summary>The objects active in the hierarchy now; destroyed ones have left the list.</summary>
		internal static List<GameObject> ActiveObjects ()
		{
			return objects.FindAll (go => go.activeInHierarchy);
		}

		static List<Component> Behaviours ()
		{
			var list = new List<Component> ();
			foreach (GameObject go in ActiveObjects ())
				list.AddRange (go.components.FindAll (c => c is MonoBehaviour));
			return list;
		}

		static bool Alive (Component c)
		{
			return !c.destroyed && !c.owner.destroyed && c.owner.activeInHierarchy;
		}

		static void Broadcast (string message)
		{
			foreach (Component c in Behaviours ()) {
				if (c.started && Alive (c) && ((Behaviour)c).enabled)
					Call (c, message);
			}
		}

		/// <summary>Sends a message with its argument to every behaviour of an object, as collisions do.</summary>
		internal static void SendMessage (GameObject go, string message, object arg)
		{
			if (go.destroyed || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray ()) {
				if (c is MonoBehaviour && !c.destroyed)
					Call (c, message, arg);
			}
		}

		static MethodInfo FindMethod (Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo found;
			if (methods.TryGetValue (key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters ().Length == args) {
						found = m;
						break;
					}
				}
			}
			methods [key] = found;
			return found;
		}

		static void Call (Component c, string message, params object[] args)
		{
			MethodInfo m = FindMethod (c.GetType (), message, args.Length);
			if (m == null && args.Length > 0) {
				m = FindMethod (c.GetType (), message, 0);
				args = new object[0];
			}
			if (m == null)
				return;
			try {
				m.Invoke (c, args);
			} catch (TargetInvocationException e) {
				Errors.Add (e.InnerException);
				Console.Error.WriteLine ("Exception in " + c.GetType ().Name + "." + message + ": " + e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
			}
		}

		internal static void Schedule (Component target, string method, float delay)
		{
			invocations.Add (new Invocation { target = target, method = method, due = Time.time + delay });
		}

		static void RunInvocations ()
		{
			List<Invocation> due = invocations.FindAll (i => i.due <= Time.time + 1e-4f);
			invocations.RemoveAll (due.Contains);
			foreach (Invocation i in due) {
				if (!Alive (i.target))
					continue;
				if (i.target is MonoBehaviour)
					Call (i.target, i.method);
				else
					SendMessage (i.target.gameObject, i.method, null);
			}
		}

		static void UpdateVisibility ()
		{
			Camera cam = Camera.main;
			if (cam == null)
				return;
			foreach (GameObject go in ActiveObjects ()) {
				Renderer r = go.renderer;
				if (r == null)
					continue;
				bool now = r.enabled && cam.Sees (r.bounds);
				if (now != visible.Contains (r)) {
					if (now)
						visible.Add (r);
					else
						visible.Remove (r);
					SendMessage (go, now ? "OnBecameVisible" : "OnBecameInvisible", null);
				}
			}
		}

		internal static void ScheduleDestroy (Object obj)
		{
			if (obj != null && !toDestroy.Contains (obj))
				toDestroy.Add (obj);
		}

		static void DestroyPending ()
		{
			Object[] list = toDestroy.ToArray ();
			toDestroy.Clear ();
			foreach (Object obj in list) {
				GameObject go = obj as GameObject;
				if (go != null)
					DestroyObject (go);
				else
					DestroyComponent ((Component)obj);
			}
		}

		static void DestroyObject (GameObject go)
		{
			if (go.destroyed)
				return;
			foreach (Transform child in go.transform)
				DestroyObject (child.gameObject);
			foreach (Component c in go.components.ToArray ())
				DestroyComponent (c);
			go.destroyed = true;
			objects.Remove (go);
			if (go.transform.parent != null)
				go.transform.SetParent (null, false);
		}

		static void DestroyComponent (Component c)
		{
			if (c.destroyed)
				return;
			if (c.awoken)
				Call (c, "OnDestroy");
			c.destroyed = true;
			if (!(c is Transform))
				c.owner.components.Remove (c);
		}
	}
}
