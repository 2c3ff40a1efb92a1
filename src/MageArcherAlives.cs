/*
 * Every three seconds while the game is not paused, checks that the player's archer and mage still
 * exist. If a reference is lost, it first looks for another ArcherScript or MageCast object.
 * Failing that, it replaces an existing MobArcherScript or MobMageScript object with a new unit
 * from the prefab at the same x, rewires the matching button and destroys the old object.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class MageArcherAlives : MonoBehaviour
{
  float timeLast;
  public GameObject archer;
  public GameObject mage;
  public GameObject archerPrefab;
  public GameObject magePrefab;
  Game game;

  void Start()
  {
    if (FindObjectOfType<ArcherScript>())
      archer = FindObjectOfType<ArcherScript>().gameObject;

    if (FindObjectOfType<MageCast>())
      mage = FindObjectOfType<MageCast>().gameObject;

    game = FindObjectOfType<Game>();
  }


  void FixedUpdate()
  {
    if (!game.pause && timeLast + 3 < Time.time)
      isAlive();
  }

  void isAlive()
  {
    timeLast = Time.time;

    // Unity's bool conversion treats a destroyed archer as missing, which starts the search.
    if (!archer && FindObjectOfType<ArcherScript>())
    {
      archer = FindObjectOfType<ArcherScript>().gameObject;
    }

    else if (!archer && FindObjectOfType<MobArcherScript>())
    {
      findNew(archerPrefab, FindObjectOfType<MobArcherScript>().gameObject);
    }


    if (!mage && FindObjectOfType<MageCast>())
    {
      mage = FindObjectOfType<MageCast>().gameObject;
    }


    else if (!mage && FindObjectOfType<MobMageScript>())
    {
      findNew(magePrefab, FindObjectOfType<MobMageScript>().gameObject);
    }

  }

  void findNew(GameObject prefab, GameObject oldPerson)
  {
    GameObject newPerson = Instantiate(prefab);

    if (oldPerson.GetComponent<MobArcherScript>())
    {
      archer = newPerson;
      // Only x is taken from the old object; y is fixed for each prefab type.
      archer.transform.position = new Vector2(oldPerson.transform.position.x, -1.74f);
      FindObjectOfType<ArcherButton>().archer = archer;
    }
    else
    {
      mage = newPerson;
      mage.transform.position = new Vector2(oldPerson.transform.position.x, -1.23f);
      FindObjectOfType<MageButtonClick>().cast = mage.GetComponent<MageCast>();
    }

    Destroy(oldPerson);
  }
}
