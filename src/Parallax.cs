/*
 * Shifts background transforms in proportion to this camera's position, or pins them to the camera
 * on the chosen axes.
 */
using UnityEngine;

public class Parallax : MonoBehaviour 
{	
	float prevDeltaX;
	float prevDeltaY;
	
	public bool StickX;
	public bool StickY;
	public Transform[] backgrounds;
	public float parallaxScale;
	public float xParallax;
	public float yParallax;

	void Start() 
	{
	}
	
	public void UpdateParallax() 
	{
		if (backgrounds == null || backgrounds.Length == 0) 
		{
			return;
		}
		// Uses the per-axis factor when it is positive, otherwise parallaxScale: camera x 10 with
		// an xParallax of 0.5 gives 5.
		var curX = 
			camera.transform.position.x * 
			(xParallax > 0 ? xParallax : parallaxScale);
		var curY = 
			camera.transform.position.y * 
			(yParallax > 0 ? yParallax : parallaxScale);
			
		foreach (Transform back in backgrounds) 
		{
			if (back == null) {
				continue;
			}
			Vector3 pos = back.position;
			// Removes the offset applied on the previous call before adding the new one, so
			// offsets never build up: going from 4 to 5 moves the background by 1.
			pos.x -= prevDeltaX;
			pos.y -= prevDeltaY;
			
			if (!StickX) {
				pos.x += curX;
			} else {
				pos.x = camera.transform.position.x;
				// Pinned to the camera. Zero means the next call subtracts nothing.
				curX = 0;
			}
			
			if (!StickY) {
				pos.y += curY;
			} else {
				pos.y = camera.transform.position.y;
				curY = 0;
			}
			
			back.position = pos;
		}	
		
		prevDeltaX = curX;
		prevDeltaY = curY;
	}
}
