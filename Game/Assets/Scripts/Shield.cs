/*
 * Component whose Start and Update callbacks are empty, so it adds no behaviour.
 */
using UnityEngine;

public class Shield : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
