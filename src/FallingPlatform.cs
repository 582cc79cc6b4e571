/*
 * Platform that falls after the first collision with an object tagged ExpectedTag. One passedTime
 * drives two timers in sequence: after WaitBeforeFallTime the body stops being kinematic, and
 * after a further EliminateTime the object deactivates. Both timers freeze while the level is in
 * replay. Reset restores position, rotation, kinematic state and activity, and arms the platform
 * again.
 */
using UnityEngine;
using Game;

public class FallingPlatform : MonoBehaviour, IResetable {

	public string ExpectedTag;
	public float WaitBeforeFallTime;
	public float EliminateTime;
	public bool DisableThisCollider;

	private LevelManager levelManager;

	private float passedTime;

	private bool startFallingTimer;
	private bool startEliminateTimer;
	private bool onceStarted;

	private Vector3 startPosition;
	private Vector3 startRotation;

	private PlayerScript player;
	private Collision2D previousCollision;

	private void Start() {
		this.startPosition = this.gameObject.transform.position;
		this.startRotation = this.gameObject.transform.localEulerAngles;
		ResetManager.GetInstance().AddRestable(this);
		this.levelManager = Camera.main.GetComponent<LevelManager>();
		// Requires an object named Player carrying PlayerScript; otherwise Start throws.
		this.player = GameObject.Find("Player").GetComponent<PlayerScript>();
	}


	private void Update() {
		if (this.levelManager.IsInReplay)
			return;


		if (this.startFallingTimer) {
			this.passedTime += Time.deltaTime;
			// passedTime is zeroed so the eliminate timer counts from the moment of falling. A
			// wait of 0.5 and an eliminate time of 2 deactivate the platform about 2.5 s after
			// contact.
			if (this.passedTime >= this.WaitBeforeFallTime) {
				this.startFallingTimer = false;
				this.passedTime = 0;
				OnStartFalling();
			}
		}



		if (this.startEliminateTimer) {
			this.passedTime += Time.deltaTime;
			if (this.passedTime >= this.EliminateTime) {
				this.startEliminateTimer = false;
				this.passedTime = 0;
				this.gameObject.SetActive(false);
			}
		}
	}

	public virtual void Reset() {
		this.rigidbody2D.isKinematic = true;
		this.gameObject.transform.position = this.startPosition;
		this.gameObject.transform.localEulerAngles = this.startRotation;
		this.onceStarted = false;
		this.startEliminateTimer = false;
		this.startFallingTimer = false;
		this.passedTime = 0;
		// A deactivated platform gets no Update, so Reset must reactivate it for the timers to run
		// again.
		if (!this.gameObject.activeInHierarchy) {
			this.gameObject.SetActive(true);
		}

	}
	
	protected virtual void OnStartFalling() {
		this.rigidbody2D.isKinematic = false;
		this.startEliminateTimer = true;
	}
	
	private void OnCollisionEnter2D(Collision2D collision) {
		// onceStarted lets only the first matching contact count until Reset clears it.
		if (!onceStarted && collision.gameObject.tag == ExpectedTag) {
			previousCollision = collision;
			onceStarted = true;
			startFallingTimer = true;
		}
	}
}
