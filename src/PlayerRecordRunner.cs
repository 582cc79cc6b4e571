/*
 * Replays all stored attempts from PlayerRecorder at once, as ghost players spawned at the level's
 * player start. StartPlay resets the level and spawns one entry per record. FixedUpdate then
 * advances a shared frame counter, and each entry applies the recorded move whose frame matches
 * it. An entry ends when its player dies, its record is empty or it hits the object named
 * MagniteButon. When the run marked isWin ends, everything is cleared, onPlayerFinished is raised
 * and the replay restarts.
 */
using UnityEngine;
using Game;
using System.Collections.Generic;

public class PlayerRecordRunner : MonoBehaviour {
		/// <summary>
		/// This is compared with a squared distance. A drift of 0.3 units gives 0.09 and snaps the
		/// ghost onto its recorded position; a drift of 0.2 gives 0.04 and does not.
		/// </summary>
		private const float DISTANCE_SENSETIVITY = 0.08f;
		public GameObject playerObject;
		
		private PlayerRecorder recorder;
		
		private long frame;
		
		private List<PlayerEntry> players = new List<PlayerEntry>();
		private bool playing = false;
		
		public delegate void OnPlayFinished();
		public event OnPlayFinished onPlayerFinished;
		
		private Vector3 start;
		private Vector3 playerStartPosition;
		
		public bool IsPlaying {
			get{
				return playing;
			}
		}
		
		/// <summary>
		/// Binds one record to one spawned player, swapping in replay strategies and walking the
		/// record's frames in order.
		/// </summary>
		private class PlayerEntry {
			public GameObject gameObject;
			public RunRecord record;
			private PlayerScript player;
			
			private PlayerRecordRunner runner;
			
			private bool entryFinished;
			private bool mainPlayer;
			
			private List<RunFrame>.Enumerator currentRecord;
			private RunFrame current;

			public PlayerEntry(PlayerRecordRunner runner, RunRecord record, GameObject gameObject) {
				this.record = record;
				this.gameObject = gameObject;
				this.runner = runner;
				mainPlayer = record.isWin;
				player = gameObject.GetComponent<PlayerScript>();
				if (record.isWin) {
					player.PlayerStrategy = new MainPlayerReplayStrategy(player);
				}else{
					player.PlayerStrategy = new PlayerReplayStrategy(player, mainPlayer);
				}
				
				player.MoveStrategy = new PlayerReplayMoveStrategy(player);
				player.dieOnOutsideTheMap = true;
				player.onPlayerCollisionEnter += player_onPlayerCollisionEnter;
				player.onPlayerDead += player_onPlayerDead;
				gameObject.rigidbody2D.gravityScale = 1;
				gameObject.transform.position = runner.playerStartPosition;
				currentRecord = record.records.GetEnumerator();
				// Positioned on the first frame here; an empty record leaves Current null, so the
				// entry ends on its first update.
				currentRecord.MoveNext();
				current = currentRecord.Current;
			}

			void player_onPlayerDead (PlayerScript player)
			{
				entryFinished = true;
			}

			void player_onPlayerCollisionEnter (PlayerScript sc, Collision2D collision)
			{
				if (collision.gameObject.name == "MagniteButon") {
					entryFinished = true;
				}
			}

			public bool Update() {
				if (current != null) {
					if (runner.frame == current.frame) {
						player.Stick(false);
						float distance =  (player.rigidbody2D.position - current.position).sqrMagnitude;
						if (distance >= DISTANCE_SENSETIVITY) {
							player.rigidbody2D.position = current.position;
						}
						
						((PlayerReplayMoveStrategy)player.MoveStrategy).StartMoving(current.force);
						// The last frame stays current after the record ends, so the ghost goes on
						// until it dies or reaches MagniteButon.
						if (currentRecord.MoveNext()) {
							current = currentRecord.Current;
						}
					}
					// While mainPlayer is false, the ghost is killed once the replay reaches the
					// frame its run ended on.
					if (!mainPlayer && runner.frame >= record.deathFame) {
						player.Die();
					}
					return !entryFinished;
				}
				return false;
			}
		}
		
		// Use this for initialization
		void Start () {
			recorder = GetComponent<PlayerRecorder>();
			playerStartPosition = GameObject.Find("Player").transform.position;
			start = Camera.main.transform.position;
		}
		
		public void StartPlay() {
			frame = 0;
			Camera.main.GetComponent<LevelManager>().ResetLevel();
			int counter = 0;
			foreach (RunRecord record in recorder.Deathes) {
				GameObject obj = Instantiate(playerObject) as GameObject;
				PlayerEntry entry = new PlayerEntry(this, record, obj);
				players.Add(entry);
				if (record.isWin) {
					CameraScript sc = Camera.main.GetComponent<CameraScript>();
					sc.FollowObject(obj);
					sc.AllowToLeavePlayer = true;
					Camera.main.transform.position = start;
				}
				counter++;
			}
			playing = true;
		}

		void FixedUpdate () {
			if (!playing) {
				return;
			}
			// Raised before the entries run, so the first replay step sees frame 1.
			frame++;
			for (int i = 0; i < players.Count; i++) {
				if (!players[i].Update()) {
					Destroy(players[i].gameObject);
					bool isWin = players[i].record.isWin;
					players.RemoveAt(i);
					// Ending the isWin run clears and refills the list through StartPlay, so the
					// loop must stop here.
					if (isWin) {
						PlayFinished();
						break;
					}else{
						// Steps back so that the entry which slid into the freed slot is not
						// skipped.
						i--;
					}
				}
			}
			
		}
		
		private void PlayFinished() {
			foreach (PlayerEntry entry in players) {
				Destroy(entry.gameObject);
			}
			
			players.Clear();
			
			if (onPlayerFinished != null) {
				onPlayerFinished();
			}
			
			StartPlay();
			
		}
}
