/*
 * Moves a mob along x. Every 0.3 seconds actions asks Eyes for the nearest enemy and sets
 * direction to close in on it. With no enemy, the mob walks to the farthest house, or to the main
 * hero when the to-arms toggle was on at spawn. Every physics step then translates by direction
 * unless the HeroScript is dead or attacking, which the role scripts use to hold the mob still.
 * lvlUp and upgrade tie levels to those role scripts.
 */
using UnityEngine;

public class PersonMobScript : MonoBehaviour {

    public int direction = -1;
    float scale;
    public float speed = 1;
    public bool canWalk = true;

    public GameObject targetObject;
    public float distanceToEnemy;
    public float distanceToBuilding;
    float distance;
    float timeLastCheck = 0;
    GameObject mainHero;
    public bool toArms;
    public int lvl = 1;
    public string personName;
    public string personNameEN;

    Eyes eyes;
    BuildingsPackScript buildingPackScript;

    // Use this for initialization
    void Start () {
        buildingPackScript = GameObject.Find("UIBuilding").GetComponent<BuildingsPackScript>();
        // distance starts at 0, so each mob gets a fixed offset of up to 3 units around its goal,
        // spreading a group out.
        distance += Random.Range(-3f, 3f);
        scale = transform.Find("body").localScale.x;

        if (GameObject.Find("UI/ToArms"))
        {
            // Copied once here; this script never reads the button again.
            toArms = GameObject.Find("UI/ToArms").GetComponent<ToArmsButton>().toArms;
        }
        distanceToEnemy += Random.Range(-1f, 1f);
        this.eyes = transform.Find("Eyes").GetComponent<Eyes>();
        // A mob spawned while the interact target is a level 3 building starts one level up.
        if(FindObjectOfType<InteractButton>().interactObject && FindObjectOfType<InteractButton>().interactObject.GetComponent<Interactable>().lvl == 3)
        {
            upgrade();
        }

        mainHero = GameObject.Find("HeroMain").gameObject;
    }

    void FixedUpdate () {

        if(GetComponent<HeroScript>().isAlive && timeLastCheck + 0.3f < Time.time)
        {
            this.actions();
        }

        if (!GetComponent<HeroScript>().attackInProgress && GetComponent<HeroScript>().isAlive)
        {
            transform.Translate(speed * direction * (Time.deltaTime) * (Vector2.right));
        }
        else
        {
            switchDirection(0);
        }
	}

    public void lvlUp()
    {
        GameObject.Find("UIInfo").GetComponent<QuestScript>().updateQuest("lvlUpMob");
        lvl++;
        GameObject.Find("UI/Money").GetComponent<Money>().lvlUp(this.transform.position.x);
    }

    /// <summary>
    /// Calls incrLevel on each role script present, which in turn calls lvlUp.
    /// </summary>
    public void upgrade()
    {
        if (this.gameObject.GetComponent<MobArcherScript>())
        {
            this.gameObject.GetComponent<MobArcherScript>().incrLevel();
        }
        if (this.gameObject.GetComponent<MobWarriorScript>())
        {
            this.gameObject.GetComponent<MobWarriorScript>().incrLevel();
        }
        if (this.gameObject.GetComponent<MobMageScript>())
        {
            this.gameObject.GetComponent<MobMageScript>().incrLevel();
        }
    }

    void actions()
    {
        timeLastCheck = Time.time;
        GameObject nearest = eyes.getNearestEnemy();

        if (nearest)
        {
            seeEnemy(nearest);
        }
        else
        {
            goToHouse();
        }
    }

    void seeEnemy(GameObject enemy)
    {
        targetObject = enemy;
        float distance = this.transform.position.x - targetObject.transform.position.x;
        // The standing point lies distanceToEnemy from the enemy, on this mob's own side; e.g. mob
        // at 10, enemy at 0 and distanceToEnemy 3 give 3, and the mob walks left (-1).
        float targetX = targetObject.transform.position.x + distanceToEnemy * (distance / Mathf.Abs(distance));
        // Inside that range the mob just stops; it never backs away.
        if (Mathf.Abs(distance) < distanceToEnemy)
        {
            switchDirection(0);
        }
        else
        {
            distance = targetX - this.transform.position.x;
            if (distance > 0.5f)
            {
                switchDirection(1);
            }
            else if (distance < -0.5f)
            {
                switchDirection(-1);
            }
            else
            {
                switchDirection(0);
            }
        }
    }

    void goToHouse()
    {
        if (!toArms)
        {
            this.targetObject = buildingPackScript.farestHouse;
        }
        else
        {
            this.targetObject = mainHero;
        }

        // E.g. house at 20, distanceToBuilding 2 and offset -1.5 give a goal of 20.5; from x 18
        // the gap is 2.5 and the mob walks right.
        float distance = this.targetObject.transform.position.x + distanceToBuilding + this.distance - this.transform.position.x;

        if (distance > 0.5f)
        {
            switchDirection(1);
        }
        else if (distance < -0.5f)
        {
            switchDirection(-1);
        }
        else
        {
            switchDirection(0);
        }
    }

    void switchDirection(int dir)
    {
        direction = dir;
        // A positive x scale faces left in the body art; direction 0 keeps the last facing.
        if (direction < 0)
        {
            transform.Find("body").localScale = new Vector3(Mathf.Abs(scale), scale);
        }
        else if (direction > 0)
        {
            transform.Find("body").localScale = new Vector3(Mathf.Abs(scale) * -1, scale);
        }

        if (Mathf.Abs(dir) > 0)
        {
            transform.Find("body").GetComponent<Animator>().SetInteger("State", 1);
        }
        else
        {
            transform.Find("body").GetComponent<Animator>().SetInteger("State", 0);
        }
    }

    /// <summary>
    /// Sets facing only, leaving direction and the walk animation untouched, for turning during an
    /// attack.
    /// </summary>
    public void switchDirWthtAnim(float dir)
    {
        if (dir < 0)
        {
            transform.Find("body").localScale = new Vector3(scale, scale);
        }
        else if (dir > 0)
        {
            transform.Find("body").localScale = new Vector3(scale * -1, scale);
        }
    }

    public void kickFromMH()
    {
        transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("Damaged");
    }
}
