/*
 * Places this object's Rune children on a circle of radius and moves them between layouts by
 * writing each rune's positionId, destinationPosition and inShield, which the runes then act on.
 * Start numbers the runes in child order, and later layouts read them back through GetRunes;
 * positionId is the rune's slot, which shielding leaves alone so RuneReturn can send it back.
 * Update separately eases the set's localScale toward SetScale's target.
 */
using UnityEngine;

public class RuneSet : MonoBehaviour {

	public float radius;
	public bool runeReturning;

	private Vector3 center;
	private Vector3 scaleFrom = Vector3.one;
	private Vector3 scaleTo = Vector3.one;
	private float scaleTime;
	private float scaleTimer;
	private float timedScaleLeft;

	void Start () {
		Rune[] runes = GetRunes();
		for (int i = 0; i < runes.Length; i++) {
			runes[i].positionId = i;
			// Placed directly at start; later layouts only set destinationPosition for the rune to
			// move to.
			runes[i].transform.localPosition = Slot(i, runes.Length);
		}
	}

	void Update () {
		// A timed scale takes priority and pauses the eased one, as scaleTimer does not advance
		// meanwhile.
		if (timedScaleLeft > 0) {
			timedScaleLeft -= Time.deltaTime;
			if (timedScaleLeft <= 0) {
				transform.localScale = scaleTo;
			}
		}
		else if (scaleTimer < scaleTime) {
			scaleTimer += Time.deltaTime;
			// Vector3.Lerp clamps the ratio, so the frame that passes scaleTime lands exactly on
			// scaleTo.
			transform.localScale = Vector3.Lerp(scaleFrom, scaleTo, scaleTimer / scaleTime);
		}
	}

	// Slot 0, where a rune rests, is straight above the centre; the others lie evenly round the circle.
	private Vector2 Slot (int positionId, int count) {
		// With 4 runes, positionId 1 gives 180 degrees, (-radius, 0), and positionId 3 gives 360,
		// (radius, 0).
		float angle = Mathf.Deg2Rad * (90f + 360f * positionId / count);
		return new Vector2(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius);
	}

	public Rune[] GetRunes () {
		// One entry per child, in child order; a child without a Rune gives a null entry.
		Rune[] runes = new Rune[transform.childCount];
		for (int i = 0; i < runes.Length; i++) {
			runes[i] = transform.GetChild(i).GetComponent<Rune>();
		}
		return runes;
	}

	public void SetRuneActivity () {
		foreach (Rune rune in GetRunes()) {
			// Only the rune in slot 0 goes inactive, and only while it is out of shield.
			rune.active = rune.inShield || rune.positionId != 0;
		}
	}

	public void RotateRunesLeft () {
		Rotate(-1);
	}

	public void RotateRunesRight () {
		Rotate(1);
	}

	private void Rotate (int step) {
		Rune[] runes = GetRunes();
		foreach (Rune rune in runes) {
			// Adding the length before the second % wraps negatives: with 5 runes, slot 0 stepped
			// by -1 gives (-1 + 5) % 5 = 4.
			rune.positionId = ((rune.positionId + step) % runes.Length + runes.Length) % runes.Length;
			rune.destinationPosition = Slot(rune.positionId, runes.Length);
			rune.inShield = false;
		}
	}

	public void RuneShieldLeft () {
		Shield(-1);
	}

	public void RuneShieldRight () {
		Shield(1);
	}

	// The runes line up as a wall on that side of the screen, whichever way the fighter faces.
	private void Shield (int side) {
		Rune[] runes = GetRunes();
		// Rune positions are local, so under a negative x scale side is flipped to keep the wall
		// on the screen side asked for.
		float x = transform.lossyScale.x < 0 ? -side * radius : side * radius;
		for (int i = 0; i < runes.Length; i++) {
			// With radius .5 and 5 runes, y runs from -0.4 to 0.4 in steps of 2 * radius / count =
			// 0.2.
			runes[i].destinationPosition = new Vector2(x, (i - (runes.Length - 1) / 2f) * 2f * radius / runes.Length);
			runes[i].inShield = true;
		}
		runeReturning = false;
	}

	public void RuneReturn () {
		Rune[] runes = GetRunes();
		foreach (Rune rune in runes) {
			rune.destinationPosition = Slot(rune.positionId, runes.Length);
			rune.inShield = false;
		}
		runeReturning = true;
	}

	public void SetAnchorCenter (Vector3 pos) {
		center = pos;
		transform.localPosition = pos;
	}

	public void SetAnchorRelative (float x, float y) {
		// With center (2, 1, 0), x -1 and y 1 give (-2, 1, 0); z is kept.
		transform.localPosition = new Vector3(center.x * x, center.y * y, center.z);
	}

	public Vector3 GetAnchor () {
		return transform.position;
	}

	public void SetColorTint (Color tint) {
		foreach (Rune rune in GetRunes()) {
			rune.SetTint(tint);
		}
	}

	// Called again with the same scale, the set keeps going towards it.
	public void SetScale (float x, float y, float time) {
		if (new Vector3(x, y, 1f) == scaleTo) {
			return;
		}
		scaleFrom = transform.localScale;
		scaleTo = new Vector3(x, y, 1f);
		scaleTime = time;
		scaleTimer = 0;
		// Needed because Update only eases while scaleTimer < scaleTime, which a zero or negative
		// time never meets.
		if (time <= 0) {
			transform.localScale = scaleTo;
		}
	}

	// Takes this scale at once, and the last SetScale's again after time seconds.
	public void SetScaleTimed (float x, float y, float time) {
		transform.localScale = new Vector3(x, y, 1f);
		timedScaleLeft = time;
	}
}
