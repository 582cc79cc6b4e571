/*
 * Mouse-backed ITouch. The index selects a mouse button, the delta comes from the Mouse X and
 * Mouse Y axes, and the position is Input.mousePosition. The count still reports Input.touchCount.
 */
using UnityEngine;
public class MouseTouch : ITouch
{
    public MouseTouch()
    {
    }

    public bool GetTouch(int idx)
    {
        return Input.GetMouseButton(idx);
    }

    public TouchData GetTouchPosition(int idx)
    {
        Vector3 deltaPosition = new Vector3(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), 0);
        return new TouchData(deltaPosition, Input.mousePosition);
    }


    public int GetTouchCount()
    {
        return Input.touchCount;
    }
}
