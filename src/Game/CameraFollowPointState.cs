/*
 * Camera follow state that eases the camera toward the world point last passed to FollowObject,
 * keeping the camera's depth.
 */
using UnityEngine;

namespace Game
{
	public class CameraFollowPointState : ICameraFollowState
	{
		private Vector3 point;
		private Camera camera;

		public CameraFollowPointState (Camera camera, float smoothFollow)
		{
			SmoothFollow = smoothFollow;
			this.camera = camera;
		}

		public float SmoothFollow { get; set; }

		public virtual void FollowObject (object obj)
		{
			// The argument must be a boxed Vector3. Null or any other type makes `as` yield null,
			// and .Value then throws InvalidOperationException.
			point = (obj as Vector3?).Value;
		}

		public virtual void Update ()
		{
			Vector3 position = Vector3.Lerp (camera.transform.position, point, Time.deltaTime * SmoothFollow);
			position.z = camera.transform.position.z;
			camera.transform.position = position;
		}
	}
}
