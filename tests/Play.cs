// Drives the game as the Host does: its scene builders, lines of keys, clicks.
using System.Linq;
using InControl;
using UnityEngine;
using Xunit;

// The stand-in engine is one static world: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Holds one session for every test, so each test has to start with Level to clear what earlier
/// tests left.
/// </summary>
public static class Play {

	static readonly Session session = new Session();

	// Loads a level fresh, with these rune sets chosen and no pads, and runs its first frame.
	public static void Level (string level, string p1 = "Speed", string p2 = "Speed") {
		Scenes.Register();
		// Drops pads a previous test added, so keys alone drive the fighters.
		InputManager.Devices.Clear();
		PlayerPrefs.SetString("ChosenRuneSetP1", p1);
		PlayerPrefs.SetString("ChosenRuneSetP2", p2);
		// Tests such as the pillarbox one change the resolution, so each level starts again at
		// 16:9.
		Screen.SetResolution(1280, 720, false);
		AudioSource.started.Clear();
		Engine.LoadLevel(level);
		Run("");
	}

	public static void Run (params string[] lines) {
		// The line itself is the failure message, so a failed run names the line that failed.
		foreach (string line in lines)
			Assert.True(session.Run(line), line);
	}

	public static Drunkan Fighter (int playerIndex) {
		// First throws if no fighter has this index.
		return Object.FindObjectsOfType<Drunkan>().First(d => d.playerIndex == playerIndex);
	}

	public static string State (Fighter fighter) {
		return Assets.DrunkanState(fighter.GetComponent<Animator>());
	}

	public static Rune[] Runes (Fighter fighter) {
		return fighter.GetComponentInChildren<RuneSet>().GetRunes();
	}
}
