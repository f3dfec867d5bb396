// What the screen shows, as text: printed after each line the player types.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Report {

	/// <summary>
	/// Sections are printed in a fixed order: the level and frame header, then the UI text lines,
	/// one block per fighter, the camera, and the tutorial flags.
	/// </summary>
	public static string Screen () {
		StringBuilder s = new StringBuilder();
		s.AppendFormat("== {0}, frame {1}\n", Application.loadedLevelName, Engine.frameCount);
		List<string> labels = new List<string>(), bars = new List<string>();
		// Labels whose parent holds an EnergyBarScript are left out here, because each one is
		// printed next to its bar below.
		foreach (UILabel label in Object.FindObjectsOfType<UILabel>())
			if (label.transform.parent == null || label.transform.parent.GetComponent<EnergyBarScript>() == null)
				labels.Add(label.text);
		foreach (UIProgressBar bar in Object.FindObjectsOfType<UIProgressBar>()) {
			// Each progress bar is expected to sit under an EnergyBarScript parent that also has a
			// UILabel child, as Scenes.Hud builds them. The label is found depth first among the
			// parent's children, so the Label child made before Bar is the one read. playerNumber
			// 0 prints as P1.
			EnergyBarScript energy = bar.transform.parent.GetComponent<EnergyBarScript>();
			bars.Add(string.Format("P{0} {1} {2:F2}", energy.playerNumber + 1, bar.transform.parent.GetComponentInChildren<UILabel>().text, bar.value));
		}
		Line(s, "labels", labels);
		Line(s, "bars", bars);
		Line(s, "texts", Object.FindObjectsOfType<TextMesh>().Select(t => t.text));
		Line(s, "gui", GUI.labels.Concat(GUI.textures.Select(t => "texture " + t.width + "x" + t.height)));
		Line(s, "sounds", AudioSource.started.Select(a => a.clip.name + (a.loop ? " (loop)" : "")));
		// Clearing the list after reading it makes each started sound appear once, on the screen
		// right after the step that played it.
		AudioSource.started.Clear();

		// Sorting by playerIndex prints P1 before P2, whatever order the fighters were made in.
		foreach (Fighter f in Object.FindObjectsOfType<Fighter>().OrderBy(f => f.playerIndex)) {
			s.AppendFormat("P{0} {1} at {2} facing {3}, HP {4:F1}{5}\n", f.playerIndex + 1,
				Assets.DrunkanState(f.GetComponent<Animator>()), (Vector2)f.transform.position,
				f.transform.localScale.x > 0 ? "right" : "left", f.currentHP, f.GetComponent<SpriteRenderer>().color == Color.gray ? ", shielded" : "");
			Line(s, "   runes", f.GetComponentsInChildren<Rune>().Select(r => string.Format("{0} {1} {2:F2}{3}",
				r.GetName(), r.active ? "active" : "resting", r.GetEnergy(), r.inShield ? " in shield" : "")));
		}
		if (Camera.main != null)
			s.AppendFormat("camera at {0} size {1:F2}\n", (Vector2)Camera.main.transform.position, Camera.main.orthographicSize);
		GameObject tutorial = GameObject.Find("Tutorial");
		if (tutorial != null)
			Line(s, "tutorial", typeof(Tutorial).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(field => (bool)field.GetValue(tutorial.GetComponent<Tutorial>()))
				.Select(field => field.Name.Replace("pressing", "")));
		return s.ToString();
	}

	static void Line (StringBuilder s, string title, IEnumerable<string> items) {
		// An empty sequence prints no line at all, not even its title.
		if (items.Any())
			s.Append(title).Append(": ").Append(string.Join(" | ", items)).Append('\n');
	}
}
