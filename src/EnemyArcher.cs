/*
 * Controls an enemy archer. Every 0.3 s, while its EnemyPerson is alive, it asks the EnemyEyes
 * child for a target and starts spawnArrow if the target is within 10 units horizontally, no
 * attack is running and the archer is reloaded. The EnemyPerson.isAttack flag and the local
 * reloaded flag together keep shots from overlapping. The coroutine turns the archer toward the
 * target, waits prepareTime, fires an EnemyArrow from AttackPoint, clears isAttack 0.3 s later,
 * then sets reloaded after reloadTime more.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyArcher : MonoBehaviour
{
    GameObject arrowPrefab;
    GameObject attackPoint;
    EnemyEyesScrypt eyes;

    public bool reloaded = true;
    public float reloadTime;
    public float prepareTime;
    public int accuracy;

    float timeLastCheck;

    // Start is called before the first frame update
    void Start()
    {
        arrowPrefab = Resources.Load("EnemyArrow") as GameObject;
        attackPoint = transform.Find("body").Find("AttackPoint").gameObject;
        eyes = transform.Find("EnemyEyes").GetComponent<EnemyEyesScrypt>();
    }
    private void FixedUpdate()
    {
        // The 0.3 s throttle limits how often the eyes are queried.
        if (GetComponent<EnemyPerson>().isAlive && timeLastCheck + 0.3f < Time.time)
        {
            timeLastCheck = Time.time;
            GameObject nearest = eyes.getNearestEnemy();
            if (nearest)
            {
                // Positive when the target is to the left: an archer at x = 5 and a target at 2
                // give 3.
                float disToEnemy = transform.position.x - nearest.transform.position.x;
                if (!GetComponent<EnemyPerson>().isAttack)
                {
                    if (Mathf.Abs(disToEnemy) < 10f && reloaded)
                    {
                        StartCoroutine(spawnArrow(disToEnemy));
                    }
                    else
                    {
                        GetComponent<EnemyPerson>().isAttack = false;
                    }
                }
            }
        }
    }
    IEnumerator spawnArrow(float dis)
    {
        GetComponent<EnemyPerson>().isAttack = true;
        reloaded = false;
        transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("Prepare");
        // Passes the sign of dis: 3 gives 1 and -3 gives -1.
        GetComponent<EnemyPerson>().switchScale(Mathf.Abs(dis) / dis);
        yield return new WaitForSeconds(prepareTime);
        // If the archer dies during prepareTime the coroutine ends here, leaving isAttack true and
        // reloaded false.
        if (GetComponent<EnemyPerson>().isAlive)
        {
            int direction;
            // The firing direction comes from which side of the body the AttackPoint lies on, so
            // it follows the facing that switchScale set.
            if(transform.Find("body").position.x > transform.Find("body").Find("AttackPoint").position.x)
            {
                direction = -1;
            } else
            {
                direction = 1;
            }            
            GameObject arrow = Instantiate(arrowPrefab, attackPoint.transform.position, Quaternion.identity);
            arrow.GetComponent<EnemyArrow>().accuracy = accuracy;
            // Flipping the x scale mirrors the arrow sprite, and the same sign is handed to
            // EnemyArrow as its direction.
            arrow.transform.localScale = new Vector2(arrow.transform.localScale.x * direction, arrow.transform.localScale.y);
            arrow.GetComponent<EnemyArrow>().direction = direction;
            transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("Attack");
            yield return new WaitForSeconds(0.3f);
            GetComponent<EnemyPerson>().isAttack = false;
            // The reload wait only begins after the 0.3 s recovery, so shots are at least
            // prepareTime + 0.3 + reloadTime apart, plus up to 0.3 s of polling.
            yield return new WaitForSeconds(reloadTime);
            reloaded = true;
        }        
    }
}
