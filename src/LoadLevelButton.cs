/*
 * A button that loads the scene named LoadLevel when clicked; an empty name loads nothing.
 */
public class LoadLevelButton : AbstractLoadLevel {
}
