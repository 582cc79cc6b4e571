/*
 * Records the player's attempts as lists of moves, each stamped with the frame counted since the
 * attempt began. Each death closes the current run with its frame count and stores it in a heap
 * capped at 50 runs. StopRecording stores the current run as the win and stops recording;
 * StartRecording clears all runs and begins again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game;
using Game.Utils;

public class PlayerRecorder : MonoBehaviour {
		private ICollection<RunRecord> deathes;
		
		private RunRecord currentRun = new RunRecord();
		private bool isRecording;
		
		private long frame;
		
		public PlayerScript player;
		
		public PlayerRecorder() {
			// The comparer inverts RunRecord's distance order, so a longer run compares as smaller
			// than a shorter one; the win compares above every death, so the cap never drops it.
			deathes = new LruPriorityHeap<RunRecord>(50, new RunRecordComparer());
		}

		public ICollection<RunRecord> Deathes {
			get {
				return deathes;
			}
		}
			// Use this for initialization
		void Start () {
			if (player != null) {
				player.onPlayerDead += playerScript_onPlayerDead;
				player.onPlayerStartedMove += playerScript_onPlayerStartedMove;
			}
		}
		
		void playerScript_onPlayerStartedMove (PlayerScript player, Vector2 force)
		{
			if (currentRun != null && isRecording) {
				RunFrame runFrame = new RunFrame(player.rigidbody2D.position, force, frame);
				currentRun.records.Add(runFrame);
			}
		}

		void playerScript_onPlayerDead (PlayerScript player)
		{
			if (currentRun != null && isRecording) {
				currentRun.deathFame = frame;
				deathes.Add(currentRun);
				currentRun = new RunRecord();
				// Frames restart at zero, so each run's frame numbers count from its own start,
				// matching the replay's counter.
				frame = 0;
			}
		}
		
		public void StartRecording() {
			isRecording = true;
			currentRun = new RunRecord();
			frame = 0;
			deathes.Clear();
		}
		
		public void StopRecording() {
			if (isRecording && currentRun != null) {
				currentRun.isWin = true;
				deathes.Add(currentRun);
				currentRun = null;
			}
			isRecording = false;
		}
		
		void FixedUpdate () {
			frame ++;
		}
		
		private class RunRecordComparer : IComparer<RunRecord> {

			#region IComparer implementation
				public int Compare (RunRecord x, RunRecord y)
				{
					if (x.isWin != y.isWin) {
						return x.isWin ? 1 : -1;
					}
					return y.CompareTo(x);
				}
			#endregion
		}
}
