/*
 * Bobs the object up and down: each frame it moves by the offset worked out on the previous frame,
 * then advances a sine phase.
 */
using UnityEngine;

public class Hover : MonoBehaviour {

    public float hoverSpeed = 3f;

    public float hoverRange = .01f;

    private float hoverDelta;

    private float hoverTime;
	// Use this for initialization
	void Start ()
    {
        // A random starting phase keeps several hovering objects out of step with each other.
        hoverTime = Random.Range(0.0f, 2.0f);
	}
	
	// Update is called once per frame
	void Update ()
    {
        transform.Translate(Vector3.up * hoverDelta);

        float additionalSpeed = active ? hoverSpeed * 2f : 0;
        // While active is true the phase advances at three times hoverSpeed.
        hoverTime += (hoverSpeed + additionalSpeed) * Time.deltaTime;
        hoverDelta = Mathf.Sin(hoverTime) * hoverRange;
    }
}
