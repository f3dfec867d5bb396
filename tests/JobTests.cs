/*
 * Drives each job of the game end to end: a test loads a scene with Play.Level, feeds input lines
 * to Play.Run, and reads the world back through Object.FindObjectsOfType, Play.Fighter, Play.State
 * and static records such as AudioSource.started, GUI.labels and Application.loadedLevelName. All
 * tests share one static world, so each begins by loading its level, which also resets the rune
 * choices, pads, resolution and recorded sounds. An empty line runs one frame, a leading number
 * runs that many frames with the named keys held, "padN:" lines drive a gamepad, and "click" lines
 * press a named button.
 */
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

// One test a job of the game, driven through the Host's scenes and input lines.
public class JobTests {

	// Player 1 walks right until this close to player 2.
	static void WalkTo (float gap) {
		// Only the index 0 fighter answers RightArrow, so each frame closes the gap from the left
		// until it is no larger than gap.
		while (Play.Fighter(1).transform.position.x - Play.Fighter(0).transform.position.x > gap)
			Play.Run("RightArrow");
		// Twenty idle frames let the walk stop before the caller attacks.
		Play.Run("20");
	}

	[Fact]
	public void MainMenuStartsTheRuneChoiceOrTheTutorial () {
		Play.Level("MainMenu");
		Assert.Contains(AudioSource.started, a => a.clip.name == "Title");
		Assert.Contains(AudioSource.started, a => a.clip.name == "MenuTheme" && a.loop && a.isPlaying);
		// The menu draws exactly one GUI texture.
		Assert.Single(GUI.textures);
		// The level change lands at the end of the Return frame, so loadedLevelName can be checked
		// straight after the line.
		Play.Run("Return");
		Assert.Equal("RuneSelection", Application.loadedLevelName);
		Play.Level("MainMenu");
		Play.Run("T");
		Assert.Equal("Tutorial", Application.loadedLevelName);
	}

	[Fact]
	public void RuneSetChoiceIsStoredAndWornInTheFight () {
		Play.Level("RuneSelection");
		RuneSetSelector p1 = Object.FindObjectsOfType<RuneSetSelector>().First(s => s.playerIndex == 0);
		// One press moves player 1's selector from the first set to the second, "Defense Set", and
		// only that set's display is shown.
		Play.Run("RightArrow");
		Assert.Equal("Defense Set", p1.playerLabel.text);
		Assert.Equal(new[] { false, true, false }, p1.runeSets.Select(s => s.activeSelf));
		Assert.Contains(AudioSource.started, a => a.clip.name == "DefenseRune");
		// A frame with no keys comes first so that Return is a fresh press. Player 2 never moves
		// and keeps the "Speed" choice that Play.Level stored.
		Play.Run("", "Return");
		Assert.Equal("Defense", PlayerPrefs.GetString("ChosenRuneSetP1"));
		Assert.Equal("Speed", PlayerPrefs.GetString("ChosenRuneSetP2"));
		Assert.Equal("Master Fight Scene", Application.loadedLevelName);
		// One frame in the fight scene before its rune sets are counted.
		Play.Run("");
		Assert.Equal(2, Play.Runes(Play.Fighter(0)).Count(r => r is DefenseRune));
		Assert.Equal(2, Play.Runes(Play.Fighter(1)).Count(r => r is SpeedRune));
	}

	[Fact]
	public void FighterWalksJumpsCrouchesAndEvades () {
		Play.Level("Master Fight Scene");
		Drunkan p1 = Play.Fighter(0);
		// Thirty frames of walking from the start position land between -2 and -1.
		Play.Run("30 RightArrow");
		Assert.InRange(p1.transform.position.x, -2f, -1f);
		// A long walk ends between 7.3 and 7.51, not further right.
		Play.Run("400 RightArrow");
		Assert.InRange(p1.transform.position.x, 7.3f, 7.51f);

		// Ten frames after UpArrow the fighter is rising in the Jump state.
		Play.Run("UpArrow", "10");
		Assert.Equal("Jump", Play.State(p1));
		Assert.True(p1.transform.position.y > .5f);
		// Frames run until the fighter lands, which ends in JumpEnd back on the ground at y 0.
		while (p1.inAir)
			Play.Run("");
		Assert.Equal("JumpEnd", Play.State(p1));
		Assert.InRange(p1.transform.position.y, -.01f, .01f);

		RuneSet runes = p1.GetComponentInChildren<RuneSet>();
		// Thirty frames let the landing finish, then twenty frames of DownArrow crouch the
		// fighter, and the rune set is moved down and squashed to match.
		Play.Run("30", "20 DownArrow");
		Assert.Equal("Crouch", Play.State(p1));
		Assert.Equal(.5f, runes.transform.localPosition.y, 3);
		Assert.Equal(.4f, runes.transform.localScale.y, 3);

		// D follows an empty frame so that it registers as a new press.
		Play.Run("", "D");
		Assert.Equal("DashForward", Play.State(p1));
		Play.Run("30");
		// The dash takes the fighter back below x 6 from where the walk left it.
		Assert.True(p1.transform.position.x < 6f);
	}

	[Fact]
	public void BodyBusterComboSmashAndRuneBuster () {
		Play.Level("Master Fight Scene");
		Drunkan p1 = Play.Fighter(0);
		Play.Run("A");
		Assert.Equal("BBNeutral1", Play.State(p1));
		// Each A that comes fifteen frames after the last one steps the combo on.
		Play.Run("15", "A");
		Assert.Equal("BBNeutral2", Play.State(p1));
		Play.Run("15", "A");
		Assert.Equal("BBNeutral3", Play.State(p1));

		// Sixty frames let the combo end; holding RightArrow with A for twenty frames charges the
		// smash, which shows its own sprite.
		Play.Run("60", "RightArrow A", "20 RightArrow A");
		Assert.Equal(p1.smashSprite, p1.GetComponent<SpriteRenderer>().sprite);
		// Releasing the keys starts the forward body buster.
		Play.Run("");
		Assert.Equal("BBForward", Play.State(p1));

		Play.Run("60", "W");
		Assert.Equal("RB", Play.State(p1));
		// Twenty frames into the rune buster, a bottle shot by player index 0 is in flight.
		Play.Run("20");
		Assert.Contains(Object.FindObjectsOfType<Projectile>(), p => p.name == "Booze(Clone)" && p.shotBy == 0);
	}

	[Fact]
	public void HitboxesFollowTheFrameInTheHitboxFile () {
		Play.Level("Master Fight Scene");
		Drunkan p1 = Play.Fighter(0);
		Play.Run("A");
		// Frames run until the attack reaches its sprite frame 2, then one more so that the boxes
		// for that frame are built.
		while (p1.GetComponent<SpriteRenderer>().sprite.name != "BBNeutral1_2")
			Play.Run("");
		Play.Run("");

		XmlDocument doc = new XmlDocument();
		doc.Load(Application.dataPath + "/Characters/Drunkan/BBNeutral1/BBNeutral1.hitbox.xml");
		XmlNode[] boxes = doc.DocumentElement.ChildNodes.Cast<XmlNode>().Where(n => n.Attributes["frame"].Value == "2").ToArray();
		foreach (string child in new[] { "CharacterHitboxes", "AttackHitboxes" }) {
			// Boxes whose color attribute is 4278255360 must appear under CharacterHitboxes, and
			// all others under AttackHitboxes.
			XmlNode[] wanted = boxes.Where(n => (n.Attributes["color"].Value == "4278255360") == (child == "CharacterHitboxes")).ToArray();
			// The built children are matched by index to the file's boxes in file order.
			Transform[] made = p1.transform.FindChild(child).Cast<Transform>().ToArray();
			Assert.Equal(wanted.Length, made.Length);
			for (int i = 0; i < made.Length; i++) {
				float x = float.Parse(wanted[i].Attributes["x"].Value), width = float.Parse(wanted[i].Attributes["width"].Value);
				Bounds b = made[i].GetComponent<BoxCollider2D>().bounds;
				// File coordinates are divided by 100 and measured from half a unit left of the
				// fighter. For example, x 20 and width 30 give a centre of position.x - .5 + .35.
				Assert.Equal(p1.transform.position.x - .5f + (x + width / 2) / 100f, b.center.x, 3);
				Assert.Equal(width / 100f, b.size.x, 3);
				Assert.True(made[i].GetComponent<BoxCollider2D>().isTrigger);
			}
		}
	}

	[Fact]
	public void HitsCostHitPointsAndRuneEnergy () {
		Play.Level("Master Fight Scene");
		Drunkan p1 = Play.Fighter(0), p2 = Play.Fighter(1);
		WalkTo(1.3f);
		// The expected hit is .3 times the attacker's Offense minus the defender's Defense.
		float damage = .3f * p1.traits[Fighter.Traits.Offense] - p2.traits[Fighter.Traits.Defense];
		Play.Run("A", "20");
		Assert.Equal(100f - damage, p2.currentHP, 3);
		// At least one of the defender's runes has lost energy too.
		Assert.Contains(Play.Runes(p2), r => r.GetEnergy() < 1f);
		// The single floating text names the trait that lost energy.
		Assert.Equal("- Defense", Object.FindObjectsOfType<TextMesh>().Single().text);

		// The bottle passes the thrower's own boxes and hits the opponent.
		Play.Level("Master Fight Scene");
		Play.Run("W");
		// The first loop waits for the bottle to be thrown, and the second waits until it has hit
		// and gone.
		while (Object.FindObjectsOfType<Projectile>().Length == 0)
			Play.Run("");
		while (Object.FindObjectsOfType<Projectile>().Length > 0)
			Play.Run("");
		Assert.Equal("Hit", Play.State(Play.Fighter(1)));
		Assert.NotEqual("Hit", Play.State(Play.Fighter(0)));
	}

	[Fact]
	public void RotatingRunesChangesTraitsAndTheShieldComesBack () {
		Play.Level("Master Fight Scene");
		Drunkan p1 = Play.Fighter(0);
		Assert.Equal(1f, p1.GetTraitEnergy(Fighter.Traits.Defense));
		// Rotating right leaves the Defense rune resting at slot 0, so its trait energy drops to 0
		// and exactly one rune is inactive.
		Play.Run("Period", "");
		Assert.Equal(0f, p1.GetTraitEnergy(Fighter.Traits.Defense));
		Assert.Single(Play.Runes(p1), r => !r.active);

		// While LeftShift is held, the shield makes every rune active and greys the fighter.
		Play.Run("20 LeftShift");
		Assert.All(Play.Runes(p1), r => Assert.True(r.inShield && r.active));
		Assert.Equal(Color.gray, p1.GetComponent<SpriteRenderer>().color);
		// Twenty frames without the key end the shield, restore white and rest one rune again.
		Play.Run("20");
		Assert.All(Play.Runes(p1), r => Assert.False(r.inShield));
		Assert.Equal(Color.white, p1.GetComponent<SpriteRenderer>().color);
		Assert.Single(Play.Runes(p1), r => !r.active);
	}

	[Fact]
	public void EnergyBarsAndHitCounterShowTheFight () {
		Play.Level("Master Fight Scene");
		Play.Run("Period", "");
		foreach (EnergyBarScript bar in Object.FindObjectsOfType<EnergyBarScript>()) {
			// Every bar shows its own fighter's energy for its trait and is labelled with that
			// trait's name.
			Assert.Equal(Play.Fighter(bar.playerNumber).GetTraitEnergy(bar.id), bar.GetComponentInChildren<UIProgressBar>().value);
			Assert.Equal(bar.id.ToString(), bar.GetComponentInChildren<UILabel>().text);
		}
		Assert.Equal(0f, Object.FindObjectsOfType<EnergyBarScript>().First(b => b.id == Fighter.Traits.Defense).GetComponentInChildren<UIProgressBar>().value);

		// Key 7 is pressed and released twice, and each release counts a hit.
		Play.Run("7", "", "7", "");
		Assert.Contains("2 Hits", GUI.labels);
		// After 200 quiet frames the count has reset and its label is gone.
		Play.Run("200");
		Assert.DoesNotContain("2 Hits", GUI.labels);
	}

	[Fact]
	public void KnockedOutFighterEndsTheFightAndReplayReturnsToTheChoice () {
		Play.Level("Master Fight Scene");
		// With player 2 at 0 HP, one frame is enough to end the fight.
		Play.Fighter(1).currentHP = 0f;
		Play.Run("");
		EndGameGUI end = Object.FindObjectsOfType<EndGameGUI>().Single();
		Assert.Equal("Player 1 Victory", end.victorLabel.text);
		Assert.True(end.sprite1.activeSelf);
		Assert.False(end.sprite2.activeSelf);
		// Ending the fight removes the fighters and their energy bars.
		Assert.Empty(Object.FindObjectsOfType<Fighter>());
		Assert.Empty(Object.FindObjectsOfType<EnergyBarScript>());
		Play.Run("click Replay");
		Assert.Equal("RuneSelection", Application.loadedLevelName);
	}

	[Fact]
	public void CameraZoomsShakesAndKeepsSixteenByNine () {
		Play.Level("Master Fight Scene");
		Camera cam = Camera.main;
		// Ten frames let the zoom settle before its size is taken.
		Play.Run("10");
		float size = cam.orthographicSize;
		// Walking left widens the gap between the fighters, so the camera zooms out.
		Play.Run("60 LeftArrow");
		Assert.True(cam.orthographicSize > size);

		// After 95 frames of walking right with A held, the attack lands and starts the camera
		// shake.
		Play.Run("95 RightArrow A");
		Assert.True(cam.GetComponent<CameraShake>().shake_intensity > 0f);

		Screen.SetResolution(1024, 768, false);
		Play.Run("");
		// On a 1024 by 768 screen, a 16:9 view fills (4/3)/(16/9) = .75 of the height, leaving
		// bars of .125 above and below. The background camera paints them black.
		Assert.Equal(.75f, cam.rect.height, 3);
		Assert.Equal(.125f, cam.rect.y, 3);
		Assert.Equal(Color.black, GameObject.Find("BackgroundCam").camera.backgroundColor);
	}

	[Fact]
	public void JumpSoundIsRemovedAfterItsLength () {
		Play.Level("Master Fight Scene");
		// The list is cleared so that only this jump's sound is found.
		AudioSource.started.Clear();
		Play.Run("UpArrow");
		AudioSource jump = AudioSource.started.Single(a => a.clip.name == "Jump");
		Assert.True(jump.isPlaying);
		Play.Run("25");
		// The object is compared with == rather than Assert.Null, because a removed object
		// compares equal to null while the C# reference remains.
		Assert.True(jump != null);
		Play.Run("10");
		Assert.True(jump == null);
	}

	[Fact]
	public void TutorialRecordsEveryMovePractised () {
		Play.Level("Tutorial");
		Tutorial tutorial = GameObject.Find("Tutorial").GetComponent<Tutorial>();
		Assert.False(tutorial.rightpressing);
		// The lines practise each move in turn, with pauses so that each one finishes before the
		// next starts.
		Play.Run("10 RightArrow", "10 LeftArrow", "UpArrow", "60", "20 DownArrow", "", "D", "60", "A", "60", "W", "60", "Period", "", "20 LeftShift");
		Assert.True(tutorial.rightpressing && tutorial.leftpressing && tutorial.jumppressing && tutorial.crouchpressing && tutorial.evadepressing);
		Assert.True(tutorial.bodybusterpressing && tutorial.runebusterpressing && tutorial.runepositionspressing && tutorial.runeshieldpressing);
	}

	[Fact]
	public void MainMenuPlayerHoldsAnAnubis () {
		Play.Level("MainMenu");
		Transform player = GameObject.Find("Player").transform;
		// The menu's Player holds an Anubis as its first child.
		Assert.NotNull(player.GetChild(0).GetComponent<Anubis>());
	}

	[Fact]
	public void GamepadDrivesTheMenuAndTheFight () {
		Play.Level("MainMenu");
		// Action1 on pad 0 does what Return does.
		Play.Run("pad0:Action1");
		Assert.Equal("RuneSelection", Application.loadedLevelName);

		Play.Level("Master Fight Scene");
		Drunkan p1 = Play.Fighter(0);
		// Tilting pad 0 right walks player index 0 right.
		Play.Run("30 pad0:Direction=1,0");
		Assert.True(p1.transform.position.x > -2f);
		Play.Run("", "pad0:Action3");
		Assert.Equal("BBNeutral1", Play.State(p1));
		// Holding the right stick up while the rune buster throws aims the bottle straight up.
		Play.Run("60", "30 pad0:RightStick=0,1");
		Projectile booze = Object.FindObjectsOfType<Projectile>().Single();
		Assert.Equal(Vector2.up, booze.movementVector);
		// Pad 1 drives player index 1, and its Action2 dashes.
		Play.Run("60", "pad1:Action2");
		Assert.Equal("DashForward", Play.State(Play.Fighter(1)));

		// A mistyped tilt or frame count is skipped.
		Assert.False(new Session().Run("pad0:Direction=1.2.3,0"));
		Assert.False(new Session().Run("99999999999"));
	}
}
