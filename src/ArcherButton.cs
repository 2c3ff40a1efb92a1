/*
 * Enables a shoot button for the archer hero: a click makes the archer shoot, then the button
 * greys out until timeToReload seconds have passed and the archer is alive.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ArcherButton : MonoBehaviour, IPointerClickHandler {

	public GameObject archer;

	bool canClick = true;

	public float timeToReload;

	float time;

	// Use this for initialization
	void Start () {
		if (GameObject.Find ("HeroArcher")) {
			archer = GameObject.Find ("HeroArcher").gameObject;
		}
	}

	// Update is called once per frame
	void Update () {
		// If the archer was not found at start or is gone, it is looked up again by its
		// ArcherScript; until one exists the button stays disabled.
		if (!archer && FindObjectOfType<ArcherScript> ()) {
			archer = FindObjectOfType<ArcherScript> ().gameObject;
		}
		if (!archer) {
			cannotShoot ();
		} else {
			// Example: with timeToReload 2 and a shot at 10 s, the button comes back on the first
			// frame after 12 s.
			if (!canClick && time+timeToReload<Time.time && archer.GetComponent<HeroScript>().isAlive) {
				canShoot ();
			}
		}
	}

	public void OnPointerClick (PointerEventData eventData)
	{
		if (canClick) {
			archer.GetComponent<ArcherScript> ().shoot ();
			time = Time.time;
			cannotShoot ();
		}
	}

	public void canShoot(){
		canClick = true;
		GetComponent<Button> ().interactable = true;
		transform.Find ("pic").gameObject.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
	}
	public void cannotShoot(){
		canClick = false;
		GetComponent<Button> ().interactable = false;
		transform.Find ("pic").gameObject.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
	}
}
