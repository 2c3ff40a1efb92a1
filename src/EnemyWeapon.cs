using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyWeapon : MonoBehaviour
{
    public GameObject enemy;

    // Start is called before the first frame update
    void Start()
    {
        // The hit box stays off until attack() opens it, so OnTriggerEnter2D only records a hero
        // during a swing.
        GetComponent<BoxCollider2D>().enabled = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<HeroScript>() && collision.GetComponent<HeroScript>().isAlive)
        {
            enemy = collision.gameObject;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (enemy == collision.gameObject)
        {
            enemy = null;
        }
    }

    public void attack()
    {
        StartCoroutine(doDamage());
    }
    IEnumerator doDamage()
    {
        GetComponent<BoxCollider2D>().enabled = true;
        // Nudging the scale by 0.01 makes the physics engine re-check overlaps, so a hero already
        // standing inside the box still raises OnTriggerEnter2D; it is undone after the wait.
        transform.localScale = new Vector2(transform.localScale.x + 0.01f, transform.localScale.y);
        yield return new WaitForSeconds(0.2f);
        // Damage lands only if the owning EnemyPerson, two levels up, is still alive after the 0.2
        // s windup.
        if (enemy != null && transform.parent.transform.parent.gameObject.GetComponent<EnemyPerson>().isAlive)
        {
            enemy.GetComponent<HeroScript>().damage();
        }
        transform.localScale = new Vector2(transform.localScale.x - 0.01f, transform.localScale.y);
        GetComponent<BoxCollider2D>().enabled = false;
    }
}
