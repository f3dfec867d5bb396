/*
 * Draws Texture2 each GUI pass as a 120-pixel square near the screen's bottom-left corner.
 */
using UnityEngine;
using System;

[Serializable]
public class UIbackground : MonoBehaviour
{
	public Texture2D Texture2;

	public void Start()
	{
		
	}
	
	public void Update()
	{
		
	}
	
	public void OnGUI()
	{
		GUI.depth = -1;
		
		// Offsets cancel: the square lands at x 15, y Screen.height minus 130, ten pixels above
		// the bottom.
		GUI.BeginGroup(new Rect(-Screen.width / 2 + 75, Screen.height / 2 - 70, Screen.width, Screen.height));
		GUI.DrawTexture(new Rect(Screen.width / 2 - 60, Screen.height / 2 - 60, 120, 120), Texture2);
		GUI.EndGroup();
		
		GUI.depth = -1;
	}
	
	public void Main()
	{
		
	}
}
