/*
 * Behaviour of a player building. On start it registers with the "UIBuilding" pack, spawns
 * background houses at its x, and reports quest progress by building type. build() and upgrade()
 * play a sound, spawn a BuildPlace effect and set the shared upDown flag. FixedUpdate uses that
 * flag to sink the building toward y = -11 or raise it toward y = 0. Every 10 seconds the building
 * re-adds itself to the pack while countOfEnemys is below 1; enemyCanStay() removes it once more
 * than three enemies are counted.
 */
using UnityEngine;
using System.Collections;

public class BuildingScript : MonoBehaviour
{
    /// <summary>
    /// FixedUpdate and enemyCanStay read this count, but this class never changes it.
    /// </summary>
    public int countOfEnemys;
    float time;
    public AudioClip buildSound;
    /// <summary>
    /// A value of 1 raises the building, -1 lowers it, and any other value, including the default
    /// 0, leaves it still.
    /// </summary>
    public int upDown;
    public int lvl3cost = 200;
    /// <summary>
    /// Price of the next upgrade. upgrade() replaces it with lvl3cost after the first upgrade and
    /// with -1 after the second.
    /// </summary>
    public int cost = 50;
    public bool notCastle = true;
    public Sprite lvl2Sprite;
    public Sprite lvl3Sprite;

    void Start()
    {
        GameObject.Find("UIBuilding").GetComponent<BuildingsPackScript>().addToPack(gameObject);
        Object.FindObjectOfType<BackHouseGenScrypt>().genBackHouses(transform.position.x);
        // Archery and Warriory both count toward the "house" quest; any other type reports
        // nothing.
        if (GetComponent<Interactable>().type.Equals("Archery") || GetComponent<Interactable>().type.Equals("Warriory"))
        {
            Object.FindObjectOfType<QuestScript>().updateQuest("house");
        }
        else if(GetComponent<Interactable>().type.Equals("MageHouse"))
        {
            Object.FindObjectOfType<QuestScript>().updateQuest("mageHouse");
        }
        else if (GetComponent<Interactable>().type.Equals("Farm"))
        {
            Object.FindObjectOfType<QuestScript>().updateQuest("farm");
        }
    }
    public void build()
    {
        // A building with notCastle false only plays the sound: it gets no build-site effect and
        // no rise animation.
        if (notCastle)
        {
            Instantiate(Resources.Load("BuildPlace"), new Vector2(transform.position.x, 0), Quaternion.identity);
        }
        GetComponent<AudioSource>().PlayOneShot(buildSound);
        if (notCastle)
        {
            StartCoroutine(firstUP());
        }
    }
    /// <summary>
    /// Drops the building 13 units so it can emerge from the ground. After 1 second it sets upDown
    /// = 1, and FixedUpdate lifts the building back until y reaches 0.
    /// </summary>
    IEnumerator firstUP()
    {
        transform.position = new Vector2(transform.position.x, transform.position.y- 13);
        yield return new WaitForSeconds(1f);
        upDown = 1;
    }

    /// <summary>
    /// Any level other than 1 is treated as the final step to level 3. The new cost is returned:
    /// from level 1 it returns lvl3cost (200 by default), from level 2 it returns -1. The level is
    /// set at once, while the sprite changes only after upgr's 4-second delay.
    /// </summary>
    public int upgrade()
    {
        if(GetComponent<Interactable>().lvl == 1)
        {
            StartCoroutine(upgr(2));
            GetComponent<Interactable>().lvl = 2;
            cost = lvl3cost;
            if (GetComponent<FarmScript>())
            {
                GetComponent<FarmScript>().updateFarm(2);
            }

        }
        else
        {
            StartCoroutine(upgr(3));
            GetComponent<Interactable>().lvl = 3;
            cost = -1;
            if (GetComponent<FarmScript>())
            {
                GetComponent<FarmScript>().updateFarm(3);
            }
        }
        Object.FindObjectOfType<QuestScript>().updateQuest("lvlUpHouse");
        return cost;
    }
    /// <summary>
    /// Sinks the building, waits 4 seconds so it is hidden, swaps to the sprite for the new level,
    /// then raises it again.
    /// </summary>
    IEnumerator upgr(int lvl)
    {
        GetComponent<AudioSource>().PlayOneShot(buildSound);
        Instantiate(Resources.Load("BuildPlace"), new Vector2(transform.position.x, 0), Quaternion.identity);
        upDown = -1;
        yield return new WaitForSeconds(4f);
        if (lvl == 2)
        {
            transform.Find("Building").GetComponent<SpriteRenderer>().sprite = lvl2Sprite;
        }
        else
        {
            transform.Find("Building").GetComponent<SpriteRenderer>().sprite = lvl3Sprite;
        }
        upDown = 1;
    }
    void FixedUpdate()
    {
        // time starts at 0, so the first re-registration happens as soon as Time.time passes 10.
        if (time + 10 < Time.time)
        {
            time = Time.time;

            if (countOfEnemys < 1)
            {
                GameObject.Find("UIBuilding").GetComponent<BuildingsPackScript>().addToPack(gameObject);
            }
        }

        // Moves 3 units per second and stops once it passes y = 0 going up or y = -11 going down.
        if ((transform.position.y < 0 && upDown == 1) || (transform.position.y > -11 && upDown == -1))
        {
            transform.Translate(Vector2.up * upDown *Time.deltaTime*3);
        }
    }

    /// <summary>
    /// A castle (notCastle false) ends the game once more than 2 enemies are counted. Any building
    /// with more than 3 enemies leaves the pack and returns false; otherwise the method returns
    /// true.
    /// </summary>
    public bool enemyCanStay()
    {
        if (!notCastle)
        {
            if (countOfEnemys > 2)
            {
                FindObjectOfType<Game>().end("castle");
            }
        }
        if(countOfEnemys > 3)
        {
            GameObject.Find("UIBuilding").GetComponent<BuildingsPackScript>().removeFromPack(gameObject);
            return false;
        }
        return true;
    }


}
