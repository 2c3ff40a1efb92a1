/*
 * Shows a line of speech in a UI Text that follows a target horizontally, fades in, and clears
 * five seconds after the last say call. say resets the text, timer and fade coroutine, and Update
 * tracks the target until time runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpeachScript : MonoBehaviour
{
    private GameObject speachObject = null;
    private float timeStartSay;
    private Coroutine fadeCoroutine;

    void Start()
    {
        GetComponent<Text>().text = string.Empty;
    }

    void Update()
    {
        if (speachObject)
        {
            transform.position = new Vector2(speachObject.transform.position.x, transform.position.y);
        }
        // Runs every frame after expiry too, keeping the label parked off screen at x = -1000.
        if (timeStartSay + 5 < Time.time) {
            speachObject = null;
            GetComponent<Text>().text = string.Empty;
            transform.position = new Vector2(-1000, transform.position.y);
        }
    }

    public void say(GameObject target,string text)
    {
        // Stops a running fade so two coroutines never raise alpha together.
        if (fadeCoroutine != null)
        {
            StopCoroutine(fadeCoroutine);
        }
        GetComponent<Text>().text = string.Empty;
        timeStartSay = Time.time;
        speachObject = target;
        transform.position = new Vector2(speachObject.transform.position.x, transform.position.y);
        fadeCoroutine = StartCoroutine(fadeIN());
        GetComponent<Text>().text = text;
    }


    IEnumerator fadeIN()
    {
        Color color = GetComponent<Text>().color;
        GetComponent<Text>().color = new Color(color.r, color.g, color.b, 0);
        // Alpha rises 0.05 per step, so from 0 it passes the 0.99 threshold after about 20 steps,
        // each waiting at least 0.01 s.
        while (GetComponent<Text>().color.a < 0.99f)
        {
            color = GetComponent<Text>().color;
            GetComponent<Text>().color = new Color(color.r, color.g, color.b, color.a +0.05f);
            yield return new WaitForSeconds(0.01f);
        }
    }
}
