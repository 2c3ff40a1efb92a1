/*
 * Runs an AI melee fighter. Every 0.3 seconds it picks the nearest enemy from Eyes. If it is idle
 * and unshielded, it either raises a shield against an attacking enemy or swings when within 2.5
 * units. Each action runs in a coroutine that holds the HeroScript attack flag until it ends.
 * Cooldowns are measured from the end of the last swing or shield, and both actions earn
 * experience.
 */
using UnityEngine;
using System.Collections;

public class MobWarriorScript : MonoBehaviour {

    private Eyes eyes;
    public float attackSpeed;
    public float timeInShield;
    public float shieldReload;
    public bool shielded;
    private float shieldTime;
    private float attackTime;
    float timeLastCheck = 0;
    int exp = 0;
    Game game;
    // Use this for initialization
    void Start () {
        eyes = transform.Find("Eyes").GetComponent<Eyes>();
        game = FindObjectOfType<Game>();
        FindObjectOfType<QuestScript>().updateQuest("mobs");
    }

    void FixedUpdate () {

        if(!game.pause && GetComponent<HeroScript>().isAlive && timeLastCheck + 0.3f < Time.time)
        {

            timeLastCheck = Time.time;

            GameObject nearest = eyes.getNearestEnemy();
            if (nearest)
            {
                float distance = this.transform.position.x - nearest.transform.position.x;

                if (!GetComponent<HeroScript>().attackInProgress && !shielded)
                {
                    // The shield needs the enemy to be attacking, its cooldown to have passed and
                    // a 1 in 10 roll (ints 0 to 9), tried at each 0.3 second check.
                    if (nearest.GetComponent<EnemyPerson>().isAttack && Time.time > shieldTime + shieldReload && Random.Range(0, 10) == 0)
                    {
                        shielded = true;
                        StartCoroutine(shieldUp());
                    }
                    else if (Mathf.Abs(distance) < 2.5f && Time.time > attackTime + attackSpeed)
                    {
                        StartCoroutine(attack(nearest));
                    }
                    else
                    {
                        GetComponent<HeroScript>().attackInProgress = false;
                    }
                }
            }
        }
        
    }

    public void experience()
    {
        exp++;
        // Same thresholds as the archer: an eleventh point at level 1, a sixteenth at level 2.
        if ((GetComponent<PersonMobScript>().lvl == 1 && exp > 10) || (GetComponent<PersonMobScript>().lvl == 2 && exp > 15))
        {
            incrLevel();
        }
    }

    public void incrLevel()
    {
        exp = 0;
        GetComponent<PersonMobScript>().lvlUp();
        // Each level cuts one second from both the swing and the shield cooldowns.
        attackSpeed--;
        shieldReload--;
    }


    IEnumerator attack(GameObject near)
    {

        this.GetComponent<HeroScript>().attackInProgress = true;

        float disToEnemy = near.transform.position.x - this.transform.position.x;
        // Reduces the offset to +1 or -1 so it only sets facing.
        disToEnemy /= Mathf.Abs(disToEnemy);
        this.GetComponent<PersonMobScript>().switchDirWthtAnim(disToEnemy);

        // Integer range 0 to 1, so each swing animation has even odds.
        int attCount = Random.Range(0, 2);
        if(attCount == 0)
        {
            transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("Attack");
        }
        else
        {
            transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("Attack1");
        }

        yield return new WaitForSeconds(0.3f);

        // The target is looked up again after the swing, so the strike hits whichever enemy is
        // nearest then, not always near, if it is still within 2.5 units.
        GameObject nearest = eyes.getNearestEnemy();

        if (nearest && Mathf.Abs(this.transform.position.x - nearest.transform.position.x) < 2.5f)
        {
            nearest.GetComponent<EnemyPerson>().kill();
            experience();
        }
        yield return new WaitForSeconds(1);

        // Stamped after the extra second, so attackSpeed counts from the end of the swing; with
        // attackSpeed 2, swings start at least 3.3 seconds apart.
        attackTime = Time.time;
        this.GetComponent<HeroScript>().attackInProgress = false;
    }

    IEnumerator shieldUp()
    {

        this.GetComponent<HeroScript>().attackInProgress = true;

        transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("ShieldUp");

        yield return new WaitForSeconds(timeInShield);

        transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("ShieldDown");
        shielded = false;

        // Every completed shield earns a point.
        experience();

        yield return new WaitForSeconds(1);
        this.GetComponent<HeroScript>().attackInProgress = false;
        // The cooldown starts only after the one-second recovery.
        shieldTime = Time.time;

    }
}
