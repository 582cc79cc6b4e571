/*
 * Fades a full-screen GUITexture to black or back to clear, running Update only during a fade.
 * EndScene starts the fade to black and StartScene the fade to clear; both switch the component
 * off when done.
 */
using UnityEngine;

public class ScreenFader : MonoBehaviour {

    public float FadeInSpeed = 1.5f;
	public float FadeOutSpeed = 1.5f;
	private bool fadeIn = true;

	
	// Use this for initialization
	void Awake () {
		guiTexture.pixelInset = new Rect (
										0, 
										0, 
										Screen.width, 
										Screen.height);
		guiTexture.color = Color.clear;
		enabled = false;
		guiTexture.enabled = false;
	}

	void FadeOut ()
	{
		guiTexture.color = Color.Lerp (
									guiTexture.color, 
									Color.clear, 
									FadeOutSpeed * Time.deltaTime);
		// Lerp toward the target never quite reaches it, so alpha thresholds end each fade and
		// snap to the exact colour; the fade to clear also hides the texture.
		if (guiTexture.color.a <= 0.05f) {
			guiTexture.color = Color.clear;
			fadeIn = true;
			guiTexture.enabled = false;
			enabled = false;
		}
	}
	
	void FadeIn ()
	{
		guiTexture.color = Color.Lerp (
								guiTexture.color, 
								Color.black, 
								FadeInSpeed * Time.deltaTime);
		if (guiTexture.color.a >= 0.95f) {
			fadeIn = false;
			guiTexture.color = Color.black;
			enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (fadeIn) {
			FadeIn();
		}else{
			FadeOut();
		}
	}

	public void EndScene () {
		fadeIn = true;
		enabled = true;
		guiTexture.enabled = true;
	}

	public void StartScene () {
		fadeIn = false;
		enabled = true;
		guiTexture.enabled = true;
	}
}
