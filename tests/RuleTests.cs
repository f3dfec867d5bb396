// The rules the game's jobs rest on: keys, hitboxes, damage, runes, the camera, the menus and the hit counter.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Checks the numbers behind each job, often by calling component methods directly or setting
/// positions by hand, and then tracing the result.
/// </summary>
public class RuleTests {

	/// <summary>
	/// This half-transparent red is the colour of a red attack box, passed to TakeDamage as the
	/// colour of the box that hits.
	/// </summary>
	static readonly Color Red = new Color(1f, 0f, 0f, .5f);

	// Runs each line and asks the check after it.
	static bool[] After (System.Func<bool> check, params string[] lines) {
		// Select is lazy, so ToArray forces the lines to run in order, with each check made right
		// after its own line.
		return lines.Select(line => { Play.Run(line); return check(); }).ToArray();
	}

	// Runs frames until the condition holds, at most a second of them.
	static bool Until (System.Func<bool> condition) {
		// The cap of 60 frames keeps a condition that never holds from looping forever, and the
		// final check reports it as false.
		for (int i = 0; i < 60 && !condition(); i++)
			Play.Run("");
		return condition();
	}

	[Fact]
	public void MultiKeyFiresForEitherOrderWithinTheWindowOnly () {
		Play.Level("Master Fight Scene");
		MultiKey xLeft = new MultiKey(new Key[] { new XKey(), new LeftKey() });
		// The combination fires once, on the third line, and not again while both keys stay held.
		Assert.Equal(new[] { false, false, true, false }, After(() => xLeft.CheckKey(0), "A", "A LeftArrow", "A LeftArrow", "A LeftArrow"));
		Assert.True(xLeft.CheckKeyHeld(0));
		Play.Run("A");
		// Releasing Left ends the held state, even with X still down.
		Assert.False(xLeft.CheckKeyHeld(0));

		MultiKey leftX = new MultiKey(new Key[] { new XKey(), new LeftKey() });
		Assert.Contains(true, After(() => leftX.CheckKey(0), "LeftArrow", "2 LeftArrow", "A LeftArrow", "A LeftArrow"));
		// Left comes 0.2 s after X.
		MultiKey late = new MultiKey(new Key[] { new XKey(), new LeftKey() });
		// Twelve frames pass between the X press and the Left press, which is longer than the
		// window, so nothing fires.
		Assert.DoesNotContain(true, After(() => late.CheckKey(0), "", "A", "11 A", "A LeftArrow", "A LeftArrow", ""));

		Key[] three = { new XKey(), new YKey(), new AKey() };
		// GetComb works on the static used and comb fields, so both are reset before each call.
		Keys.used = new bool[3];
		Keys.comb = new List<List<Key>>();
		Keys.GetComb(three, 0, new List<Key>());
		// Three keys give 3! = 6 orders, each holding all three keys, and no two are the same.
		Assert.Equal(6, Keys.comb.Count);
		Assert.All(Keys.comb, c => Assert.Equal(3, c.Distinct().Count()));
		Assert.Equal(6, Keys.comb.Select(c => string.Join(",", c.Select(k => System.Array.IndexOf(three, k)))).Distinct().Count());
	}

	[Fact]
	public void PadDirectionPressesOnceHoldsWhileTiltedAndReleasesWhenCentred () {
		Play.Level("Master Fight Scene");
		Key[] keys = { new DownKey(), new UpKey(), new LeftKey(), new RightKey() };
		string[] tilts = { "0,-1", "0,1", "-1,0", "1,0" };
		for (int i = 0; i < keys.Length; i++) {
			string tilt = "pad0:Direction=" + tilts[i];
			// The first tilted frame is a press, a second tilted frame is only a hold, centring
			// releases, and tilting again is a fresh press.
			Play.Run(tilt);
			Assert.True(keys[i].CheckKeyPressed(0), tilt);
			Play.Run(tilt);
			Assert.False(keys[i].CheckKeyPressed(0), tilt);
			Assert.True(keys[i].CheckKeyHeld(0), tilt);
			Assert.False(keys[i].CheckKeyReleased(0), tilt);
			Play.Run("pad0:Direction=0,0");
			Assert.False(keys[i].CheckKeyHeld(0), tilt);
			Assert.True(keys[i].CheckKeyReleased(0), tilt);
			Play.Run(tilt);
			Assert.True(keys[i].CheckKeyPressed(0), tilt);
		}
	}

	[Fact]
	public void HitboxColoursPickTheBoxKind () {
		Play.Level("Master Fight Scene");
		Drunkan fighter = Play.Fighter(0);
		Transform hurt = fighter.transform.FindChild("CharacterHitboxes"), attack = fighter.transform.FindChild("AttackHitboxes");
		Play.Run("");
		// An idle frame already has hurt boxes but no attack boxes.
		Assert.NotEqual(0, hurt.childCount);
		Assert.All(hurt.Cast<Transform>(), b => Assert.Equal(new Color(0f, 1f, 0f, .5f), b.GetComponent<SpriteRenderer>().color));
		Assert.Equal(0, attack.childCount);

		// BBNeutral1 has a yellow box, BBNeutral3 a red one.
		Play.Run("A");
		Assert.True(Until(() => attack.childCount > 0));
		Assert.Equal(new Color(1f, 1f, 0f, .5f), attack.GetChild(0).GetComponent<SpriteRenderer>().color);
		Assert.NotNull(attack.GetChild(0).GetComponent<HitboxCollisionDetector>());
		Play.Run("30");
		// The animator is sent straight to the third combo step rather than through the chain.
		fighter.GetComponent<Animator>().Play("BBNeutral3");
		Assert.True(Until(() => attack.childCount > 0));
		Assert.Equal(Red, attack.GetChild(0).GetComponent<SpriteRenderer>().color);

		// RB's blue box throws the booze.
		Play.Run("30", "W");
		Assert.True(Until(() => Object.FindObjectsOfType<Projectile>().Length > 0));
		Assert.Equal(0, Object.FindObjectsOfType<Projectile>()[0].shotBy);

		// A character of our own whose file holds a colour of no kind.
		string folder = Path.Combine(Application.dataPath, "Characters", "Odd");
		// A throwaway character folder holds a hitbox file with two boxes on frame 0.
		Directory.CreateDirectory(Path.Combine(folder, "Odd"));
		File.WriteAllText(Path.Combine(folder, "Odd", "Odd.hitbox.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n"
			+ "<hitboxes><box frame=\"0\" color=\"4278255615\" x=\"0\" y=\"0\" width=\"10\" height=\"10\" />"
			+ "<box frame=\"0\" color=\"4294967040\" x=\"0\" y=\"0\" width=\"10\" height=\"10\" /></hitboxes>");
		GameObject odd = new GameObject("Odd", typeof(Animator), typeof(SpriteRenderer));
		// HitboxController is given the two child containers it fills.
		new GameObject("CharacterHitboxes").transform.parent = odd.transform;
		new GameObject("AttackHitboxes").transform.parent = odd.transform;
		HitboxController boxes = odd.AddComponent<HitboxController>();
		// Kept out of the frames, as its Update needs a Drunkan: Start is sent by hand.
		boxes.enabled = false;
		boxes.animationNames = new[] { "Odd" };
		StringWriter log = new StringWriter();
		TextWriter error = System.Console.Error;
		// Debug.Log writes to Console.Error, so the error stream is captured for the check below.
		System.Console.SetError(log);
		try {
			odd.SendMessage("Start");
		}
		finally {
			// The finally block restores the error stream and removes the folder even if Start
			// throws.
			System.Console.SetError(error);
			Directory.Delete(folder, true);
		}
		// The log names the first box's colour as unsupported, while the second box's colour is
		// accepted.
		Assert.Contains("Unsupported color FF00FFFF", log.ToString());
		// Yellow with full alpha is an attack box, as red and green are.
		Assert.DoesNotContain("Unsupported color FFFFFF00", log.ToString());
	}

	[Fact]
	public void DamageIsBlockedByInvulnerabilityAndAFullShieldAndLessenedByDefence () {
		Play.Level("Master Fight Scene");
		Drunkan fighter = Play.Fighter(1);
		// Two frames of LeftShift give player 2 a full shield, which takes no damage.
		Play.Run("2 LeftShift");
		fighter.TakeDamage(10f, Red);
		Assert.Equal(100f, fighter.currentHP);

		// The Defense rune is active: defence 5.
		Play.Run("");
		fighter.TakeDamage(10f, Red);
		// A hit of 10 against defence 5 costs 5 HP.
		Assert.Equal(95f, fighter.currentHP);
		fighter.TakeDamage(10f, Red);
		// A second hit straight after is ignored, because the fighter is briefly invulnerable.
		Assert.Equal(95f, fighter.currentHP);
		Play.Run("45");
		fighter.TakeDamage(3f, Red);
		// After 45 frames the fighter can be hit again, but a hit of 3 is below defence 5, so it
		// costs nothing and restores nothing.
		Assert.Equal(95f, fighter.currentHP);

		// Rotated right, the Defense rune rests: defence 0.
		Play.Run("45", "Period", "");
		Projectile shot = ((GameObject)Object.Instantiate(Assets.booze)).GetComponent<Projectile>();
		shot.shotBy = 1;
		// A shot whose shotBy matches the target's own index is ignored.
		fighter.TakeDamage(shot);
		Assert.Equal(95f, fighter.currentHP);
		shot.shotBy = 0;
		fighter.TakeDamage(shot);
		Assert.Equal(94.5f, fighter.currentHP);
	}

	[Fact]
	public void RotatingMovesEveryRuneOneSlotAndShieldingActivatesThemAll () {
		Play.Level("Master Fight Scene");
		Rune[] runes = Play.Runes(Play.Fighter(0));
		RuneSet set = runes[0].transform.parent.GetComponent<RuneSet>();
		Vector2[] slots = runes.Select(r => r.destinationPosition).ToArray();
		// A rune is active exactly when it is in the shield or away from slot 0.
		System.Action activityRule = () => Assert.All(runes, r => Assert.Equal(r.inShield || r.positionId != 0, r.active));
		Assert.Equal(new[] { 0, 1, 2, 3 }, runes.Select(r => r.positionId));

		Play.Run("Period", "");
		Assert.Equal(new[] { 1, 2, 3, 0 }, runes.Select(r => r.positionId));
		// Each rune takes over the slot position of the next one round.
		Assert.Equal(slots.Skip(1).Concat(slots.Take(1)), runes.Select(r => r.destinationPosition));
		Assert.False(runes[3].active);
		activityRule();
		Play.Run("Comma", "", "Comma", "");
		// Two left turns take 1,2,3,0 back through 0,1,2,3 to 3,0,1,2, which puts runes[1] at the
		// resting slot.
		Assert.Equal(new[] { 3, 0, 1, 2 }, runes.Select(r => r.positionId));
		Assert.False(runes[1].active);
		activityRule();

		Play.Run("2 LeftShift");
		Assert.All(runes, r => Assert.True(r.inShield && r.active));
		// The runes do not start returning while the shield key is held.
		Assert.False(set.runeReturning);
		Play.Run("", "");
		Assert.True(set.runeReturning);
		Assert.All(runes, r => Assert.False(r.inShield));
		// Once released, runes[1] heads back to slot 0's position.
		Assert.Equal(slots[0], runes[1].destinationPosition);
		activityRule();
	}

	[Fact]
	public void HitRuneLosesEnergyRestingRuneRecoversAndWeakRuneLooksBroken () {
		Play.Level("Master Fight Scene");
		Rune rune = Play.Runes(Play.Fighter(0))[1];
		SpriteRenderer runeBase = rune.transform.FindChild("RuneBase(Clone)").GetComponent<SpriteRenderer>();
		// The glow is made again only when the energy changes.
		SpriteRenderer glow = rune.transform.FindChild("RuneGlow(Clone)").GetComponent<SpriteRenderer>();
		Sprite fullGlow = glow.sprite;
		Play.Run("");
		Assert.Same(fullGlow, glow.sprite);
		// As HitboxCollisionDetector hits it; the second hit comes while it is invulnerable.
		rune.SendMessage("TakeDamage", Red);
		rune.SendMessage("TakeDamage", Red);
		// One hit costs .2 energy.
		Assert.Equal(.8f, rune.GetEnergy(), 4);
		Play.Run("20");
		rune.SendMessage("TakeDamage", Red);
		// Twenty frames later the rune is still invulnerable. Six more frames end it, so the next
		// hit costs another .2.
		Assert.Equal(.8f, rune.GetEnergy(), 4);
		Play.Run("6");
		rune.SendMessage("TakeDamage", Red);
		Assert.Equal(.6f, rune.GetEnergy(), 4);
		Play.Run("30");
		// At .6 the rune does not yet look broken.
		Assert.NotEqual(Color.gray, runeBase.color);
		// Four hits leave 0.20000003 in floats: a fifth takes it under 0.2.
		for (int i = 0; i < 3; i++) {
			rune.SendMessage("TakeDamage", Red);
			Play.Run("30");
		}
		float energy = rune.GetEnergy();
		Assert.InRange(energy, 0f, .2f);
		Assert.Equal(Color.gray, runeBase.color);

		// Turned left, it rests and recovers 0.05 a second.
		Play.Run("Comma", "60");
		Assert.False(rune.active);
		// Sixty frames are about one second, so the rune recovers about .05.
		Assert.InRange(rune.GetEnergy(), energy + .04f, energy + .06f);
		// It recovers up to full energy and no further.
		Play.Run("1300");
		// 1300 frames are over 21 seconds, more than the 20 seconds that .05 a second needs to go
		// from 0 to 1, and the energy stops at exactly 1.
		Assert.Equal(1f, rune.GetEnergy());
	}

	[Fact]
	public void CameraSizeFollowsTheFightersDistanceInThreeBands () {
		Play.Level("Master Fight Scene");
		System.Func<float, float, float> size = (x1, x2) => {
			// The fighters are placed by hand, and one frame lets the camera resize.
			Play.Fighter(0).transform.position = new Vector3(x1, 0f, 0f);
			Play.Fighter(1).transform.position = new Vector3(x2, 0f, 0f);
			Play.Run("");
			return Camera.main.orthographicSize;
		};
		// MIN_DIST 2, MAX_DIST 12, MIN_SIZE 3, MAX_SIZE 6.
		Assert.Equal(3f, size(0f, 1f), 3);
		Assert.Equal(6f, size(-7f, 7f), 3);
		// A distance of 7 falls between the bounds: 3 + (7 − 2) / (12 − 2) × (6 − 3) = 4.5.
		Assert.Equal(4.5f, size(-3.5f, 3.5f), 3);
	}

	[Fact]
	public void WideScreenGetsAPillarbox () {
		Play.Level("Master Fight Scene");
		Screen.SetResolution(2560, 720, false);
		Play.Run("");
		Rect rect = Camera.main.rect;
		// At 2560 by 720 the screen is twice as wide as 16:9, so the view takes half the width and
		// is centred at x .25.
		Assert.Equal(.5f, rect.width, 3);
		Assert.Equal(.25f, rect.x, 3);
		Assert.Equal(1f, rect.height);
	}

	[Fact]
	public void LeftFromTheFirstRuneSetWrapsToTheLast () {
		Play.Level("RuneSelection");
		RuneSetSelector p1 = Object.FindObjectsOfType<RuneSetSelector>().First(s => s.playerIndex == 0);
		// mod wraps negatives into range, so -1 gives 2 where C#'s % would give -1.
		Assert.Equal(2, p1.mod(-1, 3));
		Play.Run("LeftArrow");
		Assert.Equal(2, p1.currentRuneSet);
		Assert.Equal("Attack Set", p1.playerLabel.text);
		Assert.True(p1.runeSets[2].activeSelf);
		Assert.False(p1.runeSets[0].activeSelf);
	}

	[Fact]
	public void HitCountResetsThreeSecondsAfterTheLastHit () {
		Play.Level("Master Fight Scene");
		HitCounts counts = Object.FindObjectsOfType<HitCounts>()[0];
		// Key 7 counts a hit when it comes up.
		Play.Run("7", "", "60", "7", "");
		Assert.Equal(2, counts.hitcount);
		Assert.Contains("2 Hits", GUI.labels);
		// Two and a half seconds after the last hit the count still stands, and 40 more frames
		// pass three seconds and reset it.
		Play.Run("150");
		Assert.Equal(2, counts.hitcount);
		Play.Run("40");
		Assert.Equal(0, counts.hitcount);
	}

	[Fact]
	public void PlayerOneKnockedOutGivesPlayerTwoTheVictory () {
		Play.Level("Master Fight Scene");
		EndGameGUI end = Object.FindObjectsOfType<EndGameGUI>()[0];
		// With player 1 knocked out, the end screen credits player 2, shows their sprite and hides
		// player 1.
		Play.Fighter(0).currentHP = 0f;
		Play.Run("");
		Assert.Equal("Player 2 Victory", end.victorLabel.text);
		Assert.True(end.sprite2.activeSelf);
		Assert.False(end.sprite1.activeSelf);
		Assert.True(end.endGamePanel.activeSelf);
		Assert.False(end.player1.gameObject.activeSelf);
	}
}
