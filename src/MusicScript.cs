/*
 * Plays random clips from music in a loop, starting the next one delay seconds before the current
 * one ends.
 */
using UnityEngine;

public class MusicScript : MonoBehaviour {

    public AudioClip[] music;
    public AudioClip current;
    AudioSource audioSource;
    float time;
    public float delay;

	// Use this for initialization
	void Start () {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update () {
        if (!audioSource.isPlaying)
        {
            play();
        }
        // PlayOneShot lets clips overlap on one source; with a 120 second clip and delay 5, the
        // next starts at 115 s.
        if (current && time + current.length - delay< Time.time)
        {
            play();
        }
    }

    void play()
    {
        time = Time.time;
        AudioClip next = music[Random.Range(0, music.Length)];
        audioSource.PlayOneShot(next);
        current = next;
    }
}
