/*
 * Drives an AI mage in one of two roles chosen by isAttacker. A non-attacker checks every 0.3
 * seconds for a dead hero seen by Eyes and revives it through castRessurect. An attacker checks
 * every physics step and casts a mageAttack at enemies within 10 units. Both coroutines set
 * castReload at once and clear it after castReloadTime, which stops FixedUpdate from starting
 * another cast in the meantime.
 */
using UnityEngine;
using System.Collections;

public class MobMageScript : MonoBehaviour {

    private GameObject mageAttack;

    //attack
    private GameObject attackPoint;
    private Eyes eyes;

    // ressurect
    public bool castReload;
    public float castReloadTime;
    public bool isAttacker;
    int exp = 0;
    Game game;
    float timeLastCheck = 0;

    // Use this for initialization
    void Start () {

        mageAttack = Resources.Load("mageAttack") as GameObject;
        attackPoint = transform.Find("body").Find("AttackPoint").gameObject;
        eyes = transform.Find("Eyes").GetComponent<Eyes>();
        game = FindObjectOfType<Game>();
        if (!isAttacker)
        {
            FindObjectOfType<QuestScript>().updateQuest("mage");
        }
    }

    void FixedUpdate () {

        if(!game.pause && timeLastCheck + 0.3f < Time.time)
        {
            timeLastCheck = Time.time;

            if (!isAttacker && GetComponent<HeroScript>().isAlive)
            {

                // While a cast or its reload runs, the flag is held true at every check, which
                // keeps PersonMobScript from walking the mage.
                if (castReload)
                {
                    this.GetComponent<HeroScript>().attackInProgress = true;
                }
                else
                {
                    GameObject deadHero = eyes.getDeadHero();
                    if (deadHero)
                    {
                        StartCoroutine(castRessurect());
                    }
                    else
                    {
                        this.GetComponent<HeroScript>().attackInProgress = false;
                    }
                }
            }
        }

        if(!game.pause)
        {
            // Not throttled like the branch above; castReload and the attack flag are what keep
            // this from starting a cast on every physics step.
            if (isAttacker && GetComponent<HeroScript>().isAlive && eyes.getNearestEnemy() != null && !castReload)
            {

                float disToEnemy = this.transform.position.x - eyes.getNearestEnemy().transform.position.x;
                
                if (!GetComponent<HeroScript>().attackInProgress)
                {
                    if (Mathf.Abs(disToEnemy) < 10)
                    {
                        StartCoroutine(castAttack());
                    }
                }
            }
        }
	}

    public void experience()
    {
        exp++;
        // Level 1 levels up on the seventh point, level 2 on the eleventh.
        if ((GetComponent<PersonMobScript>().lvl == 1 && exp > 6) || (GetComponent<PersonMobScript>().lvl == 2 && exp > 10))
        {
            incrLevel();
        }
    }

    public void incrLevel()
    {
        exp = 0;
        GetComponent<PersonMobScript>().lvlUp();
        castReloadTime -= 5;
    }

    IEnumerator castAttack()
    {
        castReload = true;
        this.GetComponent<HeroScript>().attackInProgress = true;

        transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("Attack");

        yield return new WaitForSeconds(0.5f);

        int direction;
        if (this.transform.Find("body").position.x > transform.Find("body").Find("AttackPoint").position.x)
        {
            direction = -1;
        }
        else
        {
            direction = 1;
        }

        experience();

        GameObject cast = Instantiate(mageAttack, attackPoint.transform.position, Quaternion.identity);

        // The attack is moved 10 units ahead on the facing side, at the mage's height, not kept at
        // the AttackPoint; a mage at x 4 facing left places it at x -6.
        cast.transform.position = new Vector2(this.transform.position.x + direction * 10, this.transform.position.y);
        
        // The flag drops right after the spawn, but castReload still blocks a new cast for
        // castReloadTime.
        this.GetComponent<HeroScript>().attackInProgress = false;

        yield return new WaitForSeconds(castReloadTime);
        castReload = false;
    }

    IEnumerator castRessurect()
    {
        castReload = true;

        transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("Attack1");

        yield return new WaitForSeconds(0.5f + Random.Range(0f, 3f));

        // Looked up again after the wait, so the revived hero may differ from the one that started
        // the cast, and a hero already raised is skipped.
        GameObject deadHero = eyes.getDeadHero();
        if (deadHero && !deadHero.GetComponent<HeroScript>().isAlive)
        {
            deadHero.GetComponent<HeroScript>().ressurect();
            experience();
            yield return new WaitForSeconds(castReloadTime);
        }

        // If nobody was revived there is no cooldown, and the next check may start another cast.
        castReload = false;
    }

}
