using UnityEngine;

public class Player : MonoBehaviour {
    public GameObject fighter;
    Fighter fightScript;

	// Use this for initialization
	void Start () {
        // The prefab must sit under a Resources folder at this path, or Instantiate gets null.
        GameObject prefab = (GameObject)Resources.Load("Fighters/Anubis", typeof(GameObject));
        fighter = (GameObject)Instantiate(prefab);
        // Parenting makes the fighter move with this player.
        fighter.transform.parent = gameObject.transform;
        fightScript = fighter.GetComponent<Fighter>();
	}
	
	// Update is called once per frame
	void Update () {
        Demo();
	}

    void Demo()
    {

    }
}
