/*
 * Drives the spawned magnet in two phases. First it moves toward the object to grab. Once its
 * trigger touches that player, it stops the player's physics, parents the player to itself and
 * rises to a point above the level. On arrival it shows the level-end menu, starts the recorded
 * replay and destroys both the player and itself.
 */
using UnityEngine;
using Game;

class MagniteGrabber : MonoBehaviour
{	
	public float MaxDistanceToGloat;
	public float magniteSpeed;
	public GameObject objectToGrab;
	
	Vector3 outTarget;
	GameObject levelSize;
	bool grabPlayerNow = true;
	
	void Start() {
		levelSize = GameObject.Find("LevelSize");
	}

	void Update()
    {
        if (transform == null || objectToGrab == null)
        {
            return;
        }

			
		if (grabPlayerNow) {
			transform.position = Vector3.MoveTowards(
				transform.position,
				objectToGrab.transform.position, magniteSpeed * Time.deltaTime);
		} else {
			transform.position = Vector3.MoveTowards(
				transform.position, outTarget, magniteSpeed * Time.deltaTime);

			var sqMagnitude = (transform.position - outTarget).sqrMagnitude;
			// Squared distances avoid a square root: with MaxDistanceToGloat at 0.1, the magnet
			// finishes within 0.01 squared units.
			if (sqMagnitude < MaxDistanceToGloat * MaxDistanceToGloat) {
				OnLevelFinished();
			}
		}
		
	}
	
	void OnLevelFinished()
	{
		objectToGrab.transform.parent = GameObject.Find ("Middle").transform;
		MenuManager.ShowMenu (GameObject.Find ("LevelCanvas"), "LevelEnd");
		Camera.main.GetComponent<PlayerRecordRunner> ().StartPlay ();
		
		Destroy(objectToGrab);
        Destroy(this.gameObject);
	}

	void OnTriggerEnter2D (Collider2D otherCollider)
	{
		// The match needs the tag, a PlayerScript and the grabbing phase, so the player is
		// captured only once.
		if ( grabPlayerNow && otherCollider.gameObject.tag == objectToGrab.tag) {
			PlayerScript player = otherCollider.gameObject.GetComponent<PlayerScript>();
			if (player != null) {
				CameraScript cs = Camera.main.GetComponent<CameraScript>();
                cs.FollowOnPlayer();
				otherCollider.gameObject.rigidbody2D.simulated = false;
				// High enough that the magnet and the ball it carries both clear the top edge of
				// LevelSize.
				outTarget = new Vector3(
					transform.position.x,
					levelSize.collider2D.bounds.max.y +
								renderer.bounds.size.y + // magnite
								otherCollider.gameObject.renderer.bounds.size.y, // ball
					transform.position.z);
				grabPlayerNow = false;
				
				player.IsAllowedToMove = false;
				player.Stick(true);
				player.dieOnOutsideTheMap = false;
				otherCollider.gameObject.transform.parent = transform;
			}
		}
	}
}
