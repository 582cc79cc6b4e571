/*
 * Fires pooled saws on a timer: after ShowTimeInterval a saw is taken from the pool and placed at
 * the template's spot, and when LaunchInterval passes it gets SawVelocity, sound, animation and
 * the right to kill the player. A saw hitting anything not tagged Saws, LevelSize or Player is
 * hidden and swapped for a pooled blow object, which hides itself when its blow ends. Reset hides
 * all pooled objects and restarts both timers.
 */
using UnityEngine;
using System.Collections;
using Game;
using System.Collections.Generic;

public class SawLauncher : MonoBehaviour, IResetable {

	public float LaunchInterval;
	public float ShowTimeInterval;

	public Vector2 SawVelocity;
	public GameObject SawTemplate;
	public int PoolSize = 3;

	public float SawBreakSoundRangeMin;
	public float SawBreakSoundRangeMax;
	public AudioClip BreakAudioClip;

	private float passedTime;
	private float passedShowTime;
	private GameObject currentSaw;
	private GameObject nextSaw;
	/// <summary>
	/// True while the next saw may be prepared; cleared once one is taken and set again at each
	/// launch.
	/// </summary>
	private bool mayShow = true;
	private List<GameObject> sawsPool = new List<GameObject>();
	private List<GameObject> sawsBlowPool = new List<GameObject>();

	public GameObject blowSaw;

	private GameObject InstantiateSaw() {
		// New saws start inactive, unanimated and harmless, with the collision handler attached;
		// LaunchSaw arms them.
		GameObject newSaw = (GameObject) Instantiate(SawTemplate);
		CircularSaw circularSaw = newSaw.GetComponent<CircularSaw>();
		newSaw.SetActive(false);
		circularSaw.GetComponent<Animator>().enabled =false;
		circularSaw.AllowKillPlayer = false;
		circularSaw.OnSawCollistionEnterListener += SawLauncher_OnSawCollistionEnterListener;
		return newSaw;
	}

	private void Start()
	{
		// The template itself is hidden, but its scale and local position still serve as the spawn
		// values.
		SawTemplate.SetActive(false);

		ResetManager.GetInstance().AddRestable(this);



		// Pools start with PoolSize saws and as many blow objects, all parented to the launcher.
		for (int i = 0; i < PoolSize; i++) {
			GameObject saw = InstantiateSaw();
			sawsPool.Add(saw);
			saw.transform.SetParent(transform);

			GameObject newBlowSaw = (GameObject) Instantiate(blowSaw);
			newBlowSaw.SetActive(false);
			sawsBlowPool.Add(newBlowSaw);
			AudioSource source = newBlowSaw.GetComponent<AudioSource>();
			source.clip = BreakAudioClip;
			source.maxDistance = SawBreakSoundRangeMax;
			source.minDistance = SawBreakSoundRangeMin;
			newBlowSaw.GetComponent<SawPecies>().OnBlowEndListener += SawLauncher_OnBlowEndListener;

			newBlowSaw.transform.SetParent(transform);
		}



	}

	private void SetActive(ICollection<GameObject> collection, bool val) {
		foreach (GameObject obj in collection) {
			obj.SetActive(val);
		}
	}

	#region IResetable implementation
	public virtual void Reset()
	{
		SetActive(sawsPool, false);
		SetActive(sawsBlowPool, false);
		passedTime = 0;
		passedShowTime = 0;
		mayShow = true;
	}
	#endregion

	void SawLauncher_OnBlowEndListener (SawPecies saw)
	{
		saw.gameObject.SetActive(false);
	}

	void SawLauncher_OnSawCollistionEnterListener (CircularSaw saw, Collider2D otherCollider)
	{
		if (otherCollider.gameObject.tag != "Saws" && otherCollider.gameObject.tag != "LevelSize" && otherCollider.gameObject.tag != "Player") {
			saw.gameObject.SetActive(false);
			saw.GetComponent<Animator>().enabled = false;
			saw.AllowKillPlayer = false;

			GameObject blow = CreateBlowSaw(saw.gameObject);

			Animator blowSawAnimator = blow.GetComponent<Animator>();
			blowSawAnimator.SetTrigger("Blow");
		}
	}
	
	private void LaunchSaw(GameObject saw) {
		saw.rigidbody2D.velocity = SawVelocity;
		saw.GetComponent<AudioSource>().Play();
		saw.GetComponent<CircularSaw> ().AllowKillPlayer = true;
		saw.GetComponent<Animator> ().enabled = true;
		audio.Play ();
	}

	
	private GameObject CreateBlowSaw(GameObject replaceObject) {
		GameObject newBlowSaw = null;
		foreach (GameObject obj in sawsBlowPool) {
			// Takes the first inactive blow object; unlike the saw pool, this pool does not grow.
			if (!obj.activeInHierarchy) {
				newBlowSaw = obj;
				newBlowSaw.SetActive(true);
				break;
			}
		}
		newBlowSaw.transform.localScale = SawTemplate.transform.localScale;
		newBlowSaw.transform.position = replaceObject.transform.position;
		return newBlowSaw;
	}
	
	private GameObject CreateSaw() {
		GameObject newSaw = null;
		foreach (GameObject obj in sawsPool) {
			if (!obj.activeInHierarchy) {
				newSaw = obj;
				newSaw.SetActive(true);
				break;
			}
		}
		// Saws that left the level stay active, so with none free the pool takes one more.
		if (newSaw == null) {
			newSaw = InstantiateSaw();
			sawsPool.Add(newSaw);
			newSaw.transform.SetParent(transform);
			newSaw.SetActive(true);
		}
		// Reused saws return to the template's scale and local position.
		newSaw.transform.localScale = SawTemplate.transform.localScale;
		newSaw.transform.localPosition = SawTemplate.transform.localPosition;
		return newSaw;
	}

	public void Update() {
		passedTime += Time.deltaTime;
		if (mayShow) {
			passedShowTime += Time.deltaTime;
			// With ShowTimeInterval 1 and LaunchInterval 3, a saw appears at one second and
			// launches at three, then the next appears at four; passedShowTime counts only while
			// mayShow is true.
			if (passedShowTime >= ShowTimeInterval) {
				passedShowTime = 0;
				nextSaw = CreateSaw();
				mayShow = false;
			}
		}
		if (passedTime >= LaunchInterval) 
		{
			mayShow = true;
			passedTime = 0;



			LaunchSaw(nextSaw);

			currentSaw = nextSaw;
		}
	}
}
