/*
 * Toggles a shared call-to-arms flag on click, playing or stopping the drum audio and the pic
 * animation to match.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ToArmsButton : MonoBehaviour, IPointerClickHandler
{
    public bool toArms = false;
    private AudioSource drums;

    // Start is called before the first frame update
    void Start()
    {
        // The animation starts off, matching toArms being false at start.
        transform.Find("pic").GetComponent<Animator>().enabled = false;
        drums = GameObject.Find("Main Camera/Drums").GetComponent<AudioSource>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        toArms = !toArms;
        if (toArms)
        {
            drums.Play();
        }
        else
        {
            drums.Stop();
        }
        if (toArms)
        {
            transform.Find("pic").GetComponent<Animator>().enabled = true;
        }
        else
        {
            transform.Find("pic").GetComponent<Animator>().enabled = false;
        }
        PersonMobScript[] persons;
        // Pushes the new flag to every active PersonMobScript found at click time; objects created
        // later keep their own value until the next click.
        persons = (PersonMobScript[])FindObjectsOfType(typeof(PersonMobScript));
        foreach (PersonMobScript ps in persons)
        {
            ps.toArms = toArms;
        }
    }
}
