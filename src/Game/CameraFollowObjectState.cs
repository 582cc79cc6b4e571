/*
 * Camera follow state that eases the camera toward the GameObject last passed to FollowObject,
 * keeping the camera's depth.
 */
using UnityEngine;

namespace Game
{
	public class CameraFollowObjectState : ICameraFollowState
	{
		private GameObject target;
		private Camera camera;
		private float smooth;

		public CameraFollowObjectState (Camera camera, float smooth)
		{
			this.camera = camera;
			this.smooth = smooth;
		}

		public virtual void FollowObject (object obj)
		{
			target = obj as GameObject;
		}

		public virtual void Update ()
		{
			Vector3 position = Vector3.Lerp (camera.transform.position, target.transform.position, Time.deltaTime * smooth);
			position.z = camera.transform.position.z;
			camera.transform.position = position;
		}
	}
}
