/*
 * say hands the phrase to the scene's SpeachScript and fires the body animator's Action2 trigger.
 */
using UnityEngine;

public class SayPhraseTalking : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void say(string phrase)
	{
		FindObjectOfType<SpeachScript>().say(gameObject, phrase);
		transform.Find("body").GetComponent<Animator>().SetTrigger("Action2");
	}
}
