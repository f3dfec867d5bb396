// Stand-in for Unity's player loop: the host registers levels and prefabs and calls Step once a frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		internal static int nextOrder;
		internal static string pendingLevel;
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static readonly Dictionary<Tuple<Type, string, Type>, MethodInfo> methods = new Dictionary<Tuple<Type, string, Type>, MethodInfo>();

		public static int frameCount { get; private set; }

		public static void RegisterLevel (string name, Action build) {
			levels[name] = build;
		}

		// Takes an object and its children out of the scene: it is never started, updated, found or unloaded, only cloned.
		public static GameObject Prefab (GameObject root) {
			objects.Remove(root);
			foreach (Transform child in root.transform)
				Prefab(child.gameObject);
			return root;
		}

		public static void Step (float deltaTime) {
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.NextFrame();

			// Objects made during a Start start in the same frame.
			List<MonoBehaviour> waiting;
			while ((waiting = Live<MonoBehaviour>().FindAll(b => !b.started && b.enabled)).Count > 0) {
				foreach (MonoBehaviour b in waiting) {
					if (Running(b, false)) {
						b.started = true;
						Send(b, "Start", null);
					}
				}
			}
			Broadcast("FixedUpdate");
			Physics2D.Step(deltaTime);
			Broadcast("Update");
			foreach (Animator animator in Live<Animator>())
				animator.Advance(deltaTime);
			Broadcast("LateUpdate");
			GUI.labels.Clear();
			GUI.textures.Clear();
			Broadcast("OnGUI");
			RemoveDoomed();

			if (pendingLevel != null)
				LoadLevel(pendingLevel);
		}

		// Destroys every scene object and builds the level with the builder the host registered.
		public static void LoadLevel (string level) {
			pendingLevel = null;
			doomed.Clear();
			foreach (GameObject o in objects.ToArray())
				Remove(o);
			Application.loadedLevelName = level;
			levels[level]();
		}

		internal static bool Alive (Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		// The components of a type on the scene's active objects, in the order they were made.
		internal static List<T> Live<T> () where T : Component {
			List<T> found = new List<T>();
			foreach (GameObject o in objects)
				if (o.activeInHierarchy)
					foreach (Component c in o.components)
						if (c is T)
							found.Add((T)c);
			found.Sort((a, b) => a.order.CompareTo(b.order));
			return found;
		}

		static bool Running (MonoBehaviour b, bool started) {
			return !b.destroyed && b.enabled && b.started == started && b.gameObject.activeInHierarchy;
		}

		static void Broadcast (string message) {
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (Running(b, true))
					Send(b, message, null);
		}

		// Calls the most derived method of that name, at any access level, whose parameter takes the value.
		internal static void Send (Component target, string message, object value) {
			MethodInfo method = Find(target.GetType(), message, value);
			if (method == null)
				return;
			try {
				method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e) {
				// As in Unity, a script's exception is logged and the frame goes on.
				Console.Error.WriteLine(e.InnerException);
			}
		}

		static MethodInfo Find (Type type, string message, object value) {
			Tuple<Type, string, Type> key = Tuple.Create(type, message, value == null ? null : value.GetType());
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					ParameterInfo[] p = m.GetParameters();
					if (m.Name == message && (value == null ? p.Length == 0 : p.Length == 1 && p[0].ParameterType.IsInstanceOfType(value))) {
						found = m;
						break;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		static void RemoveDoomed () {
			foreach (KeyValuePair<Object, float> d in doomed.ToArray()) {
				if (d.Value > Time.time + 1e-4f)
					continue;
				doomed.Remove(d);
				if (d.Key is GameObject)
					Remove((GameObject)d.Key);
				else if (d.Key is Component) {
					Component c = (Component)d.Key;
					c.owner.components.Remove(c);
					c.destroyed = true;
				}
			}
		}

		static void Remove (GameObject o) {
			foreach (Transform child in o.transform)
				Remove(child.gameObject);
			o.transform.SetParent(null);
			objects.Remove(o);
			o.destroyed = true;
			foreach (Component c in o.components)
				c.destroyed = true;
		}

		// Clones an object with its components (their fields copied) and children into the scene.
		internal static GameObject Clone (GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (Object o in map.Values)
				if (o is Component && !(o is Transform))
					Remap((Component)o, map);
			return copy;
		}

		static GameObject CloneTree (GameObject original, GameObject parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.SetActive(original.activeSelf);
			map[original] = copy;
			map[original.transform] = copy.transform;
			if (parent != null)
				copy.transform.SetParent(parent.transform);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components) {
				if (c is Transform)
					continue;
				Component clone = copy.Attach(c.Copy());
				if (clone is MonoBehaviour)
					((MonoBehaviour)clone).started = false;
				map[c] = clone;
			}
			foreach (Transform child in original.transform)
				CloneTree(child.gameObject, copy, map);
			return copy;
		}

		// References to the original's own objects point at their clones, as in Unity.
		static void Remap (Component c, Dictionary<Object, Object> map) {
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					Object value = f.GetValue(c) as Object;
					Object clone;
					if (!ReferenceEquals(value, null) && map.TryGetValue(value, out clone))
						f.SetValue(c, clone);
				}
			}
		}
	}
}
