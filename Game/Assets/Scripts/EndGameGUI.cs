/*
 * Starts the level theme, then each frame checks both fighters' HP until one reaches zero. At that
 * point it hides the fighters, HUD and rune bars and shows the end panel with the winner's label
 * and sprite. The shown flag stops this from repeating, and ReplayClick loads the RuneSelection
 * scene.
 */
using UnityEngine;

public class EndGameGUI : MonoBehaviour
{
	public Fighter player1;
	public Fighter player2;

	public GameObject UI;
	public GameObject sprite1;
	public GameObject sprite2;
	public Camera cam;
	public UILabel victorLabel; 
	public GameObject endGamePanel;
	public GameObject runeBarsPanel;
	private bool shown;

	// Use this for initialization
	void Start ()
	{
		AudioManager.PlayLevelTheme();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!shown)
		{
			// Player 1 is checked first, so when both reach zero in the same frame Player 2 is
			// named the winner.
			if (player1.currentHP <= 0)
			{
				ActivateEndGameGUI("Player 2 Victory", sprite2);
			}
			else if (player2.currentHP <= 0)
			{
				ActivateEndGameGUI("Player 1 Victory", sprite1);
			}
		}
	}

	private void ActivateEndGameGUI(string victorString, GameObject spr)
	{
		player1.gameObject.active = false;
		player2.gameObject.active = false;
		UI.active = false;
		victorLabel.text = victorString;
		spr.active = true;
		endGamePanel.active = true;
		runeBarsPanel.active = false;
		shown = true;
	}

	public void ReplayClick()
	{
		Application.LoadLevel("RuneSelection");
	}
}
