/*
 * Walks the player through a sequence of jump points, of which only the first is active at start.
 * Each click jumps the player to that point, hides it, lifts any pause and shows the next point.
 * Free movement stays off until StepToEnabledPlayer points have been clicked.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {

	private int currentPointIdx;
	public JumpPoint[] jumpPoints;
	public int StepToEnabledPlayer;
	public PlayerScript player;
	private IMoveStrategy realMoveStrategy;
	private PointMoveStrategy emptyMoveStrategy;
		// Use this for initialization
		void Start () {
			emptyMoveStrategy = new PointMoveStrategy(player);
			realMoveStrategy = new PlayerMoveStrategy(player);
			
			AllowPlayerMove = false;
			
			if (jumpPoints != null) {
				int counter = 0;
				foreach (JumpPoint point in jumpPoints) {
					point.OnClickListener += this.point_OnClickListener;
					// counter++ > 0 is false only for the first point, which stays active.
					if (counter++ > 0) {
						point.gameObject.SetActive(false);
					}
				}
			}
			player.onPlayerCollisionEnter += this.player_onPlayerCollisionEnter;
		}

		void player_onPlayerCollisionEnter (PlayerScript sc, Collision2D collision)
		{
			Freezer freezer = collision.gameObject.GetComponent<Freezer>();
			if (freezer != null) {
				if (freezer.Freeze) {
					Time.timeScale = 0;
				}
				
				freezer.ShowMessage();
			}
		}

		void point_OnClickListener (JumpPoint point)
		{
			currentPointIdx ++;
			if (Time.timeScale == 0) {
				Time.timeScale = 1;
			}
			
			emptyMoveStrategy.MakeMove(point.transform.position);
			point.gameObject.SetActive(false);
			
			// For example, with StepToEnabledPlayer set to 2, the second click gives the player
			// normal movement.
			if (currentPointIdx >= StepToEnabledPlayer) {
				AllowPlayerMove = true;
			}
			
			if (currentPointIdx < jumpPoints.Length) {
				jumpPoints[currentPointIdx].gameObject.SetActive(true);
			}
		}
		
		private bool AllowPlayerMove {
			get{
				// A reference comparison: this is true only while the exact instance made in Start
				// is set.
				return player.MoveStrategy == realMoveStrategy;
			}
			set{
				player.SetMoveStrategy(value?realMoveStrategy:emptyMoveStrategy);
			}
		}
		
}
