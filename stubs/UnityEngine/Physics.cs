/*
 * Stand-in for Unity's 2D physics: bodies move by velocity, gravity and angular velocity; box
 * colliders report when they start or stop overlapping (collision or trigger messages, with one
 * contact along the axis of least overlap); a hinge carries its connected body. As in Unity, a
 * body rests on what it touches: it doesn't move further into a non-trigger collider that it
 * overlaps than that collider's body moves away, unless a hinge joins the two. Nothing more is
 * resolved: bodies don't bounce or push.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct ContactPoint2D
	{
		public Vector2 normal;
	}

	public class Collision2D
	{
		public Collider2D collider;
		public ContactPoint2D[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Rigidbody2D : Component
	{
		Vector2 v;
		public float angularVelocity;
		public float gravityScale = 1f;
		public bool isKinematic;
		public bool fixedAngle;
		public bool simulated = true;
		bool sleeping;

		public Vector2 velocity {
			get { return v; }
			set { v = value; sleeping = false; }
		}

		public Vector2 position {
			get { return transform.position; }
			set { transform.position = new Vector3 (value.x, value.y, transform.position.z); }
		}

		public float rotation {
			get { return transform.eulerAngles.z; }
			set { Vector3 e = transform.eulerAngles; transform.eulerAngles = new Vector3 (e.x, e.y, value); }
		}

		public void MovePosition (Vector2 to)
		{
			sleeping = false;
			position = to;
		}

		public void Sleep ()
		{
			sleeping = true;
		}

		internal bool Moves { get { return simulated && !isKinematic && !sleeping; } }

		internal void Accelerate (float dt)
		{
			if (Moves)
				v += Physics2D.gravity * gravityScale * dt;
		}

		internal void Step (float dt, List<Collider2D> colliders, List<HingeJoint2D> joints)
		{
			if (!Moves)
				return;
			v = Physics2D.Rest (this, v, colliders, joints);
			position += v * dt;
			if (!fixedAngle && angularVelocity != 0)
				rotation += angularVelocity * dt;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		public virtual Bounds bounds { get { return new Bounds (transform.position, Vector3.zero); } }

		public bool OverlapPoint (Vector2 point)
		{
			Bounds b = bounds;
			return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
		}

		internal Rigidbody2D attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody2D body = t.GetComponent<Rigidbody2D> ();
					if (body != null)
						return body;
				}
				return null;
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		public override Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				return new Bounds (transform.position, new Vector3 (Math.Abs (size.x * s.x), Math.Abs (size.y * s.y), 0));
			}
		}
	}

	public class HingeJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
		public Vector2 anchor;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2 (0, -9.81f);

		/// <summary>Pairs of colliders that overlap now, with the normal toward the first.</summary>
		internal static readonly Dictionary<KeyValuePair<Collider2D, Collider2D>, Vector2> contacts =
			new Dictionary<KeyValuePair<Collider2D, Collider2D>, Vector2> ();

		internal static void Step (float dt)
		{
			var bodies = new List<Rigidbody2D> ();
			var joints = new List<HingeJoint2D> ();
			var colliders = new List<Collider2D> ();
			foreach (GameObject go in Engine.ActiveObjects ()) {
				bodies.AddRange (go.GetComponents<Rigidbody2D> ());
				joints.AddRange (go.GetComponents<HingeJoint2D> ());
				foreach (Collider2D c in go.GetComponents<Collider2D> ()) {
					Rigidbody2D body = c.attachedRigidbody;
					if (c.enabled && (body == null || body.simulated))
						colliders.Add (c);
				}
			}
			foreach (Rigidbody2D body in bodies)
				body.Accelerate (dt);
			foreach (Rigidbody2D body in bodies)
				body.Step (dt, colliders, joints);
			foreach (HingeJoint2D joint in joints) {
				if (joint.connectedBody != null && joint.enabled)
					joint.connectedBody.position = joint.transform.TransformPoint (joint.anchor);
			}
			Detect (colliders);
		}

		/// <summary>Whether two boxes overlap; the normal toward the first lies along the axis of least overlap.</summary>
		static bool Overlap (Bounds ba, Bounds bb, out Vector2 normal)
		{
			float ox = Math.Min (ba.max.x, bb.max.x) - Math.Max (ba.min.x, bb.min.x);
			float oy = Math.Min (ba.max.y, bb.max.y) - Math.Max (ba.min.y, bb.min.y);
			normal = ox < oy
				? new Vector2 (ba.center.x >= bb.center.x ? 1 : -1, 0)
				: new Vector2 (0, ba.center.y >= bb.center.y ? 1 : -1);
			return ox > 0 && oy > 0;
		}

		/// <summary>
		/// The body's velocity, less its part along the normal into each non-trigger collider that one
		/// of its own overlaps, beyond the speed at which that collider's body moves away. Bodies that
		/// an enabled joint joins don't rest against each other.
		/// </summary>
		internal static Vector2 Rest (Rigidbody2D body, Vector2 v, List<Collider2D> colliders, List<HingeJoint2D> joints)
		{
			foreach (Collider2D own in colliders) {
				if (own.isTrigger || own.attachedRigidbody != body)
					continue;
				foreach (Collider2D other in colliders) {
					Rigidbody2D otherBody = other.attachedRigidbody;
					Vector2 normal;
					if (other.isTrigger || otherBody == body || !Overlap (own.bounds, other.bounds, out normal)
						|| otherBody != null && joints.Exists (j => j.enabled
							&& (j.connectedBody == body && j.GetComponent<Rigidbody2D> () == otherBody
								|| j.connectedBody == otherBody && j.GetComponent<Rigidbody2D> () == body)))
						continue;
					Vector2 away = otherBody != null && otherBody.Moves ? otherBody.velocity : Vector2.zero;
					float into = v.x * normal.x + v.y * normal.y;
					float least = Math.Min (0, away.x * normal.x + away.y * normal.y);
					if (into < least)
						v += normal * (least - into);
				}
			}
			return v;
		}

		static void Detect (List<Collider2D> colliders)
		{
			var now = new Dictionary<KeyValuePair<Collider2D, Collider2D>, Vector2> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders [i], b = colliders [j];
					if (a.gameObject == b.gameObject || (a.attachedRigidbody == null && b.attachedRigidbody == null))
						continue;
					Vector2 normal;
					if (!Overlap (a.bounds, b.bounds, out normal))
						continue;
					now [new KeyValuePair<Collider2D, Collider2D> (a, b)] = normal;
				}
			}
			foreach (var pair in new List<KeyValuePair<Collider2D, Collider2D>> (contacts.Keys)) {
				if (!now.ContainsKey (pair)) {
					Vector2 normal = contacts [pair];
					contacts.Remove (pair);
					Notify (pair.Key, pair.Value, normal, false);
				}
			}
			foreach (var entry in now) {
				if (!contacts.ContainsKey (entry.Key)) {
					contacts [entry.Key] = entry.Value;
					Notify (entry.Key.Key, entry.Key.Value, entry.Value, true);
				} else {
					contacts [entry.Key] = entry.Value;
				}
			}
		}

		static void Notify (Collider2D a, Collider2D b, Vector2 normal, bool enter)
		{
			if (a.isTrigger || b.isTrigger) {
				string message = enter ? "OnTriggerEnter2D" : "OnTriggerExit2D";
				Engine.SendMessage (a.gameObject, message, b);
				Engine.SendMessage (b.gameObject, message, a);
			} else {
				string message = enter ? "OnCollisionEnter2D" : "OnCollisionExit2D";
				Engine.SendMessage (a.gameObject, message, Collision (b, normal));
				Engine.SendMessage (b.gameObject, message, Collision (a, -normal));
			}
		}

		static Collision2D Collision (Collider2D other, Vector2 normal)
		{
			return new Collision2D {
				collider = other,
				contacts = new[] { new ContactPoint2D { normal = normal } }
			};
		}
	}
}
