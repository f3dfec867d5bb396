// The assets a Unity project keeps in its Resources folder and prefabs, built in code: blank art and sounds,
// the rune sets, the projectiles, and Drunkan's animation states.
using System;
using System.Linq;
using UnityEngine;

public static class Assets {

	/// <summary>
	/// A sprite of 100 pixels spans one unit; it is the default pixelsPerUnit and turns projectile
	/// sizes into pixel counts.
	/// </summary>
	public const int PixelsToUnits = 100;

	// Drunkan's states and their frame counts.
	public static readonly string[] DrunkanStates = {
		"Idle", "Walk", "Jump", "JumpEnd", "Crouch", "Hit", "Hit2", "Knockdown", "BBNeutral1", "BBNeutral2",
		"BBNeutral3", "BBDown", "BBAirDown", "BBForward", "BBUp", "RB", "DashForward", "DashBack"
	};
	/// <summary>
	/// Read by index alongside DrunkanStates (18 entries each), so a state added there needs its
	/// count at the same position here.
	/// </summary>
	static readonly int[] DrunkanFrames = { 2, 4, 2, 2, 1, 3, 3, 6, 4, 4, 5, 5, 4, 5, 5, 5, 3, 3 };

	/// <summary>
	/// Null until Register runs.
	/// </summary>
	public static GameObject characterBox, attackBox, shield, booze, wave, barrel;
	public static Sprite smashSprite;
	public static AudioClip menuTheme, levelTheme, levelAmbience, glassSmash;

	// The name of the state Drunkan's animator is in.
	public static string DrunkanState (Animator animator) {
		// Gives null when the animator is in none of these states; IsName matches the bare name or
		// the one prefixed with "Base.".
		return DrunkanStates.FirstOrDefault(s => animator.GetCurrentAnimatorStateInfo(0).IsName(s));
	}

	public static Sprite Blank (string name, int width, int height, Vector2 pivot, float pixelsPerUnit = PixelsToUnits) {
		// The sprite covers the whole blank texture; pivot is a fraction of its size, so (.5, 0)
		// is the bottom centre.
		Sprite sprite = Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), pivot, pixelsPerUnit);
		sprite.name = name;
		return sprite;
	}

	static AudioClip Clip (string name, float seconds) {
		// Mono at 44100 Hz, the sample count truncated: 1.5 seconds gives 66150 samples.
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	static GameObject Prefab (string name, params Type[] components) {
		// Engine.Prefab takes the object and its children out of the scene, so prefabs are only
		// ever cloned.
		return Engine.Prefab(new GameObject(name, components));
	}

	static GameObject WithSprite (GameObject o, int width, int height, float pixelsPerUnit = PixelsToUnits) {
		o.AddComponent<SpriteRenderer>().sprite = Blank(o.name, width, height, new Vector2(.5f, .5f), pixelsPerUnit);
		return o;
	}

	public static void Register () {
		// Each name is the folder's last part, with "Rune" added for rune folders: "Runes/Speed"
		// gives "Sounds/Runes/Speed/SpeedRune" and "Jump" gives "Sounds/Jump/Jump".
		foreach (string folder in new[] { "Announcer/Title", "Jump", "Dialogue", "Attack", "Hit", "Runes/Speed", "Runes/Attack", "Runes/Defense", "Fart" }) {
			string name = folder.Replace("Announcer/", "").Replace("Runes/", "") + (folder.StartsWith("Runes/") ? "Rune" : "");
			// The title announcement lasts 1.5 seconds, every other sound .5.
			Resources.Register("Sounds/" + folder + "/" + name, Clip(name, folder == "Announcer/Title" ? 1.5f : .5f));
		}
		menuTheme = Clip("MenuTheme", 60f);
		levelTheme = Clip("LevelTheme", 60f);
		levelAmbience = Clip("LevelAmbience", 60f);
		glassSmash = Clip("GlassSmash", .5f);
		Resources.Register("Fonts/comic", new Font { name = "comic" });
		Resources.Register("Fighters/Anubis", Prefab("Anubis", typeof(Anubis)));

		// The hitbox prefabs: a 100 unit square that HitboxController scales down to each box.
		characterBox = WithSprite(Prefab("CharacterBox"), 100, 100, 1f);
		attackBox = WithSprite(Prefab("AttackBox", typeof(HitboxCollisionDetector)), 100, 100, 1f);
		// 50 x 200 pixels at 100 per unit make a shield half a unit wide and two tall.
		shield = WithSprite(Prefab("Shield", typeof(Shield)), 50, 200);
		// Bottom-centre pivot, one unit wide and two tall.
		smashSprite = Blank("Smash", 100, 200, new Vector2(.5f, 0f));

		// Booze and barrel fly at x speeds 8 and 6 and loop; the wave does not move and plays
		// once.
		booze = Projectile("Booze", 8f, new Vector2(.3f, .3f), true, "Fly");
		barrel = Projectile("Barrel", 6f, new Vector2(.6f, .6f), true, "Fly");
		wave = Projectile("Wave", 0f, new Vector2(1f, .5f), false, "Wave");

		// All three sets share these three objects: every rune refers to the same prefabs.
		GameObject runeBase = WithSprite(Prefab("RuneBase"), 25, 25);
		GameObject runeGlow = WithSprite(Prefab("RuneGlow"), 25, 25);
		GameObject damageText = Prefab("DamageText", typeof(TextMesh));
		RuneSet("Speed", typeof(SpeedRune), runeBase, runeGlow, damageText);
		RuneSet("Defense", typeof(DefenseRune), runeBase, runeGlow, damageText);
		// The set named "Attack" is the one built around OffenseRune.
		RuneSet("Attack", typeof(OffenseRune), runeBase, runeGlow, damageText);
	}

	// Two runes of the set's own kind and one of each other kind.
	static void RuneSet (string name, Type kind, GameObject runeBase, GameObject runeGlow, GameObject damageText) {
		GameObject set = new GameObject(name);
		// Runes rest on a circle of radius .5 round the set.
		set.AddComponent<RuneSet>().radius = .5f;
		Type[] kinds = { typeof(SpeedRune), typeof(OffenseRune), typeof(DefenseRune) };
		// For SpeedRune this gives Speed, Speed, Offense, Defense; since RuneSet.Start numbers
		// runes in child order, the set's own two runes take slots 0 and 1.
		foreach (Type runeKind in new[] { kind, kind }.Concat(Array.FindAll(kinds, k => k != kind))) {
			GameObject o = new GameObject(runeKind.Name);
			o.transform.parent = set.transform;
			Rune rune = (Rune)o.AddComponent(runeKind);
			rune.runeBase = runeBase;
			rune.runeGlow = runeGlow;
			rune.damageText = damageText;
			o.AddComponent<ParticleSystem>();
			BoxCollider2D box = o.AddComponent<BoxCollider2D>();
			// A quarter unit square, the size of the 25 pixel rune sprite.
			box.size = new Vector2(.25f, .25f);
			box.isTrigger = true;
		}
		// Registered under "RuneSets/" plus the name, with the set and its runes out of the scene.
		Resources.Register("RuneSets/" + name, Engine.Prefab(set));
	}

	// A flying projectile loops its state; the wave plays once and goes to "Trash", where Projectile removes it.
	static GameObject Projectile (string name, float xSpeed, Vector2 size, bool loop, string state) {
		GameObject root = new GameObject(name, typeof(Projectile));
		root.GetComponent<Projectile>().xSpeed = xSpeed;
		// No gravity, so the projectile moves only as xSpeed drives it.
		root.AddComponent<Rigidbody2D>().gravityScale = 0f;
		root.AddComponent<BoxCollider2D>().size = size;
		GameObject art = new GameObject(name + "Art");
		art.transform.parent = root.transform;
		// Size in units becomes pixels: booze .3 gives 30 x 30, the wave 100 x 50.
		WithSprite(art, (int)(size.x * PixelsToUnits), (int)(size.y * PixelsToUnits));
		Animator animator = art.AddComponent<Animator>();
		// Four frames at 12 per second: the one-shot wave ends after a third of a second and goes
		// to "Trash".
		animator.AddState(state, Frames(state, 4, (int)(size.x * PixelsToUnits), (int)(size.y * PixelsToUnits), new Vector2(.5f, .5f)), 12f, loop, "Trash");
		animator.AddState("Trash", Frames("Trash", 1, 1, 1, new Vector2(.5f, .5f)), 12f, true);
		return Engine.Prefab(root);
	}

	static Sprite[] Frames (string state, int count, int width, int height, Vector2 pivot) {
		Sprite[] frames = new Sprite[count];
		for (int i = 0; i < count; i++)
			frames[i] = Blank(state + "_" + i, width, height, pivot);
		return frames;
	}

	// The animator controller's part: Drunkan's states, 100 x 200 pixel frames pivoted at the bottom centre.
	public static void AddDrunkanStates (Animator animator) {
		for (int i = 0; i < DrunkanStates.Length; i++) {
			string state = DrunkanStates[i];
			// Only these four loop; every other state plays once and returns to Idle.
			bool loop = state == "Idle" || state == "Walk" || state == "Jump" || state == "Crouch";
			animator.AddState(state, Frames(state, DrunkanFrames[i], 100, 200, new Vector2(.5f, 0f)), 12f, loop, "Idle");
		}
		// A null source means any state, so "hit" interrupts anything, while "hit2" only follows
		// Hit.
		animator.AddTriggerTransition(null, "Hit", "hit");
		animator.AddTriggerTransition("Hit", "Hit2", "hit2");
		animator.AddTriggerTransition(null, "Knockdown", "knockdown");
		// Bool parameters: "jump" true leaves Idle or Walk for Jump; "walk" and "crouching" switch
		// Idle to their state when true and back when false.
		animator.AddTransition("Idle", "Jump", "jump", true);
		animator.AddTransition("Walk", "Jump", "jump", true);
		animator.AddTransition("Idle", "Walk", "walk", true);
		animator.AddTransition("Walk", "Idle", "walk", false);
		animator.AddTransition("Idle", "Crouch", "crouching", true);
		animator.AddTransition("Crouch", "Idle", "crouching", false);
	}
}
