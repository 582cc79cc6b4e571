/*
 * Camera follow state that eases the camera toward the player every frame and keeps the camera's
 * own depth. FollowObject ignores its argument, so the target is fixed when the state is built.
 */
using UnityEngine;

namespace Game
{
	public class CameraFollowPlayerState : ICameraFollowState
	{
		private PlayerScript player;
		private Camera camera;
		private float smooth;

		public CameraFollowPlayerState (PlayerScript player, Camera camera, float smooth)
		{
			this.smooth = smooth;
			this.player = player;
			this.camera = camera;
		}

		public virtual void FollowObject (object obj)
		{
		}

		public virtual void Update ()
		{
			// The lerp fraction is deltaTime times smooth, so 0.016 × 5 moves 8% of the remaining
			// gap per frame. A fraction of 1 or more puts the camera on the player.
			Vector3 position = Vector3.Lerp (camera.transform.position, player.transform.position, Time.deltaTime * smooth);
			position.z = camera.transform.position.z;
			camera.transform.position = position;
		}
	}
}
