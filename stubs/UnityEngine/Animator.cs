// Stand-in for Unity's Animator: the host gives it the states and transitions that an animator controller holds.
using System.Collections.Generic;

namespace UnityEngine {

	public struct AnimatorStateInfo {
		internal string name;

		public int nameHash { get { return Animator.StringToHash("Base." + name); } }

		public bool IsName (string n) {
			return n == name || n == "Base." + name;
		}
	}

	public class Animator : Behaviour {

		class State {
			public string name;
			public Sprite[] frames;
			public float frameRate;
			public bool loop;
			public string next;
		}

		class Transition {
			public string from, to, parameter;
			public bool value, trigger;
		}

		public float speed = 1f;
		List<State> states = new List<State>();
		List<Transition> transitions = new List<Transition>();
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		HashSet<string> triggers = new HashSet<string>();
		State current;
		float time;

		// A one-shot state (loop false) goes on to next when it ends, by default to the first state.
		public void AddState (string name, Sprite[] frames, float frameRate, bool loop, string next = null) {
			states.Add(new State { name = name, frames = frames, frameRate = frameRate, loop = loop, next = next });
			if (current == null)
				current = states[0];
		}

		// From null is from any state; the transition is taken while the bool parameter has that value.
		public void AddTransition (string from, string to, string parameter, bool value) {
			transitions.Add(new Transition { from = from, to = to, parameter = parameter, value = value });
		}

		// Taken when the trigger is set, which uses it up.
		public void AddTriggerTransition (string from, string to, string trigger) {
			transitions.Add(new Transition { from = from, to = to, parameter = trigger, trigger = true });
		}

		public static int StringToHash (string name) {
			unchecked {
				int hash = (int)2166136261;
				foreach (char c in name)
					hash = (hash ^ c) * 16777619;
				return hash;
			}
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer) {
			return new AnimatorStateInfo { name = current == null ? "" : current.name };
		}

		public void Play (string name) {
			if (current == null || current.name != name)
				Switch(states.Find(s => s.name == name), 0f);
		}

		public void Play (string name, int layer, float normalizedTime) {
			Switch(states.Find(s => s.name == name), normalizedTime);
		}

		public void Play (int hash) {
			State state = states.Find(s => StringToHash("Base." + s.name) == hash || StringToHash(s.name) == hash);
			if (state != null)
				Play(state.name);
		}

		public bool GetBool (string name) {
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}

		public void SetBool (string name, bool value) {
			bools[name] = value;
		}

		public void SetTrigger (string name) {
			triggers.Add(name);
		}

		void Switch (State state, float normalizedTime) {
			if (state == null)
				return;
			current = state;
			time = normalizedTime * state.frames.Length / state.frameRate;
		}

		// Run after Update: time goes on, transitions are followed, one-shots end, the sprite shows the frame.
		internal void Advance (float dt) {
			if (!enabled || current == null)
				return;
			time += dt * speed;
			foreach (Transition t in transitions) {
				if ((t.from != null && t.from != current.name) || (t.from == null && !t.trigger && t.to == current.name))
					continue;
				if (t.trigger ? triggers.Remove(t.parameter) : GetBool(t.parameter) == t.value) {
					Switch(states.Find(s => s.name == t.to), 0f);
					break;
				}
			}
			if (!current.loop && time * current.frameRate >= current.frames.Length)
				Switch(states.Find(s => s.name == current.next) ?? states[0], 0f);
			SpriteRenderer renderer = GetComponent<SpriteRenderer>();
			if (renderer != null && current.frames.Length > 0)
				renderer.sprite = current.frames[(int)(time * current.frameRate) % current.frames.Length];
		}

		internal override Component Copy () {
			Animator copy = (Animator)base.Copy();
			copy.bools = new Dictionary<string, bool>(bools);
			copy.triggers = new HashSet<string>(triggers);
			return copy;
		}
	}
}
