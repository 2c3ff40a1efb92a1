/*
 * Main hero's melee hitbox. Its BoxCollider2D starts disabled and attack() turns it on for 0.3 s;
 * while it is on, triggers record the last alive EnemyPerson that entered and call kickFromMH on
 * any PersonScript touched. The kill coroutine sets heroScript.attackInProgress and blocks
 * ShieldButton shooting for 1.3 s in all, and at 0.3 s kills the recorded enemy if the hero is
 * still alive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponMH : MonoBehaviour
{
    public GameObject enemy;
    public bool attackInProgress = false;

    public HeroScript heroScript;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<BoxCollider2D>().enabled = false;
        // The weapon must sit two levels under the object holding HeroScript.
        heroScript = transform.parent.transform.parent.gameObject.GetComponent<HeroScript>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only the last alive enemy to enter is kept, and the exit handler clears it only for that
        // same object.
        if (collision.GetComponent<EnemyPerson>() && collision.GetComponent<EnemyPerson>().isAlive) // враг
        {
            enemy = collision.gameObject;
        }
        // Checked separately from the enemy test, so one contact can do both.
        if (collision.GetComponent<PersonScript>())
        {                       
            collision.GetComponent<PersonScript>().kickFromMH();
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
        StartCoroutine(kill());
    }
    IEnumerator kill()
    {
        heroScript.attackInProgress = true;
        GameObject.FindObjectOfType<ShieldButton>().cannotShoot();
        GetComponent<BoxCollider2D>().enabled = true;
        // The 0.01 scale nudge forces overlap re-checks so an enemy already inside the box is
        // caught; the scale is restored after the wait.
        transform.localScale = new Vector2(transform.localScale.x + 0.01f, transform.localScale.y);
        yield return new WaitForSeconds(0.3f);
        // At most one enemy dies per swing.
        if (enemy != null && heroScript.isAlive)
        {            
            enemy.GetComponent<EnemyPerson>().kill();
        }
        transform.localScale = new Vector2(transform.localScale.x - 0.01f, transform.localScale.y);
        GetComponent<BoxCollider2D>().enabled = false;
        // A further 1 s recovery after the hitbox closes, before attacking and shooting are
        // allowed again.
        yield return new WaitForSeconds(1f);
        heroScript.attackInProgress = false;
        GameObject.FindObjectOfType<ShieldButton>().canShoot();
    }
}
