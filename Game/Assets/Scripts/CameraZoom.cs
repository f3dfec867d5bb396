/*
 * Each LateUpdate fits an orthographic camera to two players. Their distance sets the zoom and
 * height, interpolated between the MIN and MAX limits. The x position follows their midpoint and
 * is then pushed so the view edges stay inside BOUNDS_MIN..BOUNDS_MAX. Height changes at once and
 * x eases toward its target. textx and texty hold the latest targets for readers.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour {
	public Transform player1;
	public Transform player2;
	public float smooth = 1.5f;
	public float MAX_SIZE = 190;
	public float MIN_SIZE = 100;
	public float MAX_Y = 80;
	public float MIN_Y = -13;
	private float MIN_X = 0;
	private float MAX_X = 157;
	private float BOUNDS_MIN = -16;
	private float BOUNDS_MAX = 16;
	public int MAX_DIST;
	public int MIN_DIST;

	public float textx;
	public float texty;
	
	void LateUpdate () {
		Camera cam = GetComponent<Camera>();
		Vector3 oldCam = transform.position;
		// Computed before the size changes below, so the edge checks use last frame's size and
		// position.
		Bounds camBounds = OrthographicBounds();
		Debug.Log("bounds: " + camBounds + " & min: " + camBounds.min + " & max: " + camBounds.max);

		float distance = Vector3.Distance(player1.position, player2.position);
		float newCamX = 0;
		float newCamY = 0;

		// Fully zoomed out: the camera x is pinned to MIN_X, ignoring where the players are.
		// Because this branch and the next cover every distance when MIN_DIST equals MAX_DIST, the
		// division below is never by zero.
		if (distance >= MAX_DIST) {
			cam.orthographicSize = MAX_SIZE;
			newCamY = MAX_Y;
			newCamX = MIN_X;
		} else if (distance <= MIN_DIST) {
			cam.orthographicSize = MIN_SIZE;
			newCamY = MIN_Y;

			//get the proper x value
			float leftMost = Mathf.Min(player1.position.x, player2.position.x);
			float rightMost = Mathf.Max(player1.position.x, player2.position.x);
			float diff = rightMost - leftMost;
			float midPoint = leftMost + diff/2;
			newCamX = Mathf.Min(Mathf.Max(midPoint, -MAX_X), MAX_X);
		} else {
			// Example with MIN_DIST 10, MAX_DIST 30 and distance 20: percent is 0.5, size is 100 +
			// 0.5*90 = 145 and y is -13 + 0.5*93 = 33.5.
			float percent = (distance - MIN_DIST) / (MAX_DIST - MIN_DIST);
			cam.orthographicSize = MIN_SIZE + (percent * (MAX_SIZE - MIN_SIZE));
			newCamY = MIN_Y + (percent * (MAX_Y - MIN_Y));

			float leftMost = Mathf.Min(player1.position.x, player2.position.x);
			float rightMost = Mathf.Max(player1.position.x, player2.position.x);
			float diff = rightMost - leftMost;
			float midPoint = leftMost + diff/2;
			newCamX = Mathf.Min(Mathf.Max(midPoint, -MAX_X), MAX_X);
		}

		// The edge check overrides the midpoint target, placing the camera one half-width inside
		// the crossed bound.
		if(camBounds.min.x < BOUNDS_MIN)
		{
			//Stop out from going off to the left
			newCamX = BOUNDS_MIN + camBounds.extents.x;
		}
		else if(camBounds.max.x > BOUNDS_MAX)
		{
			newCamX = BOUNDS_MAX - camBounds.extents.x;
		}

		textx = newCamX;
		texty = newCamY;

		// Both endpoints share newCamY, so y snaps while x moves smooth*deltaTime of the gap. That
		// is about 2.4% per frame at 1.5 and 60 fps.
		transform.position = Vector3.Lerp(new Vector3(oldCam.x, newCamY, oldCam.z), new Vector3(newCamX, newCamY, oldCam.z), smooth * Time.deltaTime);
	}

	public Bounds OrthographicBounds()
	{
		// Width comes from the full screen aspect, not from the camera's viewport rect.
		float screenAspect = (float)Screen.width / (float)Screen.height;
		float cameraHeight = camera.orthographicSize * 2;
		Bounds bounds = new Bounds(
			camera.transform.position,
			new Vector3(cameraHeight * screenAspect, cameraHeight, 0));
		return bounds;
	}

	public float getTextx() {
		return textx;
	}
	public float getTexty() {
		return texty;
	}
}
