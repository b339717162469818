// Stand-in for Unity's engine (UnityEngine): plain physics. A Rigidbody integrates its velocity; colliders
// are axis-aligned boxes; a solid collider of a rigidbody that overlaps another solid collider is pushed out
// along the axis of least overlap and loses its velocity along it. Plain code, not Unity's.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true, isKinematic, detectCollisions = true;

		/// <summary>Torque about the body's own axes, as over one step, on a unit box of mass 1; spin is capped at
		/// 7 rad/s.</summary>
		public void AddRelativeTorque(Vector3 torque)
		{
			angularVelocity += transform.rotation * torque * (6 * Scene.FixedStep);
			if (angularVelocity.magnitude > 7) angularVelocity = angularVelocity.normalized * 7;
		}
		/// <summary>
		/// Empty here, since no body in this stub ever sleeps; Unity's WakeUp forces a sleeping
		/// rigidbody awake.
		/// </summary>
		public void WakeUp() { }
	}

	/// <summary>Pushes its rigidbody as an acceleration.</summary>
	public sealed class ConstantForce : Behaviour
	{
		public Vector3 force;
	}

	public abstract class Collider : Behaviour
	{
		public bool isTrigger;

		/// <summary>The rigidbody of this object or of the nearest parent that has one.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.rigidbody != null) return t.gameObject.rigidbody;
				return null;
			}
		}
		internal abstract void Bounds(out Vector3 min, out Vector3 max);
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			// The transform's rotation is ignored, so the box keeps its world axes however the
			// object turns, unlike Unity's BoxCollider, which turns with its object.
			Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(s, center);
			Vector3 half = new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)) / 2;
			min = c - half;
			max = c + half;
		}
	}

	public sealed class Collision
	{
		public GameObject gameObject { get { return collider.gameObject; } }
		public Collider collider;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		const float Touching = 0.01f;
		static readonly HashSet<long> ignored = new HashSet<long>();
		static Dictionary<long, Collider[]> contacts = new Dictionary<long, Collider[]>();
		static Dictionary<long, Collider[]> triggers = new Dictionary<long, Collider[]>();

		public static void IgnoreCollision(Collider a, Collider b) { ignored.Add(Key(a, b)); }

		internal static void Reset()
		{
			gravity = new Vector3(0, -9.81f, 0);
			ignored.Clear();
			contacts.Clear();
			triggers.Clear();
		}

		static long Key(Collider a, Collider b) { return a.id < b.id ? (long)a.id << 32 | (uint)b.id : (long)b.id << 32 | (uint)a.id; }

		internal static void Step(float dt)
		{
			List<GameObject> live = Scene.Live().ToList();
			foreach (Rigidbody body in live.Select(go => go.rigidbody).Where(b => b != null && !b.isKinematic))
			{
				Vector3 accel = body.useGravity ? gravity : Vector3.zero;
				ConstantForce push = body.constantForce;
				if (push != null && push.enabled) accel += push.force;
				body.velocity += accel * dt;
				body.transform.position += body.velocity * dt;
				if (body.angularVelocity.magnitude > 0)
					body.transform.rotation = Quaternion.AngleAxis(body.angularVelocity.magnitude * dt * Mathf.Rad2Deg, body.angularVelocity) * body.transform.rotation;
			}

			List<Collider> all = new List<Collider>();
			foreach (GameObject go in live)
				foreach (Collider c in go.components.OfType<Collider>())
				{
					Rigidbody rb = c.attachedRigidbody;
					if (c.enabled && (rb == null || rb.detectCollisions)) all.Add(c);
				}
			Dictionary<long, Collider[]> nowContacts = new Dictionary<long, Collider[]>(), nowTriggers = new Dictionary<long, Collider[]>();
			foreach (Collider a in all)
			{
				Rigidbody body = a.attachedRigidbody;
				if (body == null) continue;
				foreach (Collider b in all)
				{
					if (b == a || b.attachedRigidbody == body || ignored.Contains(Key(a, b))) continue;
					long key = Key(a, b);
					Vector3 aMin, aMax, bMin, bMax;
					a.Bounds(out aMin, out aMax);
					b.Bounds(out bMin, out bMax);
					int axis = 0;
					float least = float.MaxValue;
					for (int i = 0; i < 3; i++)
					{
						float overlap = Math.Min(aMax[i] - bMin[i], bMax[i] - aMin[i]);
						if (overlap < least) { least = overlap; axis = i; }
					}
					if (a.isTrigger || b.isTrigger)
					{
						if (least > 0) nowTriggers[key] = new[] { a, b };
						continue;
					}
					if (least < -Touching || body.isKinematic) continue;
					nowContacts[key] = new[] { a, b };
					if (least <= 0) continue;
					float direction = (aMin[axis] + aMax[axis]) >= (bMin[axis] + bMax[axis]) ? 1 : -1;
					Vector3 move = Vector3.zero, v = body.velocity;
					move[axis] = least * direction;
					body.transform.position += move;
					if (v[axis] * direction < 0) { v[axis] = 0; body.velocity = v; }
				}
			}
			// No OnTriggerStay is sent here, unlike Unity, which sends it for each physics step an
			// overlap lasts.
			Report(triggers, nowTriggers, "OnTriggerEnter", null, "OnTriggerExit");
			Report(contacts, nowContacts, "OnCollisionEnter", "OnCollisionStay", "OnCollisionExit");
			triggers = nowTriggers;
			contacts = nowContacts;
		}

		static void Report(Dictionary<long, Collider[]> before, Dictionary<long, Collider[]> now, string enter, string stay, string exit)
		{
			foreach (KeyValuePair<long, Collider[]> pair in now)
			{
				string message = before.ContainsKey(pair.Key) ? stay : enter;
				if (message != null) Tell(pair.Value[0], pair.Value[1], message);
			}
			foreach (KeyValuePair<long, Collider[]> pair in before)
				if (!now.ContainsKey(pair.Key) && pair.Value.All(c => c != null && c.gameObject.activeSelf)) Tell(pair.Value[0], pair.Value[1], exit);
		}

		/// <summary>Both sides hear of it, each with the other's collider (or Collision): the collider's object,
		/// and its rigidbody's object where that is another.</summary>
		static void Tell(Collider a, Collider b, string message)
		{
			bool trigger = message.StartsWith("OnTrigger");
			foreach (Collider[] side in new[] { new[] { a, b }, new[] { b, a } })
			{
				object arg = trigger ? (object)side[1] : new Collision { collider = side[1] };
				GameObject own = side[0].gameObject;
				Rigidbody rb = side[0].attachedRigidbody;
				own.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
				if (rb != null && rb.gameObject != own) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
