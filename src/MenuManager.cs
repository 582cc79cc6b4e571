/*
 * Keeps a canvas's current menu: showing a menu hides the current one first. PreviousScene is the
 * scene that HideToPreviousScene goes back to.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {

	public Menu CurrentMenu;
	public Menu AskQuitMenu;
	public string PreviousScene;

	public void ShowMenu (Menu menu) {
		if (CurrentMenu != null) {
			CurrentMenu.IsOpen = false;
		}
		CurrentMenu = menu;
		menu.IsOpen = true;
	}

	public void HideToPreviousScene () {
		if (CurrentMenu != null) {
			CurrentMenu.IsOpen = false;
		}
		Application.LoadLevel (PreviousScene);
	}

	/// <summary>
	/// Opens the child menu of that name with the canvas's MenuManager.
	/// </summary>
	public static void ShowMenu (GameObject canvas, string menuName) {
		Menu menu = canvas.transform.Find (menuName).GetComponent<Menu> ();
		canvas.GetComponent<MenuManager> ().ShowMenu (menu);
	}
}
