/*
 * When the window size changes, fits this camera's viewport to the largest centred 16:9 area,
 * adding bars top and bottom or at the sides. It also rebuilds a background camera that draws
 * nothing and clears to black, so the bars show black.
 */
using UnityEngine;

public class ControllingCameraAspectScript : MonoBehaviour {
	static Camera backgroundCam;
	private float w;
	private float h;

	void Update () {
		if (Screen.width != w || Screen.height != h) {
			w = Screen.width;
			h = Screen.height;
			// Create a wide 16:9 space to represent the true game space
			float targetaspect = 16.0f / 9.0f;
			float windowaspect = (float)Screen.width / (float)Screen.height;
			// In a 4:3 window this is 1.333/1.778 = 0.75, giving a viewport height of 0.75 offset
			// by 0.125.
			float scaleheight = windowaspect / targetaspect;        
			
			Camera camera = GetComponent<Camera>();
			
			if (scaleheight < 1.0f)
			{  
				Rect rect = camera.rect;
				rect.width = 1.0f;
				rect.height = scaleheight;
				rect.x = 0;
				rect.y = (1.0f - scaleheight) / 2.0f;
				
				camera.rect = rect;
			}
			else // add pillarbox
			{
				// In a 21:9 window, 2.333/1.778 = 1.3125, so the width is about 0.762, centred at
				// x about 0.119.
				float scalewidth = 1.0f / scaleheight;
				
				Rect rect = camera.rect;
				
				rect.width = scalewidth;
				rect.height = 1.0f;
				rect.x = (1.0f - scalewidth) / 2.0f;
				rect.y = 0;
				
				camera.rect = rect;
			}
	
			
			// The field is static and shared by all instances, so destroying the old camera first
			// keeps only one.
			if (backgroundCam) {
				Destroy (backgroundCam.gameObject);
			}
			backgroundCam = new GameObject ("BackgroundCam", typeof(Camera)).camera;
			// The lowest possible depth renders first, and a culling mask of 0 draws no layers.
			backgroundCam.depth = float.MinValue;
			backgroundCam.clearFlags = CameraClearFlags.SolidColor;
			backgroundCam.backgroundColor = Color.black;
			backgroundCam.cullingMask = 0;
		}
	}
}
