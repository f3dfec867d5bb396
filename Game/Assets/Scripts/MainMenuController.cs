/*
 * Starts the title and menu audio once, then polls each frame to open rune selection or the
 * tutorial scene.
 */
using UnityEngine;
using InControl;

public class MainMenuController : MonoBehaviour {

	// Use this for initialization
	void Start () { 
		AudioManager.PlayTitle();
		AudioManager.PlayMenuTheme();
	}
	
	// Update is called once per frame
	void Update () {
		// Confirm is tested first, so pressing it together with Action4 or T opens RuneSelection.
		if(InputManager.ActiveDevice.Action1.WasPressed || InputManager.ActiveDevice.MenuWasPressed || Input.GetKeyDown(KeyCode.Return))
        {
            Application.LoadLevel("RuneSelection");
        }
        else if(InputManager.ActiveDevice.Action4.WasPressed || Input.GetKeyDown(KeyCode.T))
        {
            Application.LoadLevel("Tutorial");
        }
	}
}
