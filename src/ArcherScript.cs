/*
 * Gives a character a delayed bow shot. shoot first checks that the HeroScript reports the
 * character alive, then starts a coroutine that sets the PersonScript attack flag and plays
 * Prepare. 1.5 seconds later the coroutine spawns an arrow at the body's AttackPoint, aimed at the
 * side that point sits on. Start caches the prefab and the attack point, so it must run before any
 * shot.
 */
using UnityEngine;
using System.Collections;

public class ArcherScript: MonoBehaviour {

    [SerializeField]
    GameObject arrowPrefab;
    private GameObject attackPoint;
    
	// Use this for initialization
	void Start () {
        // Overwrites any prefab assigned in the Inspector with the "arrow" resource.
        arrowPrefab = Resources.Load("arrow") as GameObject;
        attackPoint = transform.Find("body").Find("AttackPoint").gameObject;
    }

    public void prepare()
    {
        this.GetComponent<PersonScript>().attackInProgress = true;
        transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("Prepare");
    }
    
    public void unprepared()
    {
        this.GetComponent<PersonScript>().attackInProgress = false;
        transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("Unprepared");
    }

    public void shoot()
    {
        if (this.GetComponent<HeroScript>().isAlive)
        {
            StartCoroutine(spawnArrow());
        }
    }

    IEnumerator spawnArrow()
    {

        prepare();

        int direction;
        // Fixed before the wait: an AttackPoint left of the body gives -1, and turning during the
        // wait does not change the arrow's course.
        if (this.transform.Find("body").position.x > transform.Find("body").Find("AttackPoint").position.x)
        {
            direction = -1;
        }
        else
        {
            direction = 1;
        }

        yield return new WaitForSeconds(1.5f);

        GameObject arrow = Instantiate(arrowPrefab, 
            attackPoint.transform.position, Quaternion.identity);

        arrow.transform.localScale = new Vector2(arrow.transform.localScale.x * direction, arrow.transform.localScale.y);

        arrow.GetComponent<ArrowScript>().direction = direction;

        this.GetComponent<PersonScript>().attackInProgress = false;

        transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("Shoot");

        yield return new WaitForSeconds(1.25f);
    }

}
