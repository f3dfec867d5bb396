/*
 * Shows one player's energy for one trait on a progress bar. On the first Update it takes the
 * label text and colour from the rune with this trait id and finds the fighter. From then on it
 * copies that fighter's trait energy into the bar every frame.
 */
using UnityEngine;

public class EnergyBarScript : MonoBehaviour
{
	public int playerNumber;
	public Fighter.Traits id;
	private bool set = false;
	private UILabel label;
	private UIProgressBar bar;
	private Fighter myFighter;

	// Use this for initialization
	void Start ()
	{
		label = (UILabel)this.gameObject.GetComponentInChildren(typeof(UILabel));
		bar = (UIProgressBar)this.gameObject.GetComponentInChildren(typeof(UIProgressBar));
	}

	void SetBars()
	{
		Rune[] runes = FindObjectsOfType<Rune>();
		// If several runes share the id, the last one found sets the name and colour.
		foreach (Rune rune in runes)
		{
			if (rune.id == id)
			{
				label.text = rune.GetName();
				bar.foregroundWidget.color = rune.activeColor;
			}
		}

		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		// Only the first two objects tagged Player are considered. The second is used whenever the
		// first's index differs.
		if (players[0].GetComponent<Fighter>().playerIndex == playerNumber)
		{
			myFighter = players[0].GetComponent<Fighter>();
		}
		else
		{
			myFighter = players[1].GetComponent<Fighter>();
		}
		set = true;
	}

	// Update is called once per frame
	void Update ()
	{
		if (!set)
			SetBars();
		bar.value = myFighter.GetTraitEnergy(id);
	}
}
