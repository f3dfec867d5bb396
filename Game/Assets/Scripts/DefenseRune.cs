using UnityEngine;

public class DefenseRune : Rune
{
	// Use this for initialization
	void Start () {

        activeColor = new Color32(175, 18, 246, 255);
        // Same hue as activeColor; only alpha drops, from 255 to 50.
        inactiveColor = new Color32(175, 18, 246, 50);

        base.Start();

        id = Fighter.Traits.Defense;
        name = "Defense";
	}
	
	// Update is called once per frame
	void Update () {
        base.Update();
	}
}
