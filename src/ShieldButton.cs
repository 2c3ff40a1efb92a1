/*
 * Turns one on-screen button into two hero actions by press length: a tap of up to timeToBlock
 * seconds attacks on release, while a longer hold raises the shield during the hold and lowers it
 * on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShieldButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public GameObject mainHero;
    /// <summary>
    /// Time of the last press; 0 means the button is not held.
    /// </summary>
    private float timeStart;
    private float timeToBlock = 0.3f; //через сколько эта кнопка будет считаться как щит
	// Use this for initialization
	void Start () {
        mainHero = GameObject.Find("HeroMain").gameObject;
    }

    void FixedUpdate()
    {
        if (timeStart > 0)
        {
            // Checked each physics step so the shield rises while the finger is still down; the
            // shielded check keeps shieldUp from repeating.
            if ((!mainHero.GetComponent<MainHeroScript>().shielded) && ((Time.time - timeStart) > timeToBlock))
            {
                mainHero.GetComponent<MainHeroScript>().shieldUp();
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        timeStart = Time.time;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if ((Time.time - timeStart) <= timeToBlock)
        {
            mainHero.GetComponent<MainHeroScript>().attack();
        }
        else if (mainHero.GetComponent<MainHeroScript>().shielded)
        {
            mainHero.GetComponent<MainHeroScript>().shieldDown();
        }
        timeStart = 0;
    }

    //изменяет прозрачность кнопки
    public void canShoot()
    {
        GetComponent<UnityEngine.UI.Button>().interactable = true;
        this.transform.Find("pic").gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
    }

    public void cannotShoot()
    {
        // Disabled state: not interactable, with the picture drawn at half alpha.
        GetComponent<UnityEngine.UI.Button>().interactable = false;
        this.transform.Find("pic").gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
    }
}
