/*
 * Touch-screen ITouch that reads Unity's Input touches.
 */
using UnityEngine;

public class TouchScreenTouch : ITouch
{
    public TouchScreenTouch()
    {
    }

    public bool GetTouch(int idx)
    {
        if (Input.touchCount > idx)
        {
            TouchPhase phase = Input.GetTouch(idx).phase;
            // A touch in its Began, Ended or Canceled phase reads as not held, so the first frame
            // of a press returns false.
            return (phase == TouchPhase.Moved || phase == TouchPhase.Stationary);
        }
        return false;
    }

    public TouchData GetTouchPosition(int idx)
    {
        // Has no range check, so callers must pass an idx below Input.touchCount.
        Touch touch = Input.GetTouch(idx);
        return new TouchData(touch.deltaPosition, touch.position);
    }

    public int GetTouchCount()
    {
        int count = 0;
        foreach (Touch touch in Input.touches)
        {
            // Ended and Canceled touches are not counted, so the result can be lower than
            // Input.touchCount.
            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
            {
                count++;
            }
        }
        return count;
    }
}
