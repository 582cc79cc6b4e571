/*
 * Builds one level button per level of a theme under itself, replacing the last ones. A button
 * shows the level's name and best stars, and loads the level's scene only when the level is open.
 */
using Game;
using Game.Xml;
using UnityEngine;
using UnityEngine.UI;

public class LevelGridBuilder : MonoBehaviour {

	public GameObject LevelButtonPrefab;

	public void Build (LevelTheme theme) {
		foreach (Transform child in transform) {
			Destroy (child.gameObject);
		}

		LevelGameManager mgr = LevelGameManager.GetInstance ();
		foreach (Level level in theme.Levels) {
			GameObject button = Instantiate (LevelButtonPrefab) as GameObject;
			button.name = level.name;
			button.transform.SetParent (transform);
			button.transform.Find ("Text").GetComponent<Text> ().text = level.name;
			button.transform.Find ("Stars").GetComponent<GuiStars> ().SetStarsCount (mgr.GetStarsForScene (level.scene, 3));

			bool open = Saves.IsLevelAvailable (level.scene) || mgr.IsFirstLevelOfTheme (level.scene);
			button.GetComponent<LoadLevelButton> ().LoadLevel = open ? level.scene : string.Empty;
		}
	}
}
