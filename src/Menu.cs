/*
 * A menu panel: open while its object is active. Changing IsOpen raises OnMenuShown or OnMenuHide
 * after the change.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	public delegate void OnMenuChanged(Menu menu);
	public event OnMenuChanged OnMenuShown;
	public event OnMenuChanged OnMenuHide;

	public bool IsOpen {
		get { return gameObject.activeSelf; }
		set {
			if (value == gameObject.activeSelf)
				return;
			gameObject.SetActive (value);
			OnMenuChanged handler = value ? OnMenuShown : OnMenuHide;
			if (handler != null) {
				handler (this);
			}
		}
	}
}
