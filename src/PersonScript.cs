/*
 * Makes a companion follow the main hero along x and chase a target near the hero: Update picks a
 * direction each frame while alive, FixedUpdate moves by it, and switchDirection flips the body
 * sprite and sets its animation state.
 */
using UnityEngine;

public class PersonScript : MonoBehaviour {
	float scale;

	public GameObject targetObject;
	public GameObject mainHero;

	public bool attackInProgress;

	public int direction = -1;

	public float speed = 1;

	public float minDistanceToMainHero = 2f;

	public float maxDistanceToMainHero = 5f;

	void Start () {
		mainHero = GameObject.Find ("HeroMain").gameObject;
		scale = transform.Find ("body").localScale.x;
}
	
	// Update is called once per frame
	void Update () {
		if (GetComponent<HeroScript> ().isAlive) {
			actions ();
		}
	}

	void actions(){
		float dh = mainHero.transform.position.x - transform.position.x;
		// Example: hero at x 10 and person at 4 give dh 6, beyond the default 5, so it heads right
		// toward the hero whatever the target.
		if (Mathf.Abs (dh) > maxDistanceToMainHero) {
			if (dh > 0) {
				switchDirection (1);
			} else {
				switchDirection (-1);
			}
		} else {
			if (targetObject!=null) {
				float dt = targetObject.transform.position.x - transform.position.x;
				// A target farther than maxDistanceToMainHero from the hero leaves the direction
				// unchanged; within it, the person stops once it is within 0.2 units of the
				// target.
				if (Mathf.Abs (targetObject.transform.position.x - mainHero.transform.position.x) < maxDistanceToMainHero) {
					if (dt > 0.2f) {
						switchDirection (1);
					} else if (dt < -0.2f) {
						switchDirection (-1);
					} else {
						switchDirection (0);
					}
				}
			} else {
				if (Mathf.Abs (dh) > minDistanceToMainHero) {
					if (dh > 0) {
						switchDirection (1);
					} else {
						switchDirection (-1);
					}
				} else {
					switchDirection (0);
				}
			}
		}
	}

	void FixedUpdate () {
		if (!attackInProgress && GetComponent<HeroScript>().isAlive) {
			transform.Translate (speed * direction * Time.deltaTime * Vector2.right);
		}
	}

	void switchDirection(int dir){
		direction = dir;
		if (direction < 0) {
			// scale is the body's x scale cached in Start; a negated x mirrors the sprite to face
			// right, and direction 0 keeps the last facing.
			transform.Find ("body").localScale = new Vector3 (scale, scale);
		} else if (direction > 0) {
			transform.Find ("body").localScale = new Vector3 (scale*-1, scale);
		}

		if (Mathf.Abs (dir) > 0) {
			transform.Find ("body").GetComponent<Animator> ().SetInteger ("State", 1);
		} else {
			transform.Find ("body").GetComponent<Animator> ().SetInteger ("State", 0);
		}
	}

	public void kickFromMH(){
		if (GetComponent<HeroScript> ().isAlive) {
			transform.Find ("body").gameObject.GetComponent<Animator> ().SetTrigger ("Damaged");
		}
	}
}
