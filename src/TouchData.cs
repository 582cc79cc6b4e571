/*
 * Holds one pointer sample: its movement since the previous frame and its current position.
 */
using UnityEngine;

public class TouchData
{
    public TouchData(Vector3 deltaPosition, Vector3 position)
    {
        DeltaPosition = deltaPosition;
        Position = position;
    }

    public Vector3 DeltaPosition { get; set; }
    public Vector3 Position { get; set; }
}
