using UnityEngine;

public class OffenseRune : Rune {
	// Use this for initialization
	void Start () {

        activeColor = new Color32(176, 0, 0, 255);
        inactiveColor = new Color32(176, 0, 0, 255);

        base.Start();
        id = Fighter.Traits.Offense;
        name = "Offense";
	}
	
	// Update is called once per frame
	void Update () {
        base.Update();
	}
}
