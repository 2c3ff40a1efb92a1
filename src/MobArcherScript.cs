/*
 * Runs an AI archer. Every 0.3 seconds of FixedUpdate it asks Eyes for the nearest enemy. When one
 * is within 10 units on x and the archer is reloaded and idle, it starts spawnArrow. The coroutine
 * holds the HeroScript attackInProgress flag and the reloaded flag through the whole shot, which
 * keeps FixedUpdate from starting a second one. experience and incrLevel raise the level through
 * PersonMobScript and improve accuracy and reload time.
 */
using UnityEngine;
using System.Collections;

public class MobArcherScript : MonoBehaviour {

    [SerializeField]
    GameObject arrowPrefab;
    private GameObject attackPoint;
    private Eyes eyes;
    public bool reloaded = true;
    public float reloadTime;
    public float prepareTime;
    public int accuracy;
    /// <summary>
    /// Time of the last decision; checks run at most once per 0.3 seconds rather than on every
    /// physics step.
    /// </summary>
    float timeLastCheck = 0;
    int exp = 0;
    Game game;

    // Use this for initialization
    void Start () {
        arrowPrefab = Resources.Load("arrow") as GameObject;
        attackPoint = transform.Find("body").Find("AttackPoint").gameObject;
        eyes = transform.Find("Eyes").GetComponent<Eyes>();
        FindObjectOfType<QuestScript>().updateQuest("mobs");
        game = GameObject.Find("Main Camera").GetComponent<Game>();
    }

    void FixedUpdate () {

        if (!game)
        {
            game = GameObject.Find("Main Camera").GetComponent<Game>();
        }

        if (!game.pause)
        {
            if (GetComponent<HeroScript>().isAlive && timeLastCheck + 0.3f < Time.time)
            {

                timeLastCheck = Time.time;

                GameObject nearest = eyes.getNearestEnemy();
                if (nearest)
                {
                    float distance = this.transform.position.x - nearest.transform.position.x;

                    if (!GetComponent<HeroScript>().attackInProgress)
                    {
                        if (Mathf.Abs(distance) < 10 && reloaded)
                        {
                            transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("Prepare");
                            StartCoroutine(spawnArrow(nearest));
                        }
                        else
                        {
                            GetComponent<HeroScript>().attackInProgress = false;
                        }
                    }
                }
            }
        }
	}

    public void experience()
    {
        exp++;
        // Level 1 needs an eleventh point and level 2 a sixteenth; at level 3 or above exp keeps
        // counting with no effect.
        if ((GetComponent<PersonMobScript>().lvl == 1 && exp > 10) || (GetComponent<PersonMobScript>().lvl == 2 && exp > 15))
        {
            incrLevel();
        }
    }

    public void incrLevel()
    {
        exp = 0;
        GetComponent<PersonMobScript>().lvlUp();
        accuracy+=10;
        // Each level-up takes one second off the reload and adds 10 accuracy, which is copied into
        // each new arrow.
        reloadTime--;
    }

    IEnumerator spawnArrow(GameObject nearest)
    {

        this.GetComponent<HeroScript>().attackInProgress = true;
        reloaded = false;

        if (nearest && nearest.GetComponent<EnemyPerson>().isAlive)
        {
            int dir = -1;
            // A positive x scale on the body faces left, so dir is 1 when the target is to the
            // left.
            if (this.transform.position.x > nearest.transform.position.x)
            {
                dir = 1;
            }
            this.transform.Find("body").transform.localScale = new Vector2(Mathf.Abs(this.transform.Find("body").transform.localScale.x) * dir,
                this.transform.Find("body").transform.localScale.y);
        }

        // Aim time varies by up to a second either way, e.g. prepareTime 2 waits 1 to 3 seconds.
        yield return new WaitForSeconds(prepareTime + Random.Range(-1f, 1f));

        // Checked again because the target may have died or been destroyed during the wait.
        if (nearest && nearest.GetComponent<EnemyPerson>().isAlive)
        {
            GameObject arrow = Instantiate(arrowPrefab,
                attackPoint.transform.position, Quaternion.identity);

            arrow.GetComponent<ArrowScript>().accuracy = accuracy;
            arrow.GetComponent<ArrowScript>().mobArcherScrypt = this;

            int direction;
            if (this.transform.Find("body").position.x > transform.Find("body").Find("AttackPoint").position.x)
            {
                direction = -1;
            }
            else
            {
                direction = 1;
            }

            arrow.transform.localScale = new Vector2(arrow.transform.localScale.x * direction, arrow.transform.localScale.y);

            arrow.GetComponent<ArrowScript>().direction = direction;

            transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("Shoot");

            // The flag clears one second after the shot, but reloaded waits reloadTime in total;
            // with reloadTime 3 the archer can move at 1 s and shoot again from 3 s.
            yield return new WaitForSeconds(1);
            this.GetComponent<HeroScript>().attackInProgress = false;
            yield return new WaitForSeconds(reloadTime - 1);
        }
        else
        {
            // With no live target the shot is cancelled and reloaded returns at once, with no
            // cooldown.
            transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("Unprepared");
            this.GetComponent<HeroScript>().attackInProgress = false;
        }

        reloaded = true;
    }

}
