// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// only what the game and the host call. Engine.cs runs the frames that bring them to life.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static Object Instantiate (Object original) {
			// Both overloads cast to GameObject, so in this stub a component or asset passed in
			// throws. Unity clones any Object and, for a component, returns the component's copy.
			return Engine.Clone((GameObject)original);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = Engine.Clone((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy (Object obj) {
			Destroy(obj, 0f);
		}

		public static void Destroy (Object obj, float delay) {
			if (Engine.Alive(obj))
				Engine.doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		public static T[] FindObjectsOfType<T> () where T : Component {
			return Engine.Live<T>().ToArray();
		}

		// A destroyed object compares as null, as in Unity.
		public static bool operator == (Object a, Object b) {
			bool aLive = Engine.Alive(a), bLive = Engine.Alive(b);
			return aLive && bLive ? ReferenceEquals(a, b) : aLive == bLive;
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return Engine.Alive(o); }

		public override bool Equals (object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode () { return base.GetHashCode(); }
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		bool selfActive = true;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject (string name, params Type[] types) {
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Engine.objects.Add(this);
			foreach (Type type in types)
				AddComponent(type);
		}

		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy { get { return selfActive && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive (bool value) {
			// In this stub only the flag changes, while Unity also sends OnEnable or OnDisable to
			// the object's scripts.
			selfActive = value;
		}

		internal Component Attach (Component c) {
			c.owner = this;
			c.order = Engine.nextOrder++;
			components.Add(c);
			return c;
		}

		public Component AddComponent (Type type) {
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			c.Attached();
			return c;
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T> () where T : class {
			foreach (Component c in components)
				if (c is T)
					return c as T;
			return null;
		}

		public Component GetComponentInChildren (Type type) {
			List<Component> found = new List<Component>();
			Collect(type, found);
			return found.Count > 0 ? found[0] : null;
		}

		public T GetComponentInChildren<T> () where T : Component {
			return (T)GetComponentInChildren(typeof(T));
		}

		public T[] GetComponentsInChildren<T> () where T : Component {
			List<Component> found = new List<Component>();
			Collect(typeof(T), found);
			return found.ConvertAll(c => (T)c).ToArray();
		}

		// This object's and its active children's components of a type, depth first.
		void Collect (Type type, List<Component> found) {
			// This object's own components are collected even when it is inactive. Unity's
			// GetComponentInChildren and GetComponentsInChildren skip inactive objects by default.
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					found.Add(c);
			foreach (Transform child in transform.children)
				if (child.gameObject.selfActive)
					child.gameObject.Collect(type, found);
		}

		public void SendMessage (string methodName, object value = null) {
			// A message with no matching method is ignored here. Unity's default SendMessage logs
			// an error when no receiver is found.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour)
					Engine.Send(c, methodName, value);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public static GameObject Find (string name) {
			foreach (GameObject o in Engine.objects)
				if (o.name == name && o.activeInHierarchy)
					return o;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		internal GameObject owner;
		internal int order;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public bool active { get { return owner.active; } set { owner.active = value; } }

		public T GetComponent<T> () where T : class { return owner.GetComponent<T>(); }
		public Component GetComponentInChildren (Type type) { return owner.GetComponentInChildren(type); }
		public T GetComponentInChildren<T> () where T : Component { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T> () where T : Component { return owner.GetComponentsInChildren<T>(); }
		public void SendMessage (string methodName, object value = null) { owner.SendMessage(methodName, value); }

		public Renderer renderer { get { return owner.renderer; } }
		public Camera camera { get { return owner.camera; } }
		public Rigidbody2D rigidbody2D { get { return owner.rigidbody2D; } }

		// Called once the component is on its object.
		internal virtual void Attached () {
		}

		// The copy Instantiate puts on the clone; components with state of their own copy it too.
		internal virtual Component Copy () {
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}
}
