/*
 * Makes the dragon fire a hostile copy of the mageAttack prefab every attackSpeed seconds, while
 * its EnemyEyes child reports a target. The attack coroutine plays the Attack trigger, waits 0.2
 * s, then spawns the prefab and marks every MageAttack in it unfriendly so that it hurts heroes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DragonScript : MonoBehaviour
{
    float time;
    GameObject fire;
    public float attackSpeed = 5f;
    // Start is called before the first frame update
    void Start()
    {
        fire = Resources.Load("mageAttack") as GameObject;
    }

    void FixedUpdate()
    {
        if (time + attackSpeed < Time.time)
        {
            // The timer resets even when no target is found, so the next check comes attackSpeed
            // seconds later.
            time = Time.time;
            if (transform.Find("EnemyEyes").GetComponent<EnemyEyesScrypt>().getNearestEnemy() != null)
            {
                StartCoroutine(attack());
            }
        }
    }
    IEnumerator attack()
    {
        transform.Find("body").GetComponent<Animator>().SetTrigger("Attack");
        yield return new WaitForSeconds(0.2f);
        // The spawn point is 1 to 10 units left of the dragon at y = 0, whichever way the dragon
        // faces.
        GameObject fires = Instantiate(fire, new Vector2(transform.position.x + Random.Range(-10f, -1f), 0), Quaternion.identity);
        foreach (MageAttack ma in fires.GetComponentsInChildren<MageAttack>())
        {
            ma.friendly = false;
        }
    }
}
