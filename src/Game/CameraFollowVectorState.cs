/*
 * Camera follow state that pans the camera at a constant velocity. The direction runs from the
 * screen center toward a screen point and is scaled by CameraVectorStrength. The velocity persists
 * each frame until FollowObject sets another.
 */
using System;
using UnityEngine;

namespace Game
{
	public class CameraFollowVectorState : ICameraFollowState
	{
		private Vector3 cameraMoveVector;
		private Camera camera;

		public CameraFollowVectorState (Camera camera, float cameraVectorStrength)
		{
			this.camera = camera;
			CameraVectorStrength = cameraVectorStrength;
		}

		public float CameraVectorStrength { get; set; }

		public virtual void FollowObject (object obj)
		{
			if (obj == null) {
				throw new Exception ("Object can't be null");
			}

			Vector3 screenPoint = (obj as Vector3?).Value;
			// Normalized offset from the screen center, so on an 800x480 screen a point at
			// (700,240) gives (1,0).
			Vector3 direction = new Vector3 (-(Screen.width / 2f - screenPoint.x), -(Screen.height / 2f - screenPoint.y), 0f).normalized;
			// With a strength of zero, the previous move vector is kept unchanged.
			if (CameraVectorStrength != 0f) {
				if (Screen.width > Screen.height) {
					// The aspect factor is the screen's aspect, so 800x480 scales y by 1.67 times
					// the strength.
					direction.y *= CameraVectorStrength * ((float)Screen.width / Screen.height);
					direction.x *= CameraVectorStrength;
				} else {
					direction.x *= CameraVectorStrength * ((float)Screen.height / Screen.width);
					direction.y *= CameraVectorStrength;
				}
				cameraMoveVector = direction;
			}
		}

		public virtual void Update ()
		{
			camera.transform.position += cameraMoveVector * Time.deltaTime;
		}
	}
}
