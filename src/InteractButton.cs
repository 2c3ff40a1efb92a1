/*
 * Drives one interact button for nearby interactable objects: canInteract and cantInteract keep a
 * list of the objects in range, the latest to enter becomes the target, and the pic animation
 * shows whether it builds, talks or interacts. A click calls interacted on the target and marks
 * the menu opened; a second click, or the target becoming null, closes every building canvas.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InteractButton : MonoBehaviour, IPointerClickHandler{

	bool interactable;

	public GameObject interactObject;

	public bool opened;

	public List<GameObject> intArrayList;

	
	// Use this for initialization
	void Start () {
		GetComponent<Button> ().interactable = false;
		intArrayList = new List<GameObject> ();
	}
	
	// Update is called once per frame
	void Update () {
		// A destroyed target compares equal to null in Unity, so an open menu closes once its
		// object is gone.
		if (interactObject == null && opened) {
			hideUI ();
		}
	}

	/// <summary>
	/// Clears the flag without hiding any canvas.
	/// </summary>
	public void openedFalse(){
		opened = false;
	}

	public void canInteract(GameObject interObject){
		
		if (interObject.GetComponent<Interactable>().type.Equals("Foundation")) {
			anim("Build");
		} else if (interObject.GetComponent<Interactable>().type.Equals("Gotlaf")) {
			anim("Dialog");
		} else {
			anim("Interact");
		}
		interactable = true;
		GetComponent<Button> ().interactable = true;
		transform.Find ("pic").gameObject.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
		interactObject = interObject;
		// The list holds each object once, so a repeated entry needs only one matching exit.
		if (!intArrayList.Contains (interObject)) {
			intArrayList.Add (interObject);
		}

	}
	public void cantInteract(GameObject interObject){
		intArrayList.Remove (interObject);
		if (intArrayList.Count > 0) {
			// The earliest remaining entry takes over only when the leaving object was the current
			// target; the animation trigger is set again either way.
			if (interactObject == interObject) interactObject = intArrayList [0];
			if (interactObject.GetComponent<Interactable> ().type.Equals ("Foundation")) {
				anim ("Build");
			} else if (interactObject.GetComponent<Interactable> ().type.Equals ("Gotlaf")) {
				anim ("Dialog");				
			} else {
				anim ("Interact");
			}
		} else {
			anim ("Off");
			interactable = false;
			GetComponent<Button> ().interactable = false;
			transform.Find ("pic").gameObject.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
			interactObject = null;
		}
	}
	void anim(string trigger){
		transform.Find ("pic").GetComponent<Animator> ().SetTrigger (trigger);
	}

	public void OnPointerClick (PointerEventData eventData)
	{
		if (opened) {
			hideUI ();
		} else {
			if (interactable && interactObject != null) {
				opened = true;
				interactObject.GetComponent<Interactable> ().interacted ();
			}
		}
	}

	public void hideUI(){
		opened = false;
		GameObject.Find ("UIBuilding").gameObject.GetComponent<Canvas>().enabled=false;
		GameObject.Find ("UIArchery").gameObject.GetComponent<Canvas>().enabled=false;
		GameObject.Find ("UIWarriory").gameObject.GetComponent<Canvas>().enabled=false;
		GameObject.Find ("UIMageHouse").gameObject.GetComponent<Canvas>().enabled=false;
		GameObject.Find ("UIFarm").gameObject.GetComponent<Canvas>().enabled=false;
		GameObject.Find ("UICastle").gameObject.GetComponent<Canvas>().enabled=false;
	}
}
