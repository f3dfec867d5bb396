/*
 * Runs a fighter character through two Unity callbacks. FixedUpdate polls held keys to walk, turn,
 * crouch, jump and dash, while Update copies the animator's layer-0 state hash into currentState,
 * which the input handlers and the landing check then test to decide what is allowed. Attack input
 * either steps through a three-hit neutral combo or, through the Hold methods, arms a charge by
 * storing a state in the inherited smashing field. Update then freezes the animator while the
 * charge grows, and Smash replays that state with damage scaled by the charge. SpawnProjectile
 * picks a prefab from whichever attack state is playing, and cooldown timers counted down in
 * Update gate new attacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class Drunkan : Fighter {


	/// <summary>
	/// Walking speed in units per second, multiplied by Time.deltaTime in FixedUpdate.
	/// </summary>
	public float speed;
	/// <summary>
	/// Impulse applied by a dash; a new dash is also refused until the body's speed drops below
	/// half of this value.
	/// </summary>
	public float evadeForce;
	public float jumpForce;
	/// <summary>
	/// Normal gravityScale. Update restores it whenever the scale has dropped below it and the
	/// attack-fall case does not apply.
	/// </summary>
	public float gravity;
	public float attackGravity;
	/// <summary>
	/// Set as soon as a jump starts and cleared only by a collision with an object named "floor",
	/// so jumps cannot repeat in mid-air.
	/// </summary>
	public bool inAir;
		


	/// <summary>
	/// Seconds until another attack may start; every attack entry point requires it to be at or
	/// below zero.
	/// </summary>
	private float attackCooldown = 0;
	private float projectileCooldown = 0;
	/// <summary>
	/// Seconds left in which another BodyBuster press continues the neutral combo, with comboNum
	/// holding the current step.
	/// </summary>
	private float comboTime = 0;
	private int comboNum = 1;

	private Animator anim;

	int layerIndex;

	public GameObject boozeProjectile;
	public GameObject waveProjectile;
	public GameObject barrelProjectile;

	public Sprite smashSprite;

	/// <summary>
	/// Hashes compared against the animator's nameHash for layer 0, which Update stores in
	/// currentState.
	/// </summary>
	static int idle = Animator.StringToHash("Base.Idle");
	static int idleToWalk = Animator.StringToHash("Base.IdleToWalk");
	static int walk = Animator.StringToHash("Base.Walk");
	static int jump = Animator.StringToHash("Base.Jump");
	static int jumpEnd = Animator.StringToHash("Base.JumpEnd");
	static int crouch = Animator.StringToHash("Base.Crouch");
	static int crouchIdle = Animator.StringToHash("Base.CrouchIdle");

	static int hit = Animator.StringToHash("Base.Hit");
	static int hit2 = Animator.StringToHash("Base.Hit2");
	static int knockdown = Animator.StringToHash("Base.Knockdown");

	static int BodyBusterNeutral1 = Animator.StringToHash("Base.BBNeutral1");
	static int BodyBusterNeutral2 = Animator.StringToHash("Base.BBNeutral2");
	static int BodyBusterNeutral3 = Animator.StringToHash("Base.BBNeutral3");
	static int BodyBusterDown = Animator.StringToHash("Base.BBDown");
	static int BodyBusterAirDown = Animator.StringToHash("Base.BBAirDown");
	static int BodyBusterForward = Animator.StringToHash("Base.BBForward");
	static int BodyBusterUp = Animator.StringToHash("Base.BBUp");
	static int RuneBusterNeutral = Animator.StringToHash("Base.RB");

	/// <summary>
	/// States in which a falling fighter uses attackGravity and FixedUpdate leaves the jump
	/// parameter alone.
	/// </summary>
	static List<int> AirAttacks = new List<int>(){BodyBusterNeutral1, BodyBusterNeutral2, BodyBusterNeutral3, BodyBusterAirDown,
												BodyBusterForward, BodyBusterUp, RuneBusterNeutral};
	/// <summary>
	/// Serves two uses: a smashing value in this list means a charge is armed, and a currentState
	/// in it keeps inSmashAnimation set. Because idle is listed, returning to idle does not clear
	/// the smash flag.
	/// </summary>
	public static List<int> SmashAttacks = new List<int>{idle, BodyBusterAirDown, BodyBusterForward, BodyBusterUp, BodyBusterDown};


	/// <summary>
	/// Refreshed only in Update, so FixedUpdate works with the value from the most recent frame.
	/// </summary>
	int currentState;

	//vars for screen bounds
	float LEFT_BOUND;
	float RIGHT_BOUND;


	/// <summary>
	/// Fixed at 100 for this fighter.
	/// </summary>
	public override float MaxHP()
	{
		return 100;
	}

	protected override void Start() {
		base.Start();

		// Falls back to "Speed" when no choice is stored. Player index 0 reads the P1 key and any
		// other index reads the P2 key.
		string runeSetName = "Speed";
		if (playerIndex == 0){
			runeSetName = PlayerPrefs.GetString("ChosenRuneSetP1", runeSetName);
		}else{
			runeSetName = PlayerPrefs.GetString("ChosenRuneSetP2", runeSetName);
		}

		GameObject runeSetPrefab = (GameObject)Resources.Load("RuneSets/" + runeSetName, typeof(GameObject));
		SetRunes(runeSetPrefab);

		// Trait ranges for this fighter: Speed 100 to 150, Offense 2 to 20, Defense 0 to 5.
		minTraits.Add(Traits.Speed, 100.0f);
		minTraits.Add(Traits.Offense, 2.0f);
		minTraits.Add(Traits.Defense, 0);

		maxTraits.Add(Traits.Speed, 150.0f);
		maxTraits.Add(Traits.Offense, 20.0f);
		maxTraits.Add(Traits.Defense, 5.0f);

		inAir = false;
		anim = GetComponent<Animator>();

		GetComponent<HitboxController>().playerIndex = playerIndex;

		//calculate bounds for screen
		LEFT_BOUND = GetComponent<BoxCollider2D>().bounds.extents.x + GameObject.Find("left").GetComponent<BoxCollider2D>().bounds.max.x;
		// The limits are the inner edges of the objects named "left" and "right", moved inward by
		// half this fighter's collider width. For example, with a half-width of 0.5 and a left
		// wall ending at x = -8, LEFT_BOUND is -7.5. FixedUpdate tests the limit before
		// translating, so the final step can pass it slightly.
		RIGHT_BOUND = -(GetComponent<BoxCollider2D>().bounds.extents.x) + GameObject.Find("right").GetComponent<BoxCollider2D>().bounds.min.x;

		InitializeMoveList();
    }

	public void FixedUpdate() {

		// While shielding, walking stops and currentState is forced to idle for this step,
		// skipping all movement, jump, dash and rune input until Update reads the animator again.
		if(shielding)
		{
			anim.SetBool("walk", false);
			currentState = idle;
			return;
		}

		// Once airborne, the jump parameter is reset, except during an air attack or while the
		// animator is frozen for a charge.
		if(anim.GetBool("jump") && inAir && !AirAttacks.Contains(currentState) && anim.enabled){
			anim.SetBool("jump", false);
			if (tutMode ){
				tutorial.jumppressing = true;
			}
		}


		// Translation happens only in walk, idleToWalk or jump and only inside the bounds; when
		// both directions are held, left wins.
		if((currentState == walk || currentState == jump || currentState == idleToWalk)&&
			leftKey.CheckKeyHeld(playerIndex) && this.transform.position.x > LEFT_BOUND && anim.enabled)
		{
			transform.Translate(-speed*Time.deltaTime, 0, 0);
			if (tutMode ){
				tutorial.leftpressing = true;
			}
		}
		else if((currentState == walk || currentState == jump || currentState == idleToWalk)&&
				rightKey.CheckKeyHeld(playerIndex) && this.transform.position.x < RIGHT_BOUND && anim.enabled)
		{
			transform.Translate(speed*Time.deltaTime, 0, 0);
			if (tutMode ){
				tutorial.rightpressing = true;
			}
		} 

		// The two halves together cover both facings. The test reduces to: left or right is held
		// while neither x nor y is held.
		if( (((this.transform.localScale.x > 0 && leftKey.CheckKeyHeld(playerIndex)) 
			|| (this.transform.localScale.x < 0 && rightKey.CheckKeyHeld(playerIndex)))
				&& !(xKey.CheckKeyHeld(playerIndex) || yKey.CheckKeyHeld(playerIndex)))

			|| (((this.transform.localScale.x < 0 && leftKey.CheckKeyHeld(playerIndex)) 
				|| (this.transform.localScale.x > 0 && rightKey.CheckKeyHeld(playerIndex)))
				&& !(xKey.CheckKeyHeld(playerIndex) || yKey.CheckKeyHeld(playerIndex))) )
		{
			anim.SetBool("walk", true);

			// Facing flips only in the walking states and only when exactly one direction is held.
			// For example, facing right (scale 1) with only left held sets scale x to -1.
			if( (currentState == walk || currentState == idleToWalk) && leftKey.CheckKeyHeld(playerIndex) && !rightKey.CheckKeyHeld(playerIndex) && this.transform.localScale.x > 0) {
				this.transform.localScale = 
					new Vector3(-1, this.transform.localScale.y, this.transform.localScale.z);
			}
			else if( (currentState == walk || currentState == idleToWalk) && rightKey.CheckKeyHeld(playerIndex)  && !leftKey.CheckKeyHeld(playerIndex)
				&& this.transform.localScale.x < 0)
			{
				this.transform.localScale = new Vector3(1, this.transform.localScale.y, this.transform.localScale.z);
			}
		}
		else
		{
			anim.SetBool("walk", false);
		}

        
		// Crouching is cleared only on the frame down is released. Holding x or y while down is
		// held leaves the previous crouching value as it was.
		if( downKey.CheckKeyHeld(playerIndex) && !xKey.CheckKeyHeld(playerIndex) && !yKey.CheckKeyHeld(playerIndex))
		{
			anim.SetBool("crouching", true);
            runeSet.SetScale(1.2f, 0.4f, 0.2f);
            runeSet.SetAnchorRelative(1f, 0.5f);
			if (tutMode ){
				tutorial.crouchpressing = true;
			}
		}
		else if(downKey.CheckKeyReleased(playerIndex))
		{
			anim.SetBool("crouching", false);
            runeSet.SetScale(1f, 1f, 0.2f);
            runeSet.SetAnchorRelative(1f, 1f);
		}

		// A jump needs the fighter grounded and not in a hit or knockdown state. Setting inAir
		// here blocks further jumps until landing.
		if( upKey.CheckKey(playerIndex) && !xKey.CheckKeyHeld(playerIndex) && 
			!yKey.CheckKeyHeld(playerIndex) && !inAir && currentState != hit && 
			currentState != hit2 && currentState != knockdown) {
	
			anim.SetBool("jump", true);
			inAir = true;
			anim.SetBool("inAir", true);
			rigidbody2D.AddForce(Vector2.up * jumpForce, ForceMode2D.Impulse);
            runeSet.SetScaleTimed(1.2f, 0.4f, 0.5f);
            AudioManager.PlayJump();
		}
		else if(upKey.CheckKeyReleased(playerIndex))
		{
			anim.SetBool("jump", false);
		}

		// Example: with evadeForce 10, a dash starts only while speed is under 5, so dashes cannot
		// chain while one is still fast.
		if(anim.enabled && bKey.CheckKeyPressed(playerIndex) && Mathf.Abs(rigidbody2D.velocity.magnitude) < evadeForce/2) {
			float oppPos = 0;
			// The opponent is taken to be the first sibling under the same parent; if there is
			// none, oppPos stays 0.
			foreach (Transform child in transform.parent.transform) {
				if (child.gameObject != this.gameObject){
					oppPos = child.position.x;
					break;
				}
			}
			// Dashes go right only when right is held and left otherwise, even with no direction
			// held. Whether it plays as forward or back depends on which side the opponent is on.
			if(rightKey.CheckKeyHeld(playerIndex)) {
				rigidbody2D.AddForce(Vector2.right * evadeForce, ForceMode2D.Impulse);
				if (oppPos > transform.position.x) {
					anim.Play("DashForward");
                    runeSet.SetScaleTimed(0.2f, 0.2f, 0.3f);
                    AudioManager.PlayRandomDrunkanFart();
				} else {
					anim.Play("DashBack");
                    runeSet.SetScaleTimed(0.2f, 0.2f, 0.3f);
                    AudioManager.PlayRandomDrunkanFart();
                }

			}
			else {
				rigidbody2D.AddForce(-Vector2.right * evadeForce, ForceMode2D.Impulse);
				if (oppPos > transform.position.x) {
					anim.Play("DashBack");
                    runeSet.SetScaleTimed(0.2f, 0.2f, 0.3f);
                    AudioManager.PlayRandomDrunkanFart();
                } else {
					anim.Play("DashForward");
                    runeSet.SetScaleTimed(0.2f, 0.2f, 0.3f);
                    AudioManager.PlayRandomDrunkanFart();
                }
			}
			if (tutMode ){
				tutorial.evadepressing = true;
			}
		}

        // The right stick fires RuneBuster only when its released flag is set and a press
        // registers; otherwise its release is polled.
        if (rightStick.released && rightStick.CheckKeyPressed(playerIndex))
        {
            RuneBuster();
        }
        else
        {
            rightStick.CheckKeyReleased(playerIndex);
        }
	}

	public void Update() {
        base.Update();

		// Reads layer 0 once per frame; every later comparison in this class uses this cached
		// hash.
		currentState = anim.GetCurrentAnimatorStateInfo(0).nameHash;

		// Leaving every SmashAttacks state ends the smash and resets its damage to zero.
		if (inSmashAnimation && !SmashAttacks.Contains(currentState))
		{
			inSmashAnimation = false;
			smashDamage = 0;
		}

		// Falling during an air attack, or while the animator is disabled for a charge, switches
		// to attackGravity.
		if(rigidbody2D.velocity.y < 0 && ((AirAttacks.Contains(currentState) && inAir) || !anim.enabled)) {
			rigidbody2D.gravityScale = attackGravity;
		}
		else if(rigidbody2D.gravityScale < gravity) {
			rigidbody2D.gravityScale = gravity;
		}

		// When not walking, the fighter turns to face each sibling. For example, scale 1 at x = 3
		// with the opponent at x = 1 flips to -1. Only exact ±1 scales are tested.
		if(currentState != walk && currentState != idleToWalk) {
			foreach (Transform child in transform.parent.transform) {
				if (child.gameObject != this.gameObject) {
					if ((transform.localScale.x == 1 && transform.position.x > child.position.x) 
						|| (transform.localScale.x == -1 && transform.position.x < child.position.x))
					{
						transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
					}
				}
			}
		}

		// Timers can dip slightly below zero, which the <= 0 checks accept.
		if(attackCooldown > 0) attackCooldown -= Time.deltaTime;
		if(projectileCooldown > 0) projectileCooldown -= Time.deltaTime;
		if (comboTime > 0) comboTime -= Time.deltaTime;

		// While charging, the sprite is swapped and the animator stopped. The rune set shrinks
		// linearly: with maxSmashTime 2, after 1 s its scale is 0.5.
		if (SmashAttacks.Contains(smashing)) { // Holding a smash version of an attack
			GetComponent<SpriteRenderer>().sprite = smashSprite;
			anim.enabled = false;
			if (currentSmashTime < maxSmashTime) {
				runeSet.SetScale(1 - currentSmashTime / maxSmashTime, 1 - currentSmashTime / maxSmashTime, 0.1f);
				currentSmashTime += Time.deltaTime;
				// Clamping to maxSmashTime makes the next frame take the release branch.
				if (currentSmashTime > maxSmashTime) {
					currentSmashTime = maxSmashTime;
				}

			}
			else { //Released smash attack
                // Reached automatically once the charge is full. The directional BodyBuster
                // handlers call Smash earlier without the camera shake.
                Smash();
                runeSet.SetScale(1f, 1f, 0.2f);
                Camera.main.GetComponent<CameraShake>().DaddyShake();
            }
		}
	}

	/// <summary>
	/// Damage values keyed by state hash, so they can be matched against currentState.
	/// </summary>
	void InitializeMoveList() {
		DamagePerMove.Add(BodyBusterNeutral1, 0.3f);
		DamagePerMove.Add(BodyBusterNeutral2, 0.3f);
		DamagePerMove.Add(BodyBusterNeutral3, 0.5f);
		DamagePerMove.Add(BodyBusterForward, 0.4f);
		DamagePerMove.Add(BodyBusterDown, 0.4f);
		DamagePerMove.Add(BodyBusterUp, 0.4f);
		DamagePerMove.Add(BodyBusterAirDown, 0.4f);
		DamagePerMove.Add(RuneBusterNeutral, 0.4f);
	}

	/// <summary>
	/// Plays the stored state before clearing smashing, then restarts the animator. Damage is the
	/// charge fraction, for example 0.5 s of a 2 s maximum gives 0.25, and it stays set until
	/// Update sees a state outside SmashAttacks.
	/// </summary>
	void Smash() {
		anim.Play(smashing);
		smashing = -1;
		anim.enabled = true;
		smashDamage = currentSmashTime / maxSmashTime;
		currentSmashTime = 0.0f;
		inSmashAnimation = true;
		attackCooldown = 0.5f;
		anim.SetBool("inAir", false);
		anim.SetBool("jump", false);
		if (tutMode) {
			tutorial.bodybusterpressing = true;
		}
	}

	/// <summary>
	/// Every projectile shares one 0.2 s cooldown, and states other than RB, BBDown and BBForward
	/// spawn nothing.
	/// </summary>
	public void SpawnProjectile(Vector2 loc){ 
		if (projectileCooldown <= 0){
			if (currentState == RuneBusterNeutral){
                Projectile proj = ((GameObject)Instantiate(boozeProjectile, loc, Quaternion.identity)).GetComponent<Projectile>();
                proj.shotBy = playerIndex;
                proj.movementVector = Vector2.right * transform.localScale.x;
                proj.transform.localScale = new Vector3(transform.localScale.x, proj.transform.localScale.y, proj.transform.localScale.z);
                projectileCooldown = 0.2f;

                if (rightStick.CheckKeyPressed(playerIndex))
                {
                    Vector2 dir = rightStick.GetVector(playerIndex);
                    // Aiming with the stick rotates the first child to the stick angle in degrees
                    // and replaces the facing direction with the normalized stick vector.
                    float _angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
                    proj.transform.GetChild(0).rotation = Quaternion.AngleAxis(_angle, Vector3.forward);
                    proj.movementVector = dir.normalized;
                }
            } else if (currentState == BodyBusterDown) {
                Projectile proj;
                if (transform.localScale.x > 0) {
                    // The wave is placed ahead of the fighter by smashDamage × 10, so a charge of
                    // 0.5 puts it 5 units away, and it does not move.
                    proj = ((GameObject)Instantiate(waveProjectile,
                                new Vector2(loc.x + smashDamage * 10, loc.y), Quaternion.identity)).GetComponent<Projectile>();
                } else {
                    proj = ((GameObject)Instantiate(waveProjectile,
                                new Vector2(loc.x - smashDamage * 10, loc.y), Quaternion.identity)).GetComponent<Projectile>();
                }
                proj.shotBy = playerIndex;
                proj.movementVector = Vector2.zero;
                proj.transform.localScale = new Vector3(transform.localScale.x, proj.transform.localScale.y, proj.transform.localScale.z);
                projectileCooldown = 0.2f;
            }
            else if (currentState == BodyBusterForward)
            {
                Projectile proj = ((GameObject)Instantiate(barrelProjectile, loc, Quaternion.identity)).GetComponent<Projectile>();
                proj.shotBy = playerIndex;
                proj.movementVector = Vector2.right * transform.localScale.x;
                proj.transform.localScale = new Vector3(transform.localScale.x, proj.transform.localScale.y, proj.transform.localScale.z);
                projectileCooldown = 0.2f;
            }
		}
	}

	private void OnCollisionEnter2D(Collision2D collider) {
		// Landing counts only on an object named "floor". It resets the combo and adds a 0.2 s
		// cooldown.
		if (currentState != jumpEnd && inAir && collider.gameObject.name == "floor") {
			anim.Play("JumpEnd");
			inAir = false;
			anim.SetBool("inAir", false);
			anim.SetBool("jump", false);
			comboNum = 1;
			attackCooldown = 0.2f;
		}
	}

	/// <summary>
	/// Movement comes from polling keys in FixedUpdate, so these handlers do nothing.
	/// </summary>
	public override void Jump() {
	}

	public override void MoveLeft() {
	}

	public override void MoveRight() {
	}

	public override void Crouch() {
	}

	/// <summary>
	/// Combo trace: a first press plays BBNeutral1 and opens a 0.5 s window. A press inside the
	/// window plays BBNeutral2 and reopens the window. A third press plays BBNeutral3, resets to
	/// step 1 and sets a 0.5 s cooldown. Presses are refused during BBNeutral3 itself and while a
	/// charge is armed.
	/// </summary>
	public override void BodyBuster() {
		if (currentState != hit && currentState != hit2 && currentState != knockdown &&
			currentState != BodyBusterNeutral3 && attackCooldown <= 0 && !SmashAttacks.Contains(smashing)) {
			attackCooldown = 0.2f;
			if (comboTime > 0) {
				comboNum += 1;
				if (comboNum >= 3) {
					comboNum = 1;
					comboTime = 0;
					attackCooldown = 0.5f;
					anim.Play("BBNeutral3");
                    AudioManager.PlayRandomDrunkanAttack();
				}
				else if (comboNum >= 2) {
					comboTime = 0.5f;
					anim.Play("BBNeutral2", 0, 0);
                    AudioManager.PlayRandomDrunkanAttack();
				}
			}
			else {
				comboNum = 1;
				comboTime = 0.5f;
				anim.Play("BBNeutral1", 0, 0);
                AudioManager.PlayRandomDrunkanAttack();
			}
				
		}
		// Set on every call, whether or not an attack started.
		if (tutMode) {
			tutorial.bodybusterpressing = true;
		}
	}

	/// <summary>
	/// Each directional release only fires an armed charge; the stored smashing state decides the
	/// attack, not the direction.
	/// </summary>
	public override void LeftBodyBuster() {
		if (currentState != hit && currentState != hit2 && currentState != knockdown && 
			attackCooldown <= 0 && SmashAttacks.Contains(smashing)) {
			Smash();
			AudioManager.PlayRandomDrunkanAttack();
		}

    }

    public override void RightBodyBuster() {
		if (currentState != hit && currentState != hit2 && currentState != knockdown && 
			attackCooldown <= 0 && SmashAttacks.Contains(smashing)) {
			Smash();
            AudioManager.PlayRandomDrunkanAttack();
        }

    }

	public override void UpBodyBuster() {
		if (currentState != hit && currentState != hit2 && currentState != knockdown && 
			attackCooldown <= 0 && SmashAttacks.Contains(smashing)) {
			Smash();
            AudioManager.PlayRandomDrunkanAttack();
        }

    }

	public override void DownBodyBuster() {
		if (currentState != hit && currentState != hit2 && currentState != knockdown && 
			attackCooldown <= 0 && SmashAttacks.Contains(smashing)) {
			Smash();
            AudioManager.PlayRandomDrunkanAttack();
        }
	}

	/// <summary>
	/// Arms a charge without starting it. Left and right both store BodyBusterForward.
	/// </summary>
	public override void LeftBodyBusterHold() {
		if (currentState != hit && currentState != hit2 && currentState != knockdown && 
			attackCooldown <= 0 && !SmashAttacks.Contains(smashing)) {
			smashing = BodyBusterForward;
		}
	}

	public override void RightBodyBusterHold() {
		if (currentState != hit && currentState != hit2 && currentState != knockdown && 
			attackCooldown <= 0 && !SmashAttacks.Contains(smashing)){
			smashing = BodyBusterForward;
		}
	}

	public override void UpBodyBusterHold() {
		if (currentState != hit && currentState != hit2 && currentState != knockdown && 
			attackCooldown <= 0 && !SmashAttacks.Contains(smashing)) {
			smashing = BodyBusterUp;
		}
}

	public override void DownBodyBusterHold() {
		if (currentState != hit && currentState != hit2 && currentState != knockdown && 
			attackCooldown <= 0 && !SmashAttacks.Contains(smashing)) {
			// The air version is chosen only when the current state is exactly jump.
			if (currentState == jump) {
				smashing = BodyBusterAirDown;
			} else {
				smashing = BodyBusterDown;
			}
			
		}
	}

	/// <summary>
	/// Plays RB with a 0.5 s cooldown; the projectile itself comes from SpawnProjectile while RB is
	/// playing.
	/// </summary>
	public override void RuneBuster() {
		if (currentState != hit && currentState != hit2 && currentState != knockdown && attackCooldown <= 0 && !SmashAttacks.Contains(smashing)) {
			attackCooldown = 0.5f;
			anim.Play("RB");
			if (tutMode ){
				tutorial.runebusterpressing = true;
			}
		}
	}
}
