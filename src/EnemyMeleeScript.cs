/*
 * Controls a melee enemy. Every 0.3 s, while it is alive, it starts an attack when the target from
 * EnemyEyes is within 2.5 units and attackSpeed seconds have passed since the last swing ended.
 * The attack coroutine sets EnemyPerson.isAttack and plays the animation, then after 0.5 s checks
 * the range and the enemy's own life again before dealing damage, and after another 0.5 s clears
 * isAttack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyMeleeScript : MonoBehaviour
{
    EnemyEyesScrypt eyes;
    float timeLastCheck;
    public float attackSpeed;
    float attackTime;
    // Start is called before the first frame update
    void Start()
    {
        eyes = transform.Find("EnemyEyes").GetComponent<EnemyEyesScrypt>();
    }
    private void FixedUpdate()
    {
        if (GetComponent<EnemyPerson>().isAlive && timeLastCheck + 0.3f < Time.time)
        {
            timeLastCheck = Time.time;
            GameObject nearest = eyes.getNearestEnemy();
            if (nearest)
            {
                float disToEnemy = transform.position.x - nearest.transform.position.x;
                if (!GetComponent<EnemyPerson>().isAttack)
                {
                    if (Mathf.Abs(disToEnemy) < 2.5f && Time.time > attackTime + attackSpeed)
                    {
                        StartCoroutine(attack());
                    }
                    else
                    {
                        GetComponent<EnemyPerson>().isAttack = false;
                    }
                }
            }    
        }
    }
    IEnumerator attack()
    {
        GetComponent<EnemyPerson>().isAttack = true;
        transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("Attack");

        yield return new WaitForSeconds(0.5f);

        // The target is looked up again because it may have moved out of reach during the 0.5 s
        // wind-up.
        GameObject nearest = eyes.getNearestEnemy();
        if (nearest)
        {
            float disToEnemy = transform.position.x - nearest.transform.position.x;
            if (Mathf.Abs(disToEnemy) < 2.5f && GetComponent<EnemyPerson>().isAlive)
            {
                // The returned object must carry a HeroScript for the damage to land.
                nearest.GetComponent<HeroScript>().damage();
            }
        }
        
        yield return new WaitForSeconds(0.5f);
        GetComponent<EnemyPerson>().isAttack = false;
        // The cooldown counts from the end of the 1 s swing, so with attackSpeed 2 the next swing
        // starts at least 3 s after the last one began.
        attackTime = Time.time;
    }
}
