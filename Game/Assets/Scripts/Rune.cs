/*
 * Animates a rune: a hovering sprite with a glow bar whose height shows its energy from 0 to 1.
 * Start sets defaults, builds the child rune and glow objects and caches the particle system.
 * Update then, each frame, refreshes glow and tint, slides toward destinationPosition, bobs, runs
 * the hit scale pulse and floating text, and pulls particles toward the parent. A projectile from
 * another player costs 0.6 energy and starts 0.4 seconds of invulnerability, while inactive runes
 * slowly regain energy.
 */
using UnityEngine;

public abstract class Rune : MonoBehaviour {

	public Fighter.Traits id;
	protected string name;
	protected float energy;
	public int positionId;

	public bool lerping;
	public Vector2 originPosition;
	public Vector2 destinationPosition;
	private float lerpStartTime;
	/// <summary>
	/// Length in seconds of one slide from originPosition to destinationPosition.
	/// </summary>
	private float runeLerpTime = 0.175f;
	private float currentLerpTime;

	private bool scaleLerping;
	private float scaleLerpTime;
	private float scaleLerpTimeLimit;

	private float invulnerabilityTime;
	private float hoverDelta;
	private float hoverSpeed = 3f;
	private float hoverRange = 0.01f;
	private float hoverTime;
	public bool active;

	private Color activeTint = Color.white;
	private Color inactiveTint = Color.white;
	private Color brokenTint = new Color(.5f,.5f,.5f);

	public Color activeColor;
	public Color inactiveColor;
	private Color currentColor;

	private float energyRecovery;

	public bool inShield;

	public GameObject runeBase;
	public GameObject runeGlow;
	private GameObject myRune;
	private GameObject myGlow;

	public GameObject damageText;
	private GameObject myDamageText;
	private float textTimer;
	private float textTimerLimit;
	private float textSpeed;

	private ParticleSystem p;
	private ParticleSystem.Particle[] particles;

	public float particleSpeed = 2f;

	protected void Start () {
		this.energy = 1f;
		this.name = "Papa Rune";
		this.currentColor = activeColor;
		// A random starting phase keeps several runes from bobbing in step.
		this.hoverTime = Random.Range(0f,2f);
		this.originPosition = transform.localPosition;
		this.destinationPosition = originPosition;
		// Starting at the full duration leaves CheckLerp idle until the destination differs from
		// the origin.
		currentLerpTime = runeLerpTime;
		invulnerabilityTime = 0f;
		active = true;
		inShield = false;
		energyRecovery = 0.05f;
		textTimer = 0f;
		textTimerLimit = 1f;
		textSpeed = 3f;

		CreateRune();

		p = gameObject.GetComponent<ParticleSystem>();
		// Update steers at most 200 particles, the size of this buffer.
		particles = new ParticleSystem.Particle[200];
		p.GetParticles(particles);

		myRune.GetComponent<SpriteRenderer>().color = activeTint;
	}

	public string GetName(){
		return this.name;
	}

	private  void SpawnDamageText(float amount){

		// Only one floating text exists per rune, so an earlier one is removed before the new one
		// spawns.
		if (myDamageText != null){
			Destroy(myDamageText);
			myDamageText = null;
		}

		myDamageText = (GameObject) Instantiate(damageText);
		textTimer = 0;
		myDamageText.transform.position = gameObject.transform.position;
		myDamageText.GetComponent<TextMesh> ().text = "- " + name;
		myDamageText.GetComponent<TextMesh> ().color = activeColor;
	}

	private void CreateRune(){
		myRune = (GameObject)Instantiate(runeBase);
		myGlow = (GameObject)Instantiate(runeGlow);

		myRune.transform.parent = gameObject.transform;
		myRune.transform.position = gameObject.transform.position;
		myGlow.transform.parent = gameObject.transform;

		Sprite glowSprite = myGlow.GetComponent<SpriteRenderer>().sprite;

		// A bottom-centre pivot keeps the glow's base fixed when UpdateGlow shortens its rect.
		myGlow.GetComponent<SpriteRenderer> ().sprite = Sprite.Create(glowSprite.texture, glowSprite.rect, new Vector2(0.5f, 0f));

		Sprite runeSprite = myRune.GetComponent<SpriteRenderer> ().sprite;
		Vector2 runeExtents = new Vector2 (runeSprite.bounds.extents.x, runeSprite.bounds.extents.y);

		// Puts the glow's base on the rune's bottom edge, for example 0.5 below centre for a
		// sprite one unit tall.
		Vector2 position = (new Vector2(myRune.transform.position.x, myRune.transform.position.y - runeExtents.y));
		myGlow.transform.position = position;

		myGlow.GetComponent<SpriteRenderer> ().color = activeColor;

	}

	public void SetTint (Color32 tint){
		if (myRune != null) {
			myRune.GetComponent<SpriteRenderer> ().color = tint;
		}
		this.activeTint = tint;

		float fraction = .55f;
		// The inactive tint is 55% as bright with alpha unchanged, so white becomes (0.55, 0.55,
		// 0.55, 1).
		inactiveTint = new Color(activeTint.r * fraction, activeTint.g * fraction, activeTint.b * fraction, activeTint.a);
	}

	public float GetEnergy(){
		return this.energy;
	}

	private void UpdateGlow(){
		CheckActivity();

		Sprite s = myGlow.GetComponent<SpriteRenderer>().sprite;

		// The glow is cropped to a fraction of the texture height equal to energy, so a 128 px
		// texture at energy 0.5 shows 64 px.
		Rect newRect = new Rect(0,0,s.texture.width,s.texture.height * this.energy);

		// A new sprite is built only when the crop changes, and the replaced one is destroyed.
		if (newRect != s.rect) {
			Sprite newGlowSprite = Sprite.Create(s.texture, newRect, new Vector2(0.5f,0));
			myGlow.GetComponent<SpriteRenderer> ().sprite = newGlowSprite;
			Destroy(s);
		}

		Color c = currentColor;
		if (!active) {
			// Maps hoverDelta from [-range, range] to 0..1 and clamps it to 0.2..0.8, so an
			// inactive glow pulses with the bob; a hoverDelta of 0 gives 0.5.
			float alpha = Mathf.Clamp (((hoverDelta / hoverRange) + 1) / 2, 0.2f, 0.8f);
			c = new Color (currentColor.r, currentColor.g, currentColor.b, alpha);
		}
		myGlow.GetComponent<SpriteRenderer> ().color = c;
	}

	private void CheckLerp(){
		// A slide begins as soon as destinationPosition is set apart from originPosition.
		if (originPosition != destinationPosition && !lerping) {
			currentLerpTime = 0f;
			lerping = true;
		}

		if(currentLerpTime < runeLerpTime){
			currentLerpTime += Time.deltaTime;
			float perc = currentLerpTime / runeLerpTime;
			transform.localPosition = (Vector2.Lerp(originPosition, destinationPosition, perc));
		}
		else if (lerping){
			currentLerpTime = runeLerpTime;
			transform.localPosition = destinationPosition;
			originPosition = destinationPosition;
			lerping = false;
		}
	}

	private void Hover(){
		transform.Translate (Vector3.up * hoverDelta);
		// Active runes bob at 9 radians per second, inactive ones at 3.
		float speedMod = active ? hoverSpeed * 2 : 0;
		this.hoverTime += (hoverSpeed + speedMod) * Time.deltaTime;
		hoverDelta = Mathf.Sin (hoverTime) * hoverRange;
	}

	private void RecoverEnergy(){
		// At 0.05 per second, refilling from 0 to 1 takes 20 seconds.
		this.energy = Mathf.Clamp (this.energy + (this.energyRecovery * Time.deltaTime), 0f, 1f);
	}

	private void CheckActivity(){
		if (!this.active) {
			if (this.energy < 1f) {
				this.RecoverEnergy ();
			}
			this.currentColor = this.inactiveColor;
			myRune.GetComponent<SpriteRenderer> ().color = this.inactiveTint;
			// Inactive sprites use sorting orders 0 and 1, and active ones use 3 and 4, so active
			// runes draw on top.
			myRune.GetComponent<SpriteRenderer> ().sortingOrder = 0;
			myGlow.GetComponent<SpriteRenderer> ().sortingOrder = 1;
		}
		else if (myRune.GetComponent<SpriteRenderer> ().color != Color.red) {
			this.currentColor = this.activeColor;
			Color t;
			// At 0.2 energy or below the rune turns grey; one projectile hit (1 to 0.4) keeps the
			// normal tint, and a second one empties it.
			if (this.energy > 0.2f) {
				t = this.activeTint;
			} else {
				t = this.brokenTint;
			}
			myRune.GetComponent<SpriteRenderer> ().color = t;
			myRune.GetComponent<SpriteRenderer> ().sortingOrder = 3;
			myGlow.GetComponent<SpriteRenderer> ().sortingOrder = 4;
		}
	}

	private void UpdateDamageText(){
		// The text rises 3 units per second for 1 second at z = -2, then is removed.
		if (textTimer < textTimerLimit){
			textTimer += Time.deltaTime;
			Vector3 currentPos = myDamageText.transform.position;
			myDamageText.transform.position = new Vector3(currentPos.x, currentPos.y + (textSpeed * Time.deltaTime), -2);
		}
		else{
			Destroy(myDamageText);
			myDamageText = null;
			textTimer = 0;
		}
	}

	private void HitReact(float damage){
		// With energy left, a hit flashes red and starts a 0.1 second scale pulse; at zero it
		// shows the broken grey instead.
		if (energy > 0) {
			SpawnDamageText (0);
			scaleLerpTime = 0;
			scaleLerpTimeLimit = 0.1f;
			scaleLerping = true;
			myRune.GetComponent<SpriteRenderer> ().color = Color.red;
		}

		if (energy <= 0) {
			myRune.GetComponent<SpriteRenderer>().color = brokenTint;
		}

	}

	protected void Update () {

		UpdateGlow ();
		CheckLerp ();

		Hover ();

		if (invulnerabilityTime > 0f) {
			invulnerabilityTime -= Time.deltaTime;
		}

		if (scaleLerpTime < scaleLerpTimeLimit) {
			scaleLerpTime += Time.deltaTime;
			// Scale grows from 1 to 2 over the pulse, then snaps back to 1 when the pulse ends.
			this.gameObject.transform.localScale = Vector3.Lerp(new Vector3(1f,1f,1f), new Vector3(2f,2f,2f), scaleLerpTime / scaleLerpTimeLimit);
		}
		else if (scaleLerping){
			scaleLerping = false;
			scaleLerpTime = 0;
			scaleLerpTimeLimit = 0;
			this.gameObject.transform.localScale = new Vector3(1f,1f,1f);
			myRune.GetComponent<SpriteRenderer> ().color = activeTint;
		}

		if (myDamageText != null) {
			UpdateDamageText ();
		}

		if (active && p) {
			if (!p.isPlaying)
				p.Play();
			// Particle alpha follows energy.
			p.startColor = new Color(activeColor.r, activeColor.g, activeColor.b, energy);
			int count = p.GetParticles(particles);
			for (int i = 0; i < count; i++)
			{
				// Each frame moves every particle a deltaTime × particleSpeed fraction of the way
				// toward the parent's offset from this rune.
				particles[i].position = Vector3.Lerp(particles[i].position, this.transform.parent.transform.position - this.transform.position, Time.deltaTime * particleSpeed);
			}
			p.SetParticles(particles, count);
		}
		else if (p && !p.isPaused) {
			p.Clear();
			p.Pause();
		}



	}

	private void TakeDamage(Color c){
		if (active && invulnerabilityTime <= 0) {
			this.energy = Mathf.Clamp (this.energy -= 0.2f, 0f, 1f);

			invulnerabilityTime = 0.4f;
			HitReact (0);
		}

	}

	public void TakeDamage (Projectile proj){
		int shotBy = proj.shotBy;
		// The owner is the Fighter two levels up, so a rune ignores its own player's shots.
		int originalOwner = transform.parent.parent.GetComponent<Fighter> ().playerIndex;
		if (shotBy != originalOwner && this.active && invulnerabilityTime <= 0) {
			// Each counted hit costs 0.6, and the result is clamped at 0.
			this.energy = Mathf.Clamp (this.energy -= 0.6f, 0f, 1f);
			invulnerabilityTime = 0.4f;
			HitReact (shotBy);
			AudioManager.PlayGlassSmash ();
			// Only a hit that counts destroys the projectile.
			Destroy (proj.gameObject);
		}
	}
}
