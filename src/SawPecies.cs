/*
 * OnBlowBegin plays the object's audio when it has one, and OnBlowEnd raises OnBlowEndListener
 * with this object.
 */
using UnityEngine;

public class SawPecies : MonoBehaviour {

	public delegate void OnBlowEndDelegate(SawPecies saw);
	public event OnBlowEndDelegate OnBlowEndListener;

	private void FireBlowEnd()
	{
		if (OnBlowEndListener != null) {
			OnBlowEndListener(this);
		}
	}

	private void OnBlowBegin()
	{
		if (audio != null) {
			audio.Play();
		}
	}

	private void OnBlowEnd()
	{
		FireBlowEnd();
	}
	

}
