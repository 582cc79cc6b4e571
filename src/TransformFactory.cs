/*
 * Chooses how a game object is moved: through its Rigidbody2D when it has one, so physics sees the
 * motion, and otherwise through its Transform.
 */
using UnityEngine;

class TransformFactory {
		public TransformFactory ()
		{
		
		}
		
		public static ITransformation createTransformation(GameObject gameObject){
			ITransformation transformation = null;
			Rigidbody2D rigidBody = gameObject.GetComponent<Rigidbody2D>();
			if (gameObject.GetComponent<Rigidbody2D>() != null) {
				transformation = new RigidBodyTransformation (rigidBody);
			}else{
				transformation = new Tranformation (gameObject.transform);
			}
			return transformation;
		}
}
