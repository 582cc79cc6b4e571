/*
 * Holds one attempt's moves and ranks attempts by the path length through their recorded
 * positions.
 */
using Game;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game{
	public class RunRecord: IComparable<RunRecord>{
		public List<RunFrame> records = new List<RunFrame>();
		
		private float countedDistance;
		private bool counted;
		
		public long deathFame;

		public bool isWin;
		
		private int lastSize = -1;
		
		public float CountPassedDistance {
			get{
				// The length is cached and summed again only when the frame count changes; for
				// example, positions (0,0), (3,4), (3,10) give 5 + 6 = 11. With fewer than two
				// frames nothing is summed, so a new record reports 0.
				if (lastSize != records.Count || !counted) {
					if(records.Count > 1) {
						countedDistance = 0;
						
						for (int i = 1; i < records.Count; i++) {
								countedDistance += Vector2.Distance(records[i].position, records[i-1].position);
						}
					}
					counted = true;
				}
				lastSize = records.Count;
				return countedDistance;
			}
		}
		

		#region IComparable<Run> implementation
		public int CompareTo (RunRecord other)
		{
			float x = this.CountPassedDistance;
			float y = other.CountPassedDistance;
			if (x < y) {
				return -1;
			} else if (x > y){
				return 1;
			}
			return 0;
		}
		#endregion
		
	}
}
