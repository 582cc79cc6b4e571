/// <summary>
/// Holds fixed string values used across a level, grouped by area into nested static classes:
/// canvas entries, menu and level-selection entries, and tags.
/// </summary>
class LevelConstants {

	/// <summary>
	/// These are compile-time constants, so each value must match its target string exactly, and
	/// changing one alters every place that uses it.
	/// </summary>
	public const string MAIN_CAMERA = "Main Camera";
	public const string PLAYER = "Player";

	public const string LEVEL_SIZE = "LevelSize";
	public const string PLAYER_BORDERS = "PlayerBorders";
	public const string MIDDLE_PARENT = "Middle";
	
	public const string LEVEL_CANVAS = "LevelCanvas";

	public const string LEVEL_END = "LevelEnd";
	public const string MAGNITE_BUTTON = "MagniteButon";

	public static class CanvasConstants {
		public const string TIME_TEXT = "TimeCanvasInfo";
		public const string FPS_TEXT = "FpsCanvasInfo";
		public const string LEVEL_TIME = "LevelTime";
	}

	public static class GUI {

		public const string MENU_SELECT_LEVEL = "SelectLevelMenu";

		public const string FIRST_LEVEL = "Level1";
		public const string LEVELS_PANEL = "PanelLevels";
		public const string LEVELS_SPRITE = "GUILevels";
		public const string LEVEL_SELECTOR_OBJECT = "LevelSelector";

		/// <summary>
		/// There are four trigger values, one for each pairing of show or hide with right or left.
		/// </summary>
		public const string TRIGGER_SHOW_RIGHT = "ShowRight";
		public const string TRIGGER_SHOW_LEFT = "ShowLeft";
		public const string TRIGGER_HIDE_RIGHT = "HideRight";
		public const string TRIGGER_HIDE_LEFT = "HideLeft";

	}

	public static class TagsConstants {

		public const string LEVEL_ITEM_SELECTOR = "LevelItemSelector";
		public const string SIZEABLE_FONT = "SizeableFont";

	}
}
