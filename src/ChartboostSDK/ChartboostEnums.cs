/*
 * Enum values used with the Chartboost SDK: level-type codes fixed at 1 to 5, and options for
 * status bar behaviour.
 */
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBLevelType {
	    HIGHEST_LEVEL_REACHED = 1, 
	    CURRENT_AREA = 2, 
	    CHARACTER_LEVEL = 3, 
	    OTHER_SEQUENTIAL = 4, 
	    OTHER_NONSEQUENTIAL = 5
	}
	
	public enum CBStatusBarBehavior {
	    Ignore, 
	    RespectButtons, 
	    Respect
	}
}
