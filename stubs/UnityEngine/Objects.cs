/*
 * Stand-in for Unity's object model: Object (Instantiate, Destroy, and Unity's null for destroyed
 * objects), GameObject, Component, Behaviour, MonoBehaviour (Invoke), Transform with its hierarchy,
 * RectTransform and the two attributes the scripts use. A plain scene of objects, not an engine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so AddComponent never adds the required component, unlike Unity,
		/// which adds it.
		/// </summary>
		public RequireComponent (Type type) { }
	}

	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		/// <summary>Clones a GameObject, or a component's GameObject, with all its children.</summary>
		public static Object Instantiate (Object original)
		{
			Component component = original as Component;
			GameObject source = component != null ? component.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object> ();
			GameObject clone = CloneHierarchy (source, null, map);
			clone.name = source.name + "(Clone)";
			clone.transform.position = source.transform.position;
			clone.transform.rotation = source.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (!(pair.Key is Transform))
					CopyFields (pair.Key as Component, pair.Value as Component, map);
			}
			// As in Unity, the clone's behaviours are awoken inside Instantiate; Start comes later.
			Engine.Awake (map.Values);
			return component != null ? map [component] : clone;
		}

		static GameObject CloneHierarchy (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject (source.name, source.transform is RectTransform ? new[] { typeof (RectTransform) } : new Type[0]);
			clone.tag = source.tag;
			clone.SetActive (source.activeSelf);
			map [source] = clone;
			map [source.transform] = clone.transform;
			clone.transform.SetParent (parent, false);
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			clone.transform.localScale = source.transform.localScale;
			RectTransform rect = source.transform as RectTransform;
			if (rect != null) {
				RectTransform cloneRect = (RectTransform)clone.transform;
				cloneRect.sizeDelta = rect.sizeDelta;
				cloneRect.offsetMin = rect.offsetMin;
				cloneRect.offsetMax = rect.offsetMax;
			}
			foreach (Component c in source.components) {
				if (c is Transform)
					continue;
				Component copy = (Component)Activator.CreateInstance (c.GetType (), true);
				clone.Attach (copy);
				map [c] = copy;
			}
			foreach (Transform child in source.transform)
				CloneHierarchy (child.gameObject, clone.transform, map);
			return clone;
		}

		static void CopyFields (Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from == null)
				return;
			for (Type t = from.GetType (); t != typeof (Component); t = t.BaseType) {
				bool engine = t.Namespace != null && t.Namespace.StartsWith ("UnityEngine");
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (typeof (Delegate).IsAssignableFrom (f.FieldType) || f.IsInitOnly)
						continue;
					if (engine || f.IsPublic || f.IsDefined (typeof (SerializeField), false))
						f.SetValue (to, CloneValue (f.GetValue (from), map));
				}
			}
		}

		static object CloneValue (object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			if (obj != null && map.ContainsKey (obj))
				return map [obj];
			Array array = value as Array;
			if (array != null) {
				Array copy = (Array)array.Clone ();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue (CloneValue (copy.GetValue (i), map), i);
				return copy;
			}
			if (value is Material)
				return new Material ((Material)value);
			if (value is IList || value is IDictionary)
				return Activator.CreateInstance (value.GetType (), value);
			return value;
		}

		/// <summary>The components of that type on active objects.</summary>
		public static T[] FindObjectsOfType<T> () where T : Component
		{
			var list = new List<T> ();
			foreach (GameObject go in Engine.ActiveObjects ())
				list.AddRange (go.GetComponents<T> ());
			return list.ToArray ();
		}

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy (Object obj)
		{
			Engine.ScheduleDestroy (obj);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;
		/// <summary>
		/// Any string is accepted, unlike Unity, whose tag setter throws for a tag that is not
		/// defined.
		/// </summary>
		public string tag = "Untagged";

		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			Attach (Array.IndexOf (components, typeof (RectTransform)) >= 0 ? new RectTransform () : new Transform ());
			foreach (Type t in components) {
				if (!typeof (Transform).IsAssignableFrom (t))
					AddComponent (t);
			}
			Engine.objects.Add (this);
		}

		internal void Attach (Component c)
		{
			c.owner = this;
			components.Add (c);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only sets the flag: no OnEnable or OnDisable is sent, unlike Unity, which sends them
		/// inside SetActive.
		/// </summary>
		public void SetActive (bool value) { active = value; }

		/// <summary>
		/// No Awake or OnEnable runs here; Engine awakes the behaviour at the next Frame, whereas
		/// Unity awakes it inside AddComponent on an active object.
		/// </summary>
		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			Attach (c);
			return c;
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public T GetComponent<T> () where T : class
		{
			foreach (Component c in components) {
				T found = c as T;
				if (found != null && !c.destroyed)
					return found;
			}
			return null;
		}

		public T[] GetComponents<T> () where T : class
		{
			var list = new List<T> ();
			foreach (Component c in components) {
				if (c is T && !c.destroyed)
					list.Add (c as T);
			}
			return list.ToArray ();
		}

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Camera camera { get { return GetComponent<Camera> (); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture> (); } }

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find (string name)
		{
			return Engine.ActiveObjects ().Find (go => go.name == name);
		}

		/// <summary>
		/// A tag that is not defined gives an empty array, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.ActiveObjects ().FindAll (go => go.tag == tag).ToArray ();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }

		public override string name {
			get { return owner.name; }
			set { owner.name = value; }
		}

		/// <summary>
		/// Read-only here; Unity also lets it be set.
		/// </summary>
		public string tag { get { return owner.tag; } }

		public T GetComponent<T> () where T : class { return owner.GetComponent<T> (); }
		public T[] GetComponents<T> () where T : class { return owner.GetComponents<T> (); }

		public Rigidbody2D rigidbody2D { get { return owner.rigidbody2D; } }
		public Collider2D collider2D { get { return owner.collider2D; } }
		public Renderer renderer { get { return owner.renderer; } }
		public AudioSource audio { get { return owner.audio; } }
		public Camera camera { get { return owner.camera; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: changing it sends no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Calls the parameterless method of that name after the given scaled time.</summary>
		public void Invoke (string methodName, float time)
		{
			Engine.Schedule (this, methodName, time);
		}
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		public Vector3 lossyScale {
			get { return parentTransform == null ? localScl : Vector3.Scale (parentTransform.lossyScale, localScl); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 position {
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint (localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint (value); }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}

		public Vector3 localEulerAngles {
			get { return localRot.eulerAngles; }
			set { localRot = Quaternion.Euler (value); }
		}

		public Vector3 TransformPoint (Vector3 p)
		{
			return position + rotation * Vector3.Scale (lossyScale, p);
		}

		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 d = Quaternion.Inverse (rotation) * (p - position);
			return Divide (d, lossyScale);
		}

		/// <summary>Divides each component, giving 0 where the divisor is 0.</summary>
		static Vector3 Divide (Vector3 a, Vector3 b)
		{
			return new Vector3 (b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		public Transform parent {
			get { return parentTransform; }
			set { SetParent (value); }
		}

		public void SetParent (Transform parent) { SetParent (parent, true); }

		public void SetParent (Transform parent, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (parentTransform != null)
				parentTransform.children.Remove (this);
			parentTransform = parent;
			if (parent != null)
				parent.children.Add (this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				localScl = Divide (scale, parent == null ? Vector3.one : parent.lossyScale);
			}
		}

		/// <summary>The child of that name, active or not; a path such as "a/b" goes down.</summary>
		public Transform Find (string name)
		{
			Transform current = this;
			foreach (string part in name.Split ('/')) {
				current = current.children.Find (c => c.name == part && !c.destroyed);
				if (current == null)
					return null;
			}
			return current;
		}

		public IEnumerator GetEnumerator () { return new List<Transform> (children).GetEnumerator (); }
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// Three independent fields, unlike Unity, where setting one of them also changes the
		/// others.
		/// </summary>
		public Vector2 sizeDelta;
		public Vector2 offsetMin;
		public Vector2 offsetMax;

		public Vector2 anchoredPosition {
			get { return localPosition; }
			set { localPosition = new Vector3 (value.x, value.y, localPosition.z); }
		}

		/// <summary>
		/// Takes the pivot as centred and the size as sizeDelta; Unity uses the pivot, and the size
		/// equals sizeDelta only when the anchors coincide.
		/// </summary>
		public Rect rect { get { return new Rect (-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
	}
}
