/*
 * Shake saves the current position and sets an intensity. Each frame Update then offsets the
 * object by a random point inside a sphere of that radius, lowers the intensity and snaps back to
 * the saved origin when it runs out.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
	
	private Vector3 originPosition;
	public float shake_decay;
	public float shake_intensity;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (shake_intensity > 0) {
			transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
			// Decay is per frame, not per second. DaddyShake (0.4 lowered by 0.008) lasts 50
			// frames.
			shake_intensity -= shake_decay;
			if (shake_intensity <= 0)
				transform.position = originPosition;
		}	
	}

	public void RuneShake() {
		Shake(.2f, .1f);
	}
	public void DaddyShake() {
		Shake(.4f, .008f);
	}

	public void Shake(float intensity, float decay)
	{
		originPosition = transform.position;
		shake_intensity = intensity;
		shake_decay = decay;
	}
}
