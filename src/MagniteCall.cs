/*
 * When a player collides with this object, stops the player recording and spawns a magnet prefab
 * above the level. The magnet is given the player to grab, its speed and its arrival distance.
 */
using UnityEngine;

public class MagniteCall : MonoBehaviour {

	public Transform magnite;
	public GameObject player;
	public float magniteSpeed;
	public float MaxDistanceToGloat = 0.1F;

	
	private GameObject levelSize;
	private Transform currentMagnite;
    
	void Start() {
		levelSize = GameObject.Find("LevelSize");
	}
	
	void OnCollisionEnter2D (Collision2D otherCollider) {
		// While a spawned magnet still exists, further collisions are ignored.
		if( currentMagnite != null)
			return;
			
		PlayerScript hittedPlayer = otherCollider.gameObject.GetComponent<PlayerScript>();
		
		if (hittedPlayer != null) {

			Camera.main.GetComponent<PlayerRecorder>().StopRecording();
			currentMagnite = Instantiate(magnite) as Transform;
			
			// Placed at the player's x and one magnet height above the top of LevelSize's collider
			// bounds, so it starts off the top of the level.
			currentMagnite.transform.position = new Vector3(hittedPlayer.transform.position.x, 
				levelSize.collider2D.bounds.max.y +
					currentMagnite.renderer.bounds.size.y,
				hittedPlayer.transform.position.z);
			

			MagniteGrabber magniteScript = 
				currentMagnite.GetComponent<MagniteGrabber>();
			magniteScript.MaxDistanceToGloat = MaxDistanceToGloat;
			magniteScript.magniteSpeed = magniteSpeed;
			magniteScript.objectToGrab = otherCollider.gameObject;
		}
	}
}
