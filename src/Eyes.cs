/*
 * Tracks objects entering and leaving a trigger collider and answers targeting queries over them.
 * OnTriggerEnter2D and OnTriggerExit2D keep the enemys list, and they keep the heroes list only
 * when a parent carries MobMageScript. getNearestEnemy and getDeadHero first drop destroyed or no
 * longer relevant entries, then pick the closest match by horizontal distance alone.
 */
using System.Collections.Generic;
using UnityEngine;

public class Eyes : MonoBehaviour
{
  private GameObject nearestEnemy;
  public List<GameObject> enemys = new List<GameObject>();
  public List<GameObject> heroes = new List<GameObject>();

  public GameObject getNearestEnemy()
  {
    // A cached target that is no longer in the list has left the trigger or was pruned, so it is
    // dropped before it can win the comparison below.
    if (!enemys.Contains(nearestEnemy))  //dead
      nearestEnemy = null;

    // The loop runs over a copy because enemys.Remove is called inside it, and removing from the
    // list being enumerated would throw.
    List<GameObject> enemysCopy = new List<GameObject>();
    foreach (var i in enemys)
      enemysCopy.Add(i);

    foreach (var i in enemysCopy)
    {
      if (i == null || !i.GetComponent<EnemyPerson>().isAlive)
      {
        enemys.Remove(i);
        if (nearestEnemy == i)
          nearestEnemy = null;
      }

      else
      {
        if (nearestEnemy == null)
          nearestEnemy = i;

        else
        {
          // Only x distance counts. With this object at x=0, the current nearest at x=4 and the
          // candidate at x=-3, 4 > 3 so the candidate wins; on a tie the current one stays.
          float dist1 = Mathf.Abs(transform.position.x - nearestEnemy.transform.position.x);
          float dist2 = Mathf.Abs(transform.position.x - i.transform.position.x);
          if (dist1 > dist2)
            nearestEnemy = i;
        }
      }
    }

    return nearestEnemy;
  }

  private void OnTriggerEnter2D(Collider2D collision)
  {
    if (collision.gameObject.GetComponent<EnemyPerson>() && collision.gameObject.GetComponent<EnemyPerson>().isAlive)
      enemys.Add(collision.gameObject);

    if (transform.GetComponentInParent<MobMageScript>() && collision.gameObject.GetComponent<HeroScript>() && !heroes.Contains(collision.gameObject))
      heroes.Add(collision.gameObject);
  }

  private void OnTriggerExit2D(Collider2D collision)
  {
    if (collision.gameObject.GetComponent<EnemyPerson>())
      enemys.Remove(collision.gameObject);

    if (transform.GetComponentInParent<MobMageScript>() && collision.gameObject.GetComponent<HeroScript>() && heroes.Contains(collision.gameObject))
      heroes.Remove(collision.gameObject);
  }

  public GameObject getDeadHero()
  {
    List<GameObject> missingHeroes = new List<GameObject>();
    foreach (var i in heroes)
    {
      // Unity's bool conversion is false for destroyed objects, so this collects heroes destroyed
      // while inside the trigger before the pass that reads their components.
      if (!i)
        missingHeroes.Add(i);
    }

    foreach (var i in missingHeroes)
    {
      if (!i)
        heroes.Remove(i);
    }

    GameObject nearestDeadHero = null;

    foreach (var i in heroes)
    {
      if (!i.GetComponent<HeroScript>().isAlive)
      {
        if (nearestDeadHero == null)
          nearestDeadHero = i;

        else if (Mathf.Abs(i.transform.position.x - transform.position.x) < Mathf.Abs(nearestDeadHero.transform.position.x - transform.position.x))
          nearestDeadHero = i;
      }
    }

    return nearestDeadHero;
  }
}
