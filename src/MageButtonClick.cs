using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MageButtonClick : MonoBehaviour, IPointerClickHandler {

	public MageCast cast;

	bool canClick = true;

	public float timeToReload;

	float time;

	// Update is called once per frame
	void Update () {
		// The mage registers itself as cast (MageCast, MageArcherAlives).
		if (!cast) {
			cannotShoot ();
		} else {
			// The reload ends once more than timeToReload seconds have passed since the cast. A
			// dead mage keeps the button locked.
			if (!canClick && time+timeToReload<Time.time && cast.GetComponent<HeroScript>().isAlive) {
				canShoot ();
			}
		}
	}

	public void OnPointerClick (PointerEventData eventData)
	{
		if (canClick) {
			cast.cast ();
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
