/*
 * Shows a tutorial hint and holds the player in place when the player collides with this object
 * while no replay is playing. The hint is hidden as soon as the player starts a move. The
 * triggerExit flag lets the hint fire only once per contact, until the collision ends.
 */
using Game;
using UnityEngine;

public class CameraMoveTutorial : MonoBehaviour {

		public CanvasGroup ShowMenu;
		public MenuManager MenuManager;
		public PlayerScript player;
		public PlayerRecordRunner recordRunner;
		private bool Collided = false;
		private bool triggerExit = true;

		private class MoveStrategy : PlayerMoveStrategy {
			public MoveStrategy(PlayerScript player): base(player){

			}
			
			public override void Reset ()
			{
				doneFlyClicks = -1;
			}
		}

		// Use this for initialization
		void Start () {
			player.onPlayerStartedMove += player_onPlayerStartedMove;
			
			ShowMenu.gameObject.SetActive(false);
			// Zero offsets make the hint's rectangle fill its anchors exactly.
			RectTransform tr = ShowMenu.GetComponent<RectTransform>();
			Vector2 scale = new Vector2(0, 0);
			tr.offsetMin = scale;
			tr.offsetMax = scale;
		}
		
		private void SetHintVisible(bool value) {
			ShowMenu.gameObject.SetActive(value);
			ShowMenu.alpha = value? 1 : 0;
			ShowMenu.blocksRaycasts = !value;
		}
		
		void OnCollisionEnter2D (Collision2D other)
		{
            if (!recordRunner.IsPlaying && other.gameObject.tag == "Player" && triggerExit)
            {
                CameraMoveTutorial tutor = this.GetComponent<CameraMoveTutorial>();
                if (tutor != null)
                {
                    Collided = true;
                    SetHintVisible(true);
                    player.Stick(true);
                }
                triggerExit = false;
            }
		}

		void OnCollisionExit2D (Collision2D collision)
		{
            triggerExit = true;
		}


		void player_onPlayerStartedMove (PlayerScript player, Vector2 force)
		{
			// Only a hint shown by a collision is hidden; moves made before any contact change
			// nothing.
			if (Collided) {
				SetHintVisible(false);
			}
		}
}
