/*
 * Touch input by index: pressed state, position data and the number of touches.
 */
using UnityEngine;

public interface ITouch
{	
	bool GetTouch(int idx);
	TouchData GetTouchPosition (int idx);
	int GetTouchCount ();
}
