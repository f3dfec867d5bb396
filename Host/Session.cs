// Reads the player's lines: keys and pad controls held for a number of frames, or a click on an object.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using InControl;
using UnityEngine;

public class Session {

	public const float FrameTime = 1f / 60f;

	// Runs one line; false, with the reason on standard error, when the line was skipped.
	public bool Run (string line) {
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		// A click needs exactly two words. GameObject.Find sees only active objects.
		if (words.Length == 2 && words[0] == "click") {
			GameObject target = GameObject.Find(words[1]);
			if (target == null)
				return Skip("no active object is named " + words[1]);
			target.SendMessage("OnClick");
			// The click is followed by one frame with no keys or pad controls, so nothing held
			// before stays held.
			Frames(1, new List<KeyCode>(), new List<Action>());
			return true;
		}

		// A leading number is the frame count, unless it stands alone as a key ("7").
		int count = 1, first = 0;
		KeyCode key;
		// "30 RightArrow" holds RightArrow for 30 frames. "99999999999" fails int.TryParse, is
		// then tried as a key, and is skipped.
		if (words.Length > 0 && int.TryParse(words[0], out count) && (words.Length > 1 || !Key(words[0], out key)))
			first = 1;
		else
			count = 1;
		List<KeyCode> keys = new List<KeyCode>();
		List<Action> pads = new List<Action>();
		for (int i = first; i < words.Length; i++) {
			// The pad form is tried before keys.
			Action pad = Pad(words[i]);
			if (pad != null)
				pads.Add(pad);
			else if (Key(words[i], out key))
				keys.Add(key);
			else
				return Skip("unknown word " + words[i]);
		}
		Frames(count, keys, pads);
		return true;
	}

	static bool Skip (string reason) {
		Console.Error.WriteLine(reason + ": line skipped");
		return false;
	}

	static bool Key (string word, out KeyCode key) {
		key = default(KeyCode);
		try {
			key = Input.ParseKey(word);
		}
		catch (Exception e) when (e is ArgumentException || e is OverflowException) {
			return false;
		}
		// A word of two or more characters must start with a letter, so "13" is never a key, while
		// "7" can be.
		return Enum.IsDefined(typeof(KeyCode), key) && (word.Length == 1 || char.IsLetter(word[0]));
	}

	// padP:Control holds a control of pad P; padP:Direction=x,y and padP:RightStick=x,y tilt its sticks.
	static Action Pad (string word) {
		// Only pads 0 to 9 can be named. "1.2.3" matches here but fails float.TryParse, so the
		// word is unknown.
		Match m = Regex.Match(word, @"^pad(\d):(\w+)(?:=(-?[\d.]+),(-?[\d.]+))?$");
		FieldInfo field = m.Success ? typeof(InputDevice).GetField(m.Groups[2].Value) : null;
		int index = m.Success ? int.Parse(m.Groups[1].Value) : 0;
		// A button given a value, or a stick without one, gives null.
		if (field != null && field.FieldType == typeof(InputControl) && !m.Groups[3].Success)
			return () => ((InputControl)field.GetValue(Device(index))).SetState(true);
		float x, y;
		if (field != null && field.FieldType == typeof(TwoAxisInputControl) && m.Groups[3].Success
			&& float.TryParse(m.Groups[3].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			&& float.TryParse(m.Groups[4].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
			Vector2 v = new Vector2(x, y);
			return () => ((TwoAxisInputControl)field.GetValue(Device(index))).Vector = v;
		}
		return null;
	}

	// Pad P is attached, with those before it, the first time it is named.
	static InputDevice Device (int index) {
		// Naming pad1 first also attaches pad0, so the index matches the list position.
		while (InputManager.Devices.Count <= index)
			InputManager.AttachDevice(new InputDevice());
		return InputManager.Devices[index];
	}

	// Each frame: the keys held and the pads' states are set, InControl updates, then the frame runs.
	static void Frames (int count, List<KeyCode> keys, List<Action> pads) {
		// Every control is cleared at the start of each line, so nothing held carries over between
		// lines. Every public field of InputDevice must be one of these two control types, or the
		// cast fails.
		foreach (InputDevice device in InputManager.Devices) {
			foreach (FieldInfo f in typeof(InputDevice).GetFields()) {
				if (f.GetValue(device) is InputControl)
					((InputControl)f.GetValue(device)).SetState(false);
				else
					((TwoAxisInputControl)f.GetValue(device)).Vector = Vector2.zero;
			}
		}
		foreach (Action pad in pads)
			pad();
		// The same keys are held for all count frames.
		Input.SetKeys(keys);
		for (int i = 0; i < count; i++) {
			// InControl updates before each step, so WasPressed is true only in the first frame of
			// a line.
			InputManager.Update();
			Engine.Step(FrameTime);
		}
	}
}
