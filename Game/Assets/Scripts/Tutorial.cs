using UnityEngine;

// Records the moves practised in the tutorial: Fighter and Drunkan set these.
public class Tutorial : MonoBehaviour {

	/// <summary>
	/// Each flag starts false and counts as done once it is true.
	/// </summary>
	public bool runepositionspressing;
	public bool runeshieldpressing;
	public bool jumppressing;
	public bool leftpressing;
	public bool rightpressing;
	public bool crouchpressing;
	public bool evadepressing;
	public bool bodybusterpressing;
	public bool runebusterpressing;
}
