// Builds each scene as its scene file would, with the inspector values that make the fight play on this stage.
using System.Linq;
using UnityEngine;

public static class Scenes {

	public static readonly string[] Levels = { "MainMenu", "RuneSelection", "Master Fight Scene", "Tutorial" };
	static bool registered;

	/// <summary>
	/// The flag makes later calls do nothing, so Assets.Register runs only once per process.
	/// </summary>
	public static void Register () {
		if (registered)
			return;
		registered = true;
		Assets.Register();
		Engine.RegisterLevel("MainMenu", MainMenu);
		Engine.RegisterLevel("RuneSelection", RuneSelection);
		Engine.RegisterLevel("Master Fight Scene", Fight);
		Engine.RegisterLevel("Tutorial", Tutorial);
	}

	/// <summary>
	/// The object gets its components while it still has no parent, and is parented after that.
	/// </summary>
	static GameObject Child (GameObject parent, string name, params System.Type[] components) {
		GameObject o = new GameObject(name, components);
		o.transform.parent = parent.transform;
		return o;
	}

	// First in every scene, so that its Start runs before the scripts that play sounds.
	static void AudioManager () {
		// Every level builds its own AudioManager, because Engine.LoadLevel destroys all scene
		// objects before it runs the builder.
		AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
		audio.menuTheme = Assets.menuTheme;
		audio.levelTheme = Assets.levelTheme;
		audio.levelAmbience = Assets.levelAmbience;
		audio.glassSmash = Assets.glassSmash;
	}

	static GameObject MainCamera (Vector3 position, float size) {
		GameObject o = new GameObject("Main Camera", typeof(Camera));
		// Camera.main returns the first enabled camera with this tag, so the tag is what lets
		// Report and other code find this camera.
		o.tag = "MainCamera";
		o.transform.position = position;
		o.camera.orthographicSize = size;
		return o;
	}

	static void MainMenu () {
		AudioManager();
		new GameObject("MainMenuController", typeof(MainMenuController));
		// The background gets a blank 120 by 120 texture as Texture2.
		new GameObject("UIbackground").AddComponent<UIbackground>().Texture2 = new Texture2D(120, 120);
		new GameObject("Title", typeof(Hover));
		new GameObject("Player", typeof(Player));
		MainCamera(new Vector3(0f, 0f, -10f), 5f).AddComponent<ControllingCameraAspectScript>();
	}

	static void RuneSelection () {
		AudioManager();
		RuneSetSelector p1 = Selector(0, -4f);
		RuneSetSelector p2 = Selector(1, 4f);
		// Both selectors exist before they are linked, so each one can hold a reference to the
		// other.
		p1.otherSelector = p2;
		p2.otherSelector = p1;
	}

	static RuneSetSelector Selector (int playerIndex, float x) {
		GameObject o = new GameObject("RuneSetSelector P" + (playerIndex + 1));
		o.transform.position = new Vector3(x, 0f, 0f);
		RuneSetSelector selector = o.AddComponent<RuneSetSelector>();
		selector.playerIndex = playerIndex;
		// The children are made in the order Speed, Defense, Attack, and runeSets keeps that
		// order.
		selector.runeSets = new[] { "Speed", "Defense", "Attack" }.Select(name => Child(o, name)).ToArray();
		selector.playerLabel = Child(o, "Label").AddComponent<UILabel>();
		return selector;
	}

	static void Wall (string name, float x, float y, float width, float height) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, 0f);
		// A wall is only a BoxCollider2D centred on the position, with its size in world units.
		o.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
	}

	// The stage: floor top at y 0, walls at x -8 and 8.
	static void Fight () {
		AudioManager();
		// The floor is centred at y -0.5 with a height of 1, so its top is at 0. The side walls
		// are centred at x ±8.5 with a width of 1, so their inner faces are at ±8.
		Wall("floor", 0f, -.5f, 40f, 1f);
		Wall("left", -8.5f, 5f, 1f, 20f);
		Wall("right", 8.5f, 5f, 1f, 20f);
		GameObject fighters = new GameObject("Fighters");
		Drunkan p1 = MakeFighter(fighters, 0, -3f, Color.white);
		// The fighters start at x -3 and 3. P2's tint of (1, .6, .6) tells it apart from P1, which
		// is white.
		Drunkan p2 = MakeFighter(fighters, 1, 3f, new Color(1f, .6f, .6f));

		// The start position y 2 and size 3 match MIN_Y and MIN_SIZE below, so the camera starts
		// at its closest zoom.
		GameObject cam = MainCamera(new Vector3(0f, 2f, -10f), 3f);
		CameraZoom zoom = cam.AddComponent<CameraZoom>();
		zoom.player1 = p1.transform;
		zoom.player2 = p2.transform;
		zoom.MIN_SIZE = 3f;
		zoom.MAX_SIZE = 6f;
		zoom.MIN_Y = 2f;
		zoom.MAX_Y = 4f;
		zoom.MIN_DIST = 2;
		zoom.MAX_DIST = 12;
		cam.AddComponent<CameraShake>();
		cam.AddComponent<ControllingCameraAspectScript>();

		Hud(p1, p2);
		new GameObject("HitCounts", typeof(HitCounts));
	}

	static void Tutorial () {
		// The tutorial is the full fight scene plus one object named "Tutorial", which is the name
		// Report looks up.
		Fight();
		new GameObject("Tutorial", typeof(Tutorial));
	}

	static Drunkan MakeFighter (GameObject parent, int playerIndex, float x, Color tint) {
		GameObject o = new GameObject("Drunkan");
		o.tag = "Player";
		// The hitbox containers are children of the fighter and are made before the fighter itself
		// is parented and placed.
		Child(o, "CharacterHitboxes");
		Child(o, "AttackHitboxes");
		o.transform.parent = parent.transform;
		o.transform.position = new Vector3(x, 0f, 0f);
		// An x scale of -1 mirrors P2 so that the two fighters face each other.
		o.transform.localScale = new Vector3(playerIndex == 0 ? 1f : -1f, 1f, 1f);

		SpriteRenderer sprite = o.AddComponent<SpriteRenderer>();
		// A pivot of (.5, 0) is the bottom centre of the sprite, so the fighter's position is its
		// feet, which stand on the floor top at y 0.
		sprite.sprite = Assets.Blank("Idle_0", 100, 200, new Vector2(.5f, 0f));
		sprite.color = tint;
		Assets.AddDrunkanStates(o.AddComponent<Animator>());
		Rigidbody2D body = o.AddComponent<Rigidbody2D>();
		body.drag = 3f;
		body.gravityScale = 2f;
		o.AddComponent<BoxCollider2D>();

		HitboxController boxes = o.AddComponent<HitboxController>();
		boxes.PixelsToUnits = Assets.PixelsToUnits;
		boxes.animationNames = Assets.DrunkanStates;
		boxes.emptyCharacterBox = Assets.characterBox;
		boxes.emptyAttackBox = Assets.attackBox;

		Drunkan drunkan = o.AddComponent<Drunkan>();
		drunkan.playerIndex = playerIndex;
		drunkan.speed = 3f;
		drunkan.jumpForce = 8f;
		drunkan.gravity = 2f;
		drunkan.attackGravity = .5f;
		drunkan.evadeForce = 8f;
		drunkan.knockBackForce = 4f;
		drunkan.upForce = 8f;
		drunkan.currentHP = 100f;
		drunkan.shield = Assets.shield;
		drunkan.boozeProjectile = Assets.booze;
		drunkan.waveProjectile = Assets.wave;
		drunkan.barrelProjectile = Assets.barrel;
		drunkan.smashSprite = Assets.smashSprite;
		return drunkan;
	}

	static void Hud (Drunkan p1, Drunkan p2) {
		GameObject gui = new GameObject("EndGameGUI");
		EndGameGUI end = gui.AddComponent<EndGameGUI>();
		end.player1 = p1;
		end.player2 = p2;
		end.UI = new GameObject("UI");
		end.endGamePanel = new GameObject("EndGamePanel");
		end.victorLabel = Child(end.endGamePanel, "VictorLabel").AddComponent<UILabel>();
		end.sprite1 = WinnerSprite(end.endGamePanel, p1);
		end.sprite2 = WinnerSprite(end.endGamePanel, p2);
		UIButtonMessage replay = Child(end.endGamePanel, "Replay").AddComponent<UIButtonMessage>();
		replay.target = gui;
		replay.functionName = "ReplayClick";
		// While the panel is inactive, its children are skipped by GameObject.Find,
		// FindObjectsOfType and Report. It shows nothing until EndGameGUI activates it.
		end.endGamePanel.SetActive(false);

		end.runeBarsPanel = new GameObject("RuneBarsPanel");
		for (int player = 0; player < 2; player++) {
			// This loop makes six bars, three per player, with names like "P2 Defense Bar".
			// playerNumber is 0 or 1.
			foreach (Fighter.Traits trait in new[] { Fighter.Traits.Speed, Fighter.Traits.Offense, Fighter.Traits.Defense }) {
				GameObject o = Child(end.runeBarsPanel, "P" + (player + 1) + " " + trait + " Bar");
				EnergyBarScript bar = o.AddComponent<EnergyBarScript>();
				bar.playerNumber = player;
				bar.id = trait;
				// Label is added before Bar and Foreground, so a search from the bar's parent
				// finds this label first.
				Child(o, "Label", typeof(UILabel));
				Child(o, "Bar", typeof(UIProgressBar)).GetComponent<UIProgressBar>().foregroundWidget = Child(o, "Foreground", typeof(UIWidget)).GetComponent<UIWidget>();
			}
		}
	}

	static GameObject WinnerSprite (GameObject panel, Fighter fighter) {
		GameObject o = Child(panel, "Player " + (fighter.playerIndex + 1) + " Sprite");
		SpriteRenderer sprite = o.AddComponent<SpriteRenderer>();
		// The sprite and tint are copied from the fighter when the scene is built.
		sprite.sprite = fighter.GetComponent<SpriteRenderer>().sprite;
		sprite.color = fighter.GetComponent<SpriteRenderer>().color;
		o.SetActive(false);
		return o;
	}
}
