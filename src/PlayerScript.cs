/*
 * Drives the player body through an IMoveStrategy for movement and an IPlayerStrategy for death.
 * Hitting a wall-tagged collider sticks the body in place with gravity off, other hits let it
 * rotate and fall, and leaving the LevelSize collider kills it. Start finds the camera components,
 * the optional fader and ad banner, registers with ResetManager and creates default strategies
 * only where none was set. Each frame Update advances the move strategy and the idle animations,
 * while the nested MoveListener turns strategy callbacks into the public events and hides or shows
 * the banner.
 */
using UnityEngine;
using Game;

public class PlayerScript : MonoBehaviour, IResetable, IFixedUpdatable {

	public AudioClip[] snapAudios;
	public AudioClip[] knockAudios;
	public string[] wallTag;
	public Animator playerAnimator;
	/// <summary>
	/// Stays null when the scene has no object named AdMobPlugin; the banner code in Die and
	/// MoveListener checks it first.
	/// </summary>
	private AdMobPlugin admob;
	private IBannerHider bannerHider;
	public float lineWidth = 0.1f;
	public float XBannerMultiplier = 1.2f;
	public float YBannerMultiplier = 1.5f;
	/// <summary>
	/// Read in Awake and restored when the body unsticks, since Stick(true) sets gravity to zero.
	/// </summary>
	private float defaultGravity;
	/// <summary>
	/// Banner position saved in Start; Die puts it back and reconfigures the banner only if it
	/// differs by then.
	/// </summary>
	private AdHorizontalPosition horizontalPosition;
	private AdVerticalPosition verticalPosition;
	public float wayScaleFactor = 2f;
	private CameraScript cameraScript;
	private LevelManager levelManager;
	private bool sticked;
	private PlayerRecordRunner recordRunner;
	private GameObject levelSize;
	/// <summary>
	/// Position taken in Start, where Reset puts the player back.
	/// </summary>
	private Vector3 startPosition;
	[SerializeField]
	private bool isAllowedToMove = true;
	
	public float multiplier = 200f;
	public int maxClicksInFly = 1;
	public float maxForce = 50f;
	public float timeToChangeSmile = 5f;
	public float timeToBlink = 7f;
	public float timeToIdle = 2f;
	
	private IdleLoopedAnimation idleAnimationLoop;
	private LoopedAnimation smileAnimationLoop;
	private LoopedAnimation blinkAnimationLoop;
	private ScreenFader screenFader;
	private IMoveStrategy moveStrategy;
	
	/// <summary>
	/// Exposed through GetFixedUpdate and advanced once per physics step in FixedUpdate.
	/// </summary>
	private IFixedUpdate fixedUpdate = new Game.FixedUpdate ();

	public bool dieOnOutsideTheMap = true;

	/// <summary>
	/// The wall the player last stuck to; only leaving that same object unsticks it.
	/// </summary>
	private GameObject currentlyCollidedToWall;
	public delegate void OnPlayerDead(PlayerScript player);
	public event OnPlayerDead onPlayerDead;
	
	public delegate void OnVectorDrawStarted(PlayerScript player, Vector3 pos);
	public event OnVectorDrawStarted onVectorDrawStrated;
	
	public delegate void OnVectorDrawFinished(PlayerScript player, Vector3 pos);
	public event OnVectorDrawFinished onVectorDrawFinished;
	
	public delegate void OnPlayerStartedMove(PlayerScript player, Vector2 force);
	public event OnPlayerStartedMove onPlayerStartedMove;
	
	public delegate void OnPlayerFinishedMove(PlayerScript player);
	public event OnPlayerFinishedMove onPlayerFinishedMove;
	
	public delegate void OnVectorDrawMoved(PlayerScript player, Vector3 pos);
	public event OnVectorDrawMoved onVectorDrawMoved;
	
	public delegate void OnPlayerCollisionEnterHandler(PlayerScript sc, Collision2D collision);
	public event OnPlayerCollisionEnterHandler onPlayerCollisionEnter;
	
	public IBannerHider BannerHider { get { return bannerHider; } }
	public bool IsSticked { get { return sticked; } }
	public bool CanMagniteCapture { get {return PlayerStrategy.CanBeCapturedByMagnite ();} }
	
	public bool IsAllowedToMove { 
		get {return isAllowedToMove;}
		// Also pushes the flag into the current strategy, so a strategy must be assigned first or
		// the call fails on null.
		set {isAllowedToMove = value; MoveStrategy.IsAllowedToMove = value;}
	}
	
	public ScreenFader ScreenFader{ get { return screenFader; } }
	public IMoveStrategy MoveStrategy {
		get { return moveStrategy; } 
		// Hands the strategy a new listener and copies the inspector tuning values into it, so
		// later edits to those fields do not reach it until a strategy is assigned again.
		set {moveStrategy = value; 
			moveStrategy.OnMoveListener = new MoveListener(this);
			moveStrategy.WayScaleFactor = wayScaleFactor;
			moveStrategy.IsAllowedToMove = isAllowedToMove;
			moveStrategy.ForceMultiplier = multiplier;
			moveStrategy.MaxClicksInFly = maxClicksInFly;
			moveStrategy.MaxForce = maxForce;
		}
	}

	/// <summary>
	/// Receives the Die calls and the magnet-capture check; Start fills in a default only when
	/// nothing set it before.
	/// </summary>
	public IPlayerStrategy PlayerStrategy { get; set; }

	private void OnDestroy()
	{
		// Unregisters so ResetManager no longer calls Reset on a destroyed object.
		ResetManager.GetInstance ().RemoveResetable (this);
	}
	
	#region IResetable implementation
	public virtual void Reset ()
	{
		// Restores only position and linear velocity; stick state, gravity and rotation stay as
		// they are.
		transform.position = startPosition;
		rigidbody2D.velocity = Vector2.zero;
	}
	#endregion

	public IFixedUpdate GetFixedUpdate() {
		return fixedUpdate;
	}
	
	private void FixedUpdate() {
		fixedUpdate.Update();
	}

	public void SetMoveStrategy(IMoveStrategy strategy) {
		// The MoveStrategy setter already applies the listener and settings, and the lines below
		// apply the same values to the same object again.
		MoveStrategy = strategy;
		MoveStrategy.OnMoveListener = new MoveListener(this);
		MoveStrategy.WayScaleFactor = wayScaleFactor;
		MoveStrategy.IsAllowedToMove = isAllowedToMove;
		MoveStrategy.ForceMultiplier = multiplier;
		MoveStrategy.MaxClicksInFly = maxClicksInFly;
		MoveStrategy.MaxForce = maxForce;
	}
	
	private void Awake () {
		// Saved in Awake, before any collision can call Stick(true) and zero the gravity.
		defaultGravity = rigidbody2D.gravityScale;
	}

	private void Start () {
		// OnMoveFinished re-shows the banner only while this flag is true; Die sets it again when
		// it re-shows the banner.
		AdmobLocationChange.IsAdmobVisible = true;
		levelManager = Camera.main.GetComponent<LevelManager> ();
		cameraScript = Camera.main.GetComponent<CameraScript>();
		recordRunner = Camera.main.GetComponent<PlayerRecordRunner> ();

		// The fader is optional; Die skips the fade when no object of this name exists.
		GameObject screenFaderObj = GameObject.Find("ScreenFader");
		if (screenFaderObj != null) {
			screenFader = screenFaderObj.GetComponent<ScreenFader>();
		}

		GameObject adMobPlugin = GameObject.Find ("AdMobPlugin");
		if (adMobPlugin != null) {
			admob = adMobPlugin.GetComponent<AdMobPlugin>();
			horizontalPosition = admob.horizontalPosition;
			verticalPosition = admob.verticalPosition;
			bannerHider = new StandardBannerHider(admob);
			bannerHider.XMultiplier = XBannerMultiplier;
			bannerHider.YMultiplier = YBannerMultiplier;
			
		}

		startPosition = transform.position;
		ResetManager.GetInstance ().AddRestable (this);

		// Strategies assigned before Start are kept; only missing ones get defaults.
		if (moveStrategy == null) {
			MoveStrategy = new PlayerMoveStrategy(this);
		}

		if (PlayerStrategy == null) {
			PlayerStrategy = new PlayerStrategy(this);
		}

		// Smile drives an animator bool and blink a trigger; both run under the idle loop that
		// Update ticks.
		smileAnimationLoop = new BoolLoopedAnimation (playerAnimator, "Smiling");
		blinkAnimationLoop = new TriggerLoopedAnimation (playerAnimator, "Blink");
		idleAnimationLoop = new IdleLoopedAnimation ();
		
		idleAnimationLoop.AddLoopedAnimation (smileAnimationLoop);
		idleAnimationLoop.AddLoopedAnimation (blinkAnimationLoop);

		// Optional; without it the player never dies for leaving the map.
		levelSize = GameObject.Find("LevelSize");
	}

	public void StopJumping() {
	}
	
	/// <summary>
	/// With true the body stops, loses gravity and cannot drift off the wall; with false only
	/// gravity returns and velocity is left alone. Either way rotation and spin are zeroed and the
	/// Jumping flag is set to the opposite of val.
	/// </summary>
	public void Stick (bool val) {
		sticked = val;
		rigidbody2D.angularVelocity = 0f;
		rigidbody2D.rotation = 0f;
		SetJumping (!val);
		if (val) {
			rigidbody2D.gravityScale = 0f;
			rigidbody2D.velocity = Vector2.zero;
		} else {
			rigidbody2D.gravityScale = defaultGravity;
		}
	}
	
	public void SetJumping(bool val) {
		playerAnimator.SetBool ("Jumping", val);
	}
	
	public bool IsMoving () {
		if (rigidbody2D != null) {
			// Compares against exactly zero, so any leftover speed counts as moving.
			return rigidbody2D.velocity.x != 0 ||rigidbody2D.velocity.y != 0;
		}
		return false;
	}

	void Update () {
		MoveStrategy.Update ();
		bool moving = IsMoving();
		idleAnimationLoop.Idle = moving;
		
		// Copied every frame so inspector edits to the timings take effect while playing.
		smileAnimationLoop.TimeToSwitch = timeToChangeSmile;
		blinkAnimationLoop.TimeToSwitch = timeToBlink;
		idleAnimationLoop.TimeToSwitch = timeToIdle;
		
		idleAnimationLoop.Update ();

		// Only the transform's position point is tested against the LevelSize collider, and Die is
		// called on each frame that point stays outside.
		if (levelSize != null && dieOnOutsideTheMap && !levelSize.collider2D.OverlapPoint (transform.position)) {
			Die ();
		}
		

	}

	private void PlayRandomSource(AudioClip[] clips) {
		// PlayOneShot lets the chosen clip overlap whatever is already playing on this source.
		audio.PlayOneShot(clips[RandomUtils.RandomRange (0, clips.Length)]);
	}
	
	public void PlaySnap() {
		PlayRandomSource (snapAudios);
	}
	
	public void PlayKnock() {
		PlayRandomSource (knockAudios);
	}
	
	public void OnCollisionExit2D(Collision2D coll) {
		// The strategy is told first; unsticking follows only when the collider left is the wall
		// last stuck to, so leaving another collider keeps the player fixed.
		moveStrategy.SetState (ECollisionState.COLLISION_EXIT, coll);
		if (currentlyCollidedToWall == coll.collider.gameObject && IsSticked) {
			Stick(false);
		}
	}

	public bool IsWallTag(string tag) {
		bool isWall = false;
		// Exact, case-sensitive match; an empty wallTag array means no tag counts as a wall.
		foreach (string val in wallTag) {
			if (val == tag) {
				isWall = true;
				break;
			}
		}
		return isWall;
	}
	
	private void OnCollisionEnter2D(Collision2D collision) {
		moveStrategy.SetState (ECollisionState.COLLISION_ENTER, collision);
		// A wall hit remembers the wall, sticks, snaps and reports the move finished; any other
		// hit knocks and lets the body rotate again. onPlayerCollisionEnter fires in both cases.
		if (IsWallTag (collision.collider.gameObject.tag)) {
			currentlyCollidedToWall = collision.collider.gameObject;
			Stick(true);
			PlaySnap();
			if (onPlayerFinishedMove != null) {
				onPlayerFinishedMove(this);
			}
		}else{
			PlayKnock();
			rigidbody2D.fixedAngle = false; 
			SetJumping (false);
		}
		if (onPlayerCollisionEnter != null) {
			onPlayerCollisionEnter(this, collision);
		}
	}

	public void Die(float time) {
		// Only forwards to the strategy; none of the fader, event, banner or death-count steps in
		// Die() run here.
		PlayerStrategy.Die (time);
	}
	
	public void Die() {
		if (screenFader != null) {
			screenFader.StartScene();
		}
		// The strategy's result decides only whether onPlayerDead fires; the rest of the teardown
		// runs either way.
		bool fireEvent = PlayerStrategy.Die ();
		if (fireEvent && onPlayerDead != null) {
			onPlayerDead(this);
		}
		moveStrategy.Reset ();
		if (admob != null) {
			// Compared before restoring: if the banner was moved since Start it is reconfigured
			// and shown again, otherwise only its view is updated.
			bool hasChangedContent = horizontalPosition != admob.horizontalPosition 
					|| verticalPosition != admob.verticalPosition;
			admob.horizontalPosition = horizontalPosition;
			admob.verticalPosition = verticalPosition;
			bannerHider.UpdateView ();
			if (hasChangedContent) {
				admob.Reconfigure();
				AdmobLocationChange.IsAdmobVisible = true;
				admob.Show();
			}
		}
		// Counted on every Die() call, including ones where the event was suppressed; during a
		// replay the camera is not sent back to the player.
		levelManager.DeathCount ++;
		if (!levelManager.IsInReplay) {
			cameraScript.FollowOnPlayer();
		}
		
	}
	
	/// <summary>
	/// Turns strategy callbacks into the player's events; as a nested class it can read the
	/// player's private fields.
	/// </summary>
	private class MoveListener : OnMoveListener{
		private PlayerScript player;
		
		public MoveListener(PlayerScript player) {
			this.player = player;
		}
		public void OnMoveStarted (Vector3 pos)
		{
			if (player.onVectorDrawStrated != null) {
				player.onVectorDrawStrated(player, pos);
			}
		}
		
		public void OnMoved (Vector3 pos)
		{
			if (player.onVectorDrawMoved != null) {
				player.onVectorDrawMoved(player, pos);
			}

			// The banner is hidden once the hider reports the drag position in its area while the
			// banner is visible.
			if (player.admob != null && player.bannerHider != null && player.bannerHider.checkHideBanner(pos) && player.admob.IsVisible()) {
				player.admob.Hide();
			}

		}
		
		public void OnMoveFinished (Vector2 addForce, Vector3 pos)
		{
			if (player.onVectorDrawFinished != null) {
				player.onVectorDrawFinished(player, pos);
			}
			
			// Finishing the drag also counts as the start of the player's move, with the
			// strategy's force passed on.
			if (player.onPlayerStartedMove != null) {
				player.onPlayerStartedMove(player, addForce);
			}
			// Shows the banner again unless a recording is playing or the visibility flag is
			// false.
			if (player.admob != null && !player.admob.IsVisible() && !player.recordRunner.IsPlaying && AdmobLocationChange.IsAdmobVisible) {
				player.admob.Show();
			}

		}
	}
}
