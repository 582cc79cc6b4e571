/// <summary>
/// Option values for banner ads: audience gender, horizontal and vertical placement, mockup style,
/// orientation and banner size.
/// </summary>
public enum AdGender
{
    UNKNOWN, 
    MALE, 
    FEMALE
}
public enum AdHorizontalPosition
{
    CENTER_HORIZONTAL, 
    LEFT, 
    RIGHT
}
public enum AdMockupStyle
{
    DARK, 
    LIGHT
}
public enum AdOrientation
{
    HORIZONTAL, 
    VERTICAL
}
public enum AdSize
{
    BANNER, 
    IAB_MRECT, 
    IAB_BANNER, 
    IAB_LEADERBOARD, 
    SMART_BANNER
}
public enum AdVerticalPosition
{
    CENTER_VERTICAL, 
    TOP, 
    BOTTOM
}
