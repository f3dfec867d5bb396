using UnityEngine;

public class SpeedRune : Rune {
	// Use this for initialization
	void Start () {

		// The two colours differ only in alpha: 255 when active, 50 when inactive.
		activeColor = new Color32(0, 168, 255, 255);
		inactiveColor = new Color32(0, 168, 255, 50);

		base.Start();
		id = Fighter.Traits.Speed;
		name = "Speed";
	}

	// Update is called once per frame
	void Update () {
		base.Update();
	}
}
