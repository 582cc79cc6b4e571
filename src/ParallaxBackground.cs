/*
 * Scales each child background so its rendered size matches the main camera's orthographic view.
 */
using UnityEngine;

public class ParallaxBackground : MonoBehaviour 
{
	public float parallaxValue;
    public GameObject LevelSize;
    
    void Start()
    {
        // resize each background to the camera's view
        foreach (Transform back in gameObject.transform)
        {
            float fromX = back.renderer.bounds.size.x;
            float fromY = back.renderer.bounds.size.y;

            float toY = Camera.main.orthographicSize * 2;
            // Width follows the screen's aspect ratio: an orthographicSize of 5 on a 1920x1080
            // screen gives about 17.8 by 10 units.
            float toX = toY / Screen.height * Screen.width;

            back.localScale = new Vector3(toX / fromX, toY / fromY);
        }
    }
}
