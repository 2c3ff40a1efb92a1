/*
 * Runs the mage hero's cast. Each physics step it fills the MageButtonClick slot on UI/AttackMage
 * with itself when that slot is empty, so the button reaches cast(). A living mage's cast first
 * revives a dead main hero, else a dead archer, and only when neither is needed plays Attack and
 * runs castAttack. castAttack waits 0.5 s, takes the facing and places a mageAttack 10 units
 * ahead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MageCast : MonoBehaviour
{
    private GameObject mainHero;
    public GameObject archer;
    private GameObject attackPoint;

    private GameObject mageAttack;
    private MageButtonClick buttonScript;

    // Start is called before the first frame update
    void Start()
    {
        mainHero = GameObject.Find("HeroMain");
        archer = GameObject.Find("HeroArcher");
        mageAttack = Resources.Load("mageAttack") as GameObject;
        attackPoint = transform.Find("body").Find("AttackPoint").gameObject;
        buttonScript = GameObject.Find("UI/AttackMage").GetComponent<MageButtonClick>();
    }
    private void FixedUpdate()
    {
        // Unity's bool check treats a destroyed MageCast as false, so a new mage can take over an
        // emptied slot.
        if (!buttonScript.cast)
        {
            buttonScript.cast = this;
        }
    }
    public void cast()
    {
        // The archer found at Start by "HeroArcher" is replaced from MageArcherAlives on "Main
        // Camera" when it is missing.
        if (!archer && GameObject.Find("Main Camera").GetComponent<MageArcherAlives>().archer)
        {
            archer = GameObject.Find("Main Camera").GetComponent<MageArcherAlives>().archer;
        }
        if (GetComponent<HeroScript>().isAlive)
        {
            
            // Each cast revives at most one hero, and the main hero comes first.
            if (!mainHero.GetComponent<HeroScript>().isAlive)
            {
                mainHero.GetComponent<HeroScript>().ressurect();
                transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("Attack1");
            }
            else if (archer && !archer.GetComponent<HeroScript>().isAlive)
            {
                archer.GetComponent<HeroScript>().ressurect();
                transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("Attack1");
            }
            else
            {
                transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("Attack");
                StartCoroutine(castAttack());
            }
        }
    }

    IEnumerator castAttack()
    {
        yield return new WaitForSeconds(0.5f);
        int direction;
        // The facing comes from which side of the body the AttackPoint lies on.
        if (transform.Find("body").position.x > transform.Find("body").Find("AttackPoint").position.x)
        {
            direction = -1;
        }
        else
        {
            direction = 1;
        }

        GameObject cast = Instantiate(mageAttack, attackPoint.transform.position, Quaternion.identity);
        // The effect is moved from AttackPoint to 10 units ahead at the mage's height: a mage at x
        // = 4 facing left places it at x = -6.
        cast.transform.position = new Vector2(transform.position.x + (direction * 10), transform.position.y);
        Destroy(cast, 6f);
    }
}
