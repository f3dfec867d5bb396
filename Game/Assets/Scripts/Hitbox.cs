using UnityEngine;

/// <summary>
/// Plain data: a rectangle in sprite pixels and the color that decides whether it is a hurtbox or
/// an attack box.
/// </summary>
public class Hitbox {

	public Rect bounds;
	public Color color;

	public Hitbox(Rect bounds, Color color) {
		this.bounds = bounds;
		this.color = color;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
