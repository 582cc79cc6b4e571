/*
 * In Bidirectional mode the path loops from the last point back to the first, so 3 points give
 * 0,1,2,0,1. In the other mode each point is yielded once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class FollowPathCycled : FollowPath {

	public override IEnumerator<Transform> GetPathEnumerator () {
		if (Path.Points == null || Path.Points.Length < 1)
			yield break;
		
		int idx = 0;
		
		while (true) {
			yield return Path.Points [idx];
			
			if (Bidirectional) {
				if (idx >= Path.Points.Length - 1) {
					idx = -1;
				}
			} else {
				if (idx >= Path.Points.Length - 1)
					yield break;
				
			} 
			idx ++;
		}
	} 
}
