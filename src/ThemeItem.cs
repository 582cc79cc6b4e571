/*
 * One theme in the theme slider. A click on an available theme (unlocked, or the first) makes it the
 * current theme, builds its level buttons and opens the level menu.
 */
using Game;
using Game.Xml;
using UnityEngine;
using UnityEngine.EventSystems;

public class ThemeItem : MonoBehaviour, IPointerClickHandler {

	public Menu SelectLevelMenu;
	public LevelGridBuilder LevelGridBuilder;
	public LevelTheme LevelTheme;

	public void OnPointerClick (PointerEventData eventData) {
		LevelGameManager mgr = LevelGameManager.GetInstance ();
		if (!Saves.IsThemeAvailable (LevelTheme.name) && !mgr.IsFirstTheme (LevelTheme.name))
			return;

		mgr.CurrentTheme = LevelTheme.name;
		LevelGridBuilder.Build (LevelTheme);
		SelectLevelMenu.transform.parent.GetComponent<MenuManager> ().ShowMenu (SelectLevelMenu);
	}
}
