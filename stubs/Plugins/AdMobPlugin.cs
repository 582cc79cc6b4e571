/*
 * Stand-in for the AdMob banner plugin: keeps the banner's position and visibility and logs each
 * call; shows no ad.
 */
using UnityEngine;

public class AdMobPlugin : MonoBehaviour
{
	public AdHorizontalPosition horizontalPosition = AdHorizontalPosition.CENTER_HORIZONTAL;
	public AdVerticalPosition verticalPosition = AdVerticalPosition.BOTTOM;
	bool visible = true;

	public bool IsVisible ()
	{
		return visible;
	}

	public void Show ()
	{
		visible = true;
		Debug.Log ("AdMob: show banner");
	}

	public void Hide ()
	{
		visible = false;
		Debug.Log ("AdMob: hide banner");
	}

	public void Reconfigure ()
	{
		Debug.Log ("AdMob: banner at " + horizontalPosition + ", " + verticalPosition);
	}
}
