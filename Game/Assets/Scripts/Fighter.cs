/*
 * Base for player characters that turns an attached rune set into trait energies, and those into
 * speed, offense and defense. Update runs input, rune activity, ReadRunes and UpdateTraits in that
 * order, then derives animation speed, offense and defense and handles rune rotation and shield
 * input. SetRunes must have been called, and minTraits, maxTraits and traits filled for every
 * trait, before the first Update. Incoming hits pass through invulnerability time and the shield
 * check before reducing HP.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Fighter : InputController
{
	/// <summary>
	/// Loops cast indices 0..2 to this enum, so the values must stay contiguous from zero.
	/// </summary>
	public enum Traits {Speed, Offense, Defense};

	public int playerIndex;
	protected RuneSet runeSet;
	public GameObject shield;
	private GameObject myShield;
	protected bool shielding = false;
	private Color activeColor;

	public float currentHP;
	public float invulnerabilityTime;

	public int smashing;
	public float maxSmashTime;
	public float currentSmashTime;
	public float smashDamage;

	public bool inSmashAnimation;

	/// <summary>
	/// Keyed by animator state nameHash. A state with no entry gives zero offense.
	/// </summary>
	public Dictionary<int, float> DamagePerMove;
	public float currentOffense;
	public float currentDefense;

	public float upForce;
	public float knockBackForce;

	public GameObject tutorialscript;
	public Tutorial tutorial;
	public bool tutMode;

	public Dictionary<Traits, float> traits;
	public Dictionary<Traits, float> minTraits;
	public Dictionary<Traits, float> maxTraits;

	/// <summary>
	/// Per-trait energy in 0..1. It starts at 1 and is rebuilt from the runes each frame.
	/// </summary>
	protected Dictionary<Traits, float> energies;

	public abstract float MaxHP();

	// Use this for initialization
	protected virtual void Start ()
	{
		base.Start();
		
		//Tutorial
		tutorialscript = GameObject.Find ("Tutorial");
		// Finding an object named Tutorial turns on tutorial mode, in which Update sets the
		// tutorial's button flags.
		if (tutorialscript != null) {
			tutMode = true;
			tutorial = tutorialscript.GetComponent<Tutorial> ();
		} else {
			tutMode = false;
		}
		
		DamagePerMove = new Dictionary<int, float>();
		traits = new Dictionary<Traits, float>();
		minTraits = new Dictionary<Traits, float>();
		maxTraits = new Dictionary<Traits, float>();
		energies = new Dictionary<Traits, float>();

		for (int i = 0; i < System.Enum.GetNames(typeof(Traits)).Length; i++)
		{
			energies.Add((Traits)i, 1.0f);
		}

		invulnerabilityTime = 0.0f;

		maxSmashTime = 1.5f;
		currentSmashTime = 0.0f;

		currentOffense = 0.0f;
		currentDefense = 0.0f;

		// The sprite's starting colour. It is restored when the shield stops holding and is the
		// base for the rune tint.
		activeColor = gameObject.GetComponent<SpriteRenderer>().color;
	}

	public void SetRunes(GameObject set)
	{
		// Spawn and extract the runeSet
		GameObject runes = (GameObject)GameObject.Instantiate(set);
		runes.transform.parent = gameObject.transform;
		runeSet = runes.GetComponent<RuneSet>();

		// Position the runes on the body
		SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
		// Half the sprite height in world units. A 64 px sprite at 32 PixelsToUnits gives 64/32/2
		// = 1.
		Vector3 pos = new Vector3(0.0f, sprite.sprite.rect.height / gameObject.GetComponent<HitboxController>().PixelsToUnits / 2.0f, 0.0f);

		runeSet.SetAnchorCenter(pos);
		runeSet.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		// Give the sprite a colorTint based on the player's color
		float toWhiteScale = 0.5f;
		// Moves each channel halfway to white, so red (1,0,0) becomes (1,0.5,0.5).
		Color colorTint = new Color(activeColor.r + (1.0f - activeColor.r) * toWhiteScale, 
		                            activeColor.g + (1.0f - activeColor.g) * toWhiteScale, 
		                            activeColor.b + (1.0f - activeColor.b) * toWhiteScale, 
		                            activeColor.a);
		runeSet.SetColorTint(colorTint);
	}

	private void CreateShield(Vector2 center)
	{
		if (myShield == null)
		{
			myShield = (GameObject)(GameObject.Instantiate(shield));
			myShield.transform.parent = gameObject.transform;
			myShield.transform.localPosition = center;
			myShield.transform.position = new Vector3(myShield.transform.position.x, runeSet.GetAnchor().y, 0.0f);
		}
	}

	private void UpdateTraits()
	{
		for (int i = 0; i < System.Enum.GetNames(typeof(Traits)).Length; i++)
		{
			Traits key = (Traits)i;
			// Linear between the limits. With min 2, max 6 and energy 0.25 the trait is 3.
			traits[key] = minTraits[key] + GetTraitEnergy(key) * (maxTraits[key] - minTraits[key]);
		}
	}

	public void SetTraitEnergy(Traits trait, float energy)
	{
		energies[trait] = energy;
	}

	public float GetTraitEnergy(Traits trait)
	{
		return energies[trait];
	}

	private void ReadRunes()
	{
		Rune[] runes = runeSet.GetRunes();

		// Reset any traits that are newly activated
		foreach (Rune rune in runes)
		{
			if (rune.active)
			{
				// Zeroing first lets the second loop sum the energy of several active runes
				// sharing an id. For example, 0.4 and 0.7 add up and clamp to 1.0. An inactive
				// rune later in the array with that id resets the trait to 0.
				SetTraitEnergy(rune.id, 0.0f);
			}
		}
		
		// Now work
		foreach (Rune rune in runes)
		{
			if (rune.active)
			{
				float energyDelta = rune.GetEnergy();
				float newEnergy = Mathf.Clamp(GetTraitEnergy(rune.id) + energyDelta, 0.0f, 1.0f);
				
				SetTraitEnergy(rune.id, newEnergy);
			}
			else
			{
				SetTraitEnergy(rune.id, 0.0f);
			}
		}
	}

	private int CheckShielding()
	{
		// Returns 0 with no shield and 1 when every rune is active and inside the shield. It
		// returns -1 when shielding but some rune is out or inactive, and only 1 blocks damage.
		if (!shielding)	// No shield
		{
			return 0;
		}
		Rune[] runes = runeSet.GetRunes();
		bool allActive = true;
		bool allInShield = true;
		foreach (Rune rune in runes)
		{
			// An empty rune array leaves both flags true, which counts as a full shield.
			allActive = allActive && rune.active;
			allInShield = allInShield && rune.inShield;
		}
		if (allActive && allInShield)	// No damage taken
		{
			return 1;
		}
		return -1;	// Player Controlled shield failed
	}

	protected void Update ()
	{
		base.Update(playerIndex);

		runeSet.SetRuneActivity();
		ReadRunes();
		UpdateTraits();
		Animator anim = GetComponent<Animator>();
		// For example, a speed trait of 3 against a max of 6 plays animations at half speed.
		anim.speed = traits[Traits.Speed] / maxTraits[Traits.Speed];

		try {
			// With move damage 2, offense 1.5 and smashDamage 0 the result is 3. States missing
			// from DamagePerMove throw and are caught as 0.
			currentOffense = DamagePerMove[anim.GetCurrentAnimatorStateInfo(0).nameHash] * traits[Traits.Offense] + DamagePerMove[anim.GetCurrentAnimatorStateInfo(0).nameHash] * smashDamage * 2;
		} catch (KeyNotFoundException) {
			currentOffense = 0.0f;
		}
		// Ranges 0..3 while the trait stays within its limits. TakeDamage subtracts
		// traits[Defense], not this value.
		currentDefense = traits[Traits.Defense] / maxTraits[Traits.Defense] * 3.0f;

		if (invulnerabilityTime > 0)
		{
			invulnerabilityTime -= Time.deltaTime;
		}

		////Shield-Rune positioning junk
		bool leftBump = leftBumperKey.CheckKeyHeld(playerIndex);
		bool rightBump = rightBumperKey.CheckKeyHeld(playerIndex);
		float totalenergy = 0.0f;
		Rune[] runes = runeSet.GetRunes();
		foreach (Rune rune in runes) {
			totalenergy += rune.GetEnergy();
		}
		// Triggers take priority over bumpers. A bumper shields only when it is held alone and the
		// runes' total energy exceeds 0.2. With neither, runes return, though only when they are
		// not already returning.
		if (leftTriggerKey.CheckKey(playerIndex))
		{
			runeSet.RotateRunesLeft();
			shielding = false;
			if (tutMode) {
				tutorial.runepositionspressing = true;
			}
		}
		else if (rightTriggerKey.CheckKey(playerIndex))
		{
			runeSet.RotateRunesRight();
			shielding = false;
			if (tutMode) {
				tutorial.runepositionspressing = true;
			}
		}
		else if (leftBump && ! rightBump && totalenergy > 0.2f)
		{
			runeSet.RuneShieldLeft();
			shielding = true;
			if (tutMode) {
				tutorial.runeshieldpressing = true;
			}
		}
		else if (rightBump && ! leftBump && totalenergy > 0.2f)
		{
			runeSet.RuneShieldRight();
			shielding = true;
			if (tutMode) {
				tutorial.runeshieldpressing = true;
			}
		}
		else if (!runeSet.runeReturning)
		{
			runeSet.RuneReturn();
			shielding = false;
			if (myShield != null)
			{
				GameObject.Destroy(myShield);
				myShield = null;
			}
		}

		// The gray tint shows only while the shield fully blocks.
		if (CheckShielding() == 1) {
			gameObject.GetComponent<SpriteRenderer>().color = Color.gray;
		}
		else {
			gameObject.GetComponent<SpriteRenderer>().color = activeColor;
		}
	}

	public void TakeDamage(float damage, Color c)
	{
		int shieldCheck = CheckShielding();
		// Ignored while invulnerable or fully shielded. A partial shield (-1) lets the hit
		// through.
		if (invulnerabilityTime <= 0 && shieldCheck != 1)
		{
			// An exact match with half-transparent yellow marks a light hit with a short 0.4 s
			// window. Any other colour knocks down for 0.7 s.
			if(c != new Color(1.0f, 1.0f, 0.0f, 0.5f))
			{
				this.GetComponent<Animator>().SetTrigger("knockdown");
				invulnerabilityTime = 0.7f;
				runeSet.SetScaleTimed(0.4f, 0.4f, invulnerabilityTime);
				AudioManager.PlayRandomDrunkanHit();
			}
			else
			{
				if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Hit"))
				{
					GetComponent<Animator>().SetTrigger("hit2");
				}
				else
				{
					GetComponent<Animator>().SetTrigger("hit");
				}

				AudioManager.PlayRandomDrunkanHit();
				invulnerabilityTime = 0.4f;
				runeSet.SetScaleTimed(0.4f, 0.4f, invulnerabilityTime);
			}
			// Damage minus defense, clamped to 0..MaxHP. For example, 5 damage against defense 2
			// removes 3 HP.
			float hitDamage = Mathf.Clamp(damage - traits[Traits.Defense], 0, GetComponent<Fighter>().MaxHP());
			Debug.Log(hitDamage);
			GetComponent<Fighter>().currentHP -= hitDamage;
			// Pushes opposite to the facing: a negative x scale sends the fighter right.
			if(transform.localScale.x < 0)
				rigidbody2D.AddForce(Vector2.right * knockBackForce, ForceMode2D.Impulse);
			else
				rigidbody2D.AddForce(new Vector2(knockBackForce * -1, 0), ForceMode2D.Impulse);
		}
	}

	public void TakeDamage(Projectile proj)
	{
		int shotIndex = proj.shotBy;
		int shieldCheck = CheckShielding();
		// Projectiles fired by this player are ignored, and the projectile is destroyed only when
		// a hit lands.
		if (shotIndex != playerIndex && invulnerabilityTime <= 0 && shieldCheck != 1)
		{
			if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Hit"))
			{
				GetComponent<Animator>().SetTrigger("hit2");
			}
			else
			{
				GetComponent<Animator>().SetTrigger("hit");
			}

			AudioManager.PlayGlassSmash();
			Destroy(proj.gameObject);
			AudioManager.PlayRandomDrunkanHit();
			invulnerabilityTime = 0.4f;
			// The base damage is fixed at 0.5, so a defense of 0.5 or more nullifies it.
			float hitDamage = Mathf.Clamp(0.5f - traits[Traits.Defense], 0, GetComponent<Fighter>().MaxHP());
			Debug.Log(hitDamage);
			GetComponent<Fighter>().currentHP -= hitDamage;
		}
	}

	public void PushUp()
	{
		int shieldCheck = CheckShielding();
		// The launch starts no invulnerability time, unlike TakeDamage.
		if (invulnerabilityTime <= 0 && shieldCheck != 1)
		{
			GetComponent<Animator>().SetTrigger("knockdown");
			rigidbody2D.AddForce(Vector2.up * upForce, ForceMode2D.Impulse);
			AudioManager.PlayRandomDrunkanHit();
		}
	}
}
