// Stand-in for Unity's 2D physics, kept plain: bodies fall and are pushed out of static boxes,
// and touching boxes send OnCollisionEnter2D and OnTriggerEnter2D once when they start to touch.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1f;
		public float gravityScale = 1f;
		public float drag;
		Vector2 force;

		public void AddForce (Vector2 f, ForceMode2D mode = ForceMode2D.Force) {
			if (mode == ForceMode2D.Impulse)
				velocity += f / mass;
			else
				force += f;
		}

		internal void Integrate (float dt) {
			velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
			velocity = velocity * (1f / (1f + drag * dt));
			force = Vector2.zero;
			transform.position += (Vector3)(velocity * dt);
		}
	}

	public class Collider2D : Component {
		public bool isTrigger;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		// The nearest body up the parents.
		internal Rigidbody2D attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody2D body = t.GetComponent<Rigidbody2D>();
					if (body != null)
						return body;
				}
				return null;
			}
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1f, 1f);
		public Vector2 offset;

		/// <summary>
		/// Rotation is left out of these bounds in this stub, unlike Unity, whose bounds enclose
		/// the rotated box.
		/// </summary>
		public override Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				Vector3 center = transform.position + Vector3.Scale(offset, s);
				return new Bounds(center, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0f));
			}
		}

		// Added to an object with a sprite, the box takes the sprite's bounds.
		internal override void Attached () {
			SpriteRenderer sprite = GetComponent<SpriteRenderer>();
			if (sprite != null && sprite.sprite != null) {
				size = sprite.sprite.bounds.size;
				offset = sprite.sprite.bounds.center;
			}
		}
	}

	public class Collision2D {
		public GameObject gameObject;
		public Transform transform;
		public Collider2D collider;
	}

	public static class Physics2D {
		public static Vector2 gravity = new Vector2(0f, -9.81f);
		static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();
		const float contact = 1e-3f;

		internal static void Step (float dt) {
			foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>())
				body.Integrate(dt);

			List<Collider2D> colliders = Engine.Live<Collider2D>();
			Rigidbody2D[] bodies = colliders.ConvertAll(c => c.attachedRigidbody).ToArray();
			for (int i = 0; i < colliders.Count; i++) {
				if (colliders[i].isTrigger || bodies[i] == null)
					continue;
				// Bodies are pushed out only of colliders that have no body, so two bodies pass
				// through each other in this stub, unlike Unity, where dynamic bodies collide with
				// one another.
				for (int j = 0; j < colliders.Count; j++)
					if (!colliders[j].isTrigger && bodies[j] == null)
						PushOut(colliders[i], colliders[j], bodies[i]);
			}

			// Bounds after the bodies were pushed out.
			Bounds[] boxes = colliders.ConvertAll(c => c.bounds).ToArray();
			HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
			List<Action> messages = new List<Action>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D ca = colliders[i], cb = colliders[j];
					if ((bodies[i] == null && bodies[j] == null) || bodies[i] == bodies[j] || !Touch(boxes[i], boxes[j]))
						continue;
					Tuple<Collider2D, Collider2D> pair = Tuple.Create(ca, cb);
					now.Add(pair);
					if (touching.Contains(pair))
						continue;
					// Only the enter messages are sent in this stub; Unity also sends
					// OnCollisionStay2D, OnCollisionExit2D, OnTriggerStay2D and OnTriggerExit2D.
					if (ca.isTrigger || cb.isTrigger) {
						messages.Add(() => Deliver(ca, cb, "OnTriggerEnter2D", cb));
						messages.Add(() => Deliver(cb, ca, "OnTriggerEnter2D", ca));
					}
					else {
						messages.Add(() => Deliver(ca, cb, "OnCollisionEnter2D", new Collision2D { gameObject = cb.gameObject, transform = cb.transform, collider = cb }));
						messages.Add(() => Deliver(cb, ca, "OnCollisionEnter2D", new Collision2D { gameObject = ca.gameObject, transform = ca.transform, collider = ca }));
					}
				}
			}
			touching = now;
			foreach (Action message in messages)
				message();
		}

		static void Deliver (Collider2D self, Collider2D other, string message, object value) {
			if (self && other && self.gameObject.activeInHierarchy)
				self.gameObject.SendMessage(message, value);
		}

		static bool Touch (Bounds a, Bounds b) {
			return a.min.x <= b.max.x + contact && b.min.x <= a.max.x + contact && a.min.y <= b.max.y + contact && b.min.y <= a.max.y + contact;
		}

		// Pushes the body out along the shallower axis and stops it on that axis.
		static void PushOut (Collider2D moving, Collider2D wall, Rigidbody2D body) {
			Bounds a = moving.bounds, b = wall.bounds;
			float dx = Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x);
			float dy = Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y);
			if (dx <= 0f || dy <= 0f)
				return;
			if (dx < dy) {
				body.transform.position += new Vector3(a.center.x < b.center.x ? -dx : dx, 0f, 0f);
				body.velocity = new Vector2(0f, body.velocity.y);
			}
			else {
				body.transform.position += new Vector3(0f, a.center.y < b.center.y ? -dy : dy, 0f);
				body.velocity = new Vector2(body.velocity.x, 0f);
			}
		}
	}
}
