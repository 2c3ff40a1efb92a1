using UnityEngine;
using UnityEngine.UI;

public class AudioCamera : MonoBehaviour {
	public AudioClip coins, buttonClick, hit1, hit2, hitBuild;
	private AudioSource source;
	// Use this for initialization
	void Start () {
		// Needs an AudioSource on this object; sound methods called before Start find it null.
		source = GetComponent<AudioSource>();
	}
		
	// Update is called once per frame
	void Update () {
		
	}

	public void coinsSound()
	{
		source.PlayOneShot (coins);
	}

	public void buttonClickSound()
	{
		source.PlayOneShot (buttonClick);
	}
}
