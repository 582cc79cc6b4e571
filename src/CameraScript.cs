/*
 * Drives the level camera. At start it rescales the orthographic size to the screen aspect, builds
 * one instance of each follow state and subscribes to the player's move and drag events, which
 * swap the current state. Each LateUpdate runs the current state, optionally pulls the camera back
 * so the player stays in view, clamps it inside the level sprite's collider bounds and refreshes
 * every Parallax component. A drag outside a central dead zone pans the camera; a drag inside it
 * stops the camera. Player moves return the camera to following the player.
 */
using UnityEngine;
using Game;

public class CameraScript : MonoBehaviour
{
	public GameObject levelSprite;
	public GameObject player;
	public float speed = 10;
	public float smooth = 5;
	public float followSmooth;

	public bool AllowToLeavePlayer;
	public float DefaultAspect = 1.6f;
	public float distanceToMove = 0.5f;
	public float cameraVectorStrength = 50;
	public float DeadRegionWidth = 50;
	public float DeadRegionHeight = 50;

	public float startMoveX;
	public float startMoveY;

	private Rect deadMoveZone;
	private LevelManager levelManager;

	public bool allowToMove;

	private Vector3 startMousePoint;

	private CameraFollowPointState cameraFollowPointState;
	private CameraFollowObjectState cameraFollowObjectState;
	private CameraFollowPlayerState cameraFollowPlayerState;
	private CameraFollowVectorState cameraFollowVectorState;
	private ICameraFollowState cameraCurrentFollowState;

	void Start ()
	{
		float targetaspect = (float)Screen.width / Screen.height;
		// Scales the size by DefaultAspect over the real aspect, so size 5 on a 2.0-aspect screen
		// with DefaultAspect 1.6 becomes 5 / 2 × 1.6 = 4.
		camera.orthographicSize = camera.orthographicSize / targetaspect * DefaultAspect;

		// Without a player, no states or subscriptions are made. The current state then stays
		// null, and LateUpdate only clamps to bounds and updates parallax.
		if (player == null)
			return;

		PlayerScript playerScript = player.GetComponent<PlayerScript> ();

		cameraFollowVectorState = new CameraFollowVectorState(camera, cameraVectorStrength);
		cameraFollowObjectState = new CameraFollowObjectState(camera, smooth);
		cameraFollowPointState = new CameraFollowPointState(camera, followSmooth);
		cameraFollowPlayerState = new CameraFollowPlayerState(playerScript, camera, smooth);

		float halfWidth = ((float)Screen.width)/2;
		float halfHeight = ((float)Screen.height)/2;
		// Screen-space rectangle centered on the screen, spanning DeadRegionWidth and
		// DeadRegionHeight percent of the half sizes each way. For example, 800x480 at 50 gives
		// origin (200,120) and size 400x240.
		deadMoveZone = new Rect (halfWidth - halfWidth * DeadRegionWidth / 100, 
		                         halfHeight - halfHeight * DeadRegionHeight / 100, 
		                         halfWidth * DeadRegionWidth / 100 * 2,
		                         halfHeight * DeadRegionHeight / 100 * 2);

		levelManager = GetComponent<LevelManager> ();

		playerScript.onPlayerStartedMove += OnPlayerStartedMove;
		playerScript.onPlayerFinishedMove += OnPlayerFinishedMove;
		playerScript.onVectorDrawStrated += OnVectorDrawStrated;
		playerScript.onVectorDrawMoved += OnVectorDrawMoved;

		// Updating once here keeps parallax consistent before the first LateUpdate.
		UpdateParallaxes ();

		PlayerRecorder recorder = GetComponent<PlayerRecorder> ();
		recorder.StartRecording ();
	}

	private void OnVectorDrawStrated(PlayerScript sc, Vector3 pos)
	{
		startMousePoint = pos;
	}

	private void OnVectorDrawMoved(PlayerScript sc, Vector3 pos)
	{
		// The drag is measured in world units, like its start point; the point is then converted to
		// screen pixels so it can be tested against the screen-space dead zone.
		float dragDistance = Vector3.Distance (startMousePoint, pos);
		pos = camera.WorldToScreenPoint(pos);
		// Panning starts only when the point is outside the dead zone and at least distanceToMove
		// from the drag's start point. Otherwise the camera stops following anything.
		if (!deadMoveZone.Contains (pos) &&
		    dragDistance >= distanceToMove) {
			cameraCurrentFollowState = cameraFollowVectorState;
			cameraFollowVectorState.FollowObject(pos);
		} 
		else {
			// With no state, the camera also stops tracking the player until the next move event.
			cameraCurrentFollowState = null;
		}
	}

	
	private void OnPlayerStartedMove(PlayerScript sc, Vector2 force) {
		FollowOnPlayer ();
	}

	private void OnPlayerFinishedMove(PlayerScript sc) {
		FollowOnPlayer();
	}

	public void FollowPoint(Vector3 point) {		
		cameraCurrentFollowState = cameraFollowPointState;
		cameraCurrentFollowState.FollowObject (point);
	}

	public void FollowObject(GameObject gameObject) {
		cameraCurrentFollowState = cameraFollowObjectState;
		cameraCurrentFollowState.FollowObject (gameObject);
	}

	public void FollowOnPlayer () {
		cameraCurrentFollowState = cameraFollowPlayerState;
		// The player state ignores its argument, so null is passed.
		cameraCurrentFollowState.FollowObject (null);
	}

	public void ResetLevel() {	
		levelManager.ResetLevel ();
		levelManager.ResetTime ();

		FollowOnPlayer ();
	}
	
	/// <summary>
	/// The order matters. The follow state moves first, the player restriction and level bounds
	/// then correct that move, and parallax reads the final position.
	/// </summary>
	void LateUpdate ()
	{
		if (cameraCurrentFollowState != null) {
			cameraCurrentFollowState.Update();
		}

		if (!AllowToLeavePlayer) {
			ProcessCameraPlayerRestrictions();
		}
	
		ProcessCameraBounds ();
		UpdateParallaxes ();
	}

	private void UpdateParallaxes() {
		Parallax[] comp = GetComponents<Parallax> ();
		foreach (Parallax p in comp) {
			p.UpdateParallax();
		}

	}

	private void ProcessCameraPlayerRestrictions() {
		if (player == null)
			return;

		// Half the visible width in world units: orthographicSize is half the height, multiplied
		// by the screen aspect.
		float width = camera.orthographicSize * Screen.width / Screen.height;
		Vector3 cameraPosition = camera.transform.position;
		Vector3 playerPosition = player.transform.position;
		Vector3 cameraPos = camera.transform.position;
		
		// When the player lies beyond a visible edge, the camera shifts just enough to put that
		// edge on the player.
		if (playerPosition.x < cameraPosition.x - width) {
			cameraPos.x = playerPosition.x + width;
		} else if (playerPosition.x > cameraPosition.x + width) {
			cameraPos.x = playerPosition.x - width;
		}
		
		if (playerPosition.y < cameraPosition.y - camera.orthographicSize) {
			cameraPos.y = playerPosition.y + camera.orthographicSize;
		} else if (playerPosition.y > cameraPosition.y + camera.orthographicSize) {
			cameraPos.y = playerPosition.y - camera.orthographicSize;
		}
		
		camera.transform.position = cameraPos;
	}

	private float GetWidth() {
		// With a full-screen rect width of 1, an 800 px screen gives 792.
		return Screen.width - Screen.width * camera.rect.width / 100;
	}

	private float GetHeight() {
		return Screen.height - Screen.height * camera.rect.height / 100;
	}

	private void ProcessCameraBounds() {
		if (levelSprite == null)
			return;
		Vector3 cameraPosition = camera.transform.position;
		
		// Half the visible width in world units, using the GetWidth to GetHeight ratio.
		float width = camera.orthographicSize * (GetWidth() / GetHeight());
		// The Vector2 converts to a Vector3 with z 0; z is restored below.
		Vector3 cameraPos = new Vector2 ();
		cameraPos.x = Mathf.Clamp (	cameraPosition.x, 
		                            levelSprite.collider2D.bounds.min.x + width, 
		                            levelSprite.collider2D.bounds.max.x - width);
		cameraPos.y = Mathf.Clamp (	cameraPosition.y, 
		                          	levelSprite.collider2D.bounds.min.y + camera.orthographicSize, 
		                          	levelSprite.collider2D.bounds.max.y - camera.orthographicSize);
		cameraPos.z = cameraPosition.z;
		camera.transform.position = cameraPos;
	}
}
