/*
 * Draws a path's waypoints as green editor gizmo lines. The cycled style also closes the loop from
 * the last point back to the first.
 */
using UnityEngine;

public class MovingPathDefenition : MonoBehaviour 
{
	public enum MovingStyle
	{
		POINT,
		CYCLED
	}
	
	public MovingStyle movingStyle;
	public Transform[] Points;
	
	void OnDrawGizmos() {
		// Fewer than two points give no segment to draw.
		if (Points == null || Points.Length < 2) 
		{
			return;
		}
		
		switch (movingStyle) 
		{
		case MovingStyle.POINT:
			for (int i = 1; i < Points.Length; i++) 
			{
				Gizmos.color = Color.green;
				Gizmos.DrawLine(Points[i - 1].position, Points[i].position);
			}
		break;
		case MovingStyle.CYCLED:
			for (int i = 1; i < Points.Length; i++) 
			{
				Gizmos.color = Color.green;
				Gizmos.DrawLine(Points[i - 1].position, Points[i].position);
			}
			Gizmos.DrawLine(Points[Points.Length - 1].position, Points[0].position);
		break;
		}
		
		
	}
}
