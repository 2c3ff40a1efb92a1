/*
 * Moves the main hero along x and handles its facing, attack and shield, reading the alive and
 * busy flags from the HeroScript on the same object. The shield drops 7 s after shieldUp and can
 * rise again only 1 s after shieldDown. hp and the two birds are spent by HeroScript's damage
 * handling through getOffBird.
 */
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class MainHeroScript : MonoBehaviour
{
  public float speed = 1.0f;
  public int direction;
  private float scale;

  public bool shielded;
  private float timeInShield;
  private float timeAfterShield;

  public int hp;
  public BirdScript bird1;
  public BirdScript bird2;

  Game game;

  void Start()
  {
    scale = transform.Find("body").localScale.x;
    game = FindObjectOfType<Game>();
  }

  public void getOffBird(int id)
  {
    if (id == 1) bird1.setDisabled();
    if (id == 2) bird2.setDisabled();
  }

  void FixedUpdate()
  {
    if (!game.pause && GetComponent<HeroScript>().isAlive)
    {
      //move
      if (!GetComponent<HeroScript>().attackInProgress)
        transform.Translate(speed * direction * Vector2.right * Time.deltaTime);

      //shield down
      if (shielded && timeInShield + 7 < Time.time)
        shieldDown();
    }
  }

  public void editDirection(int dir)
  {
    direction = dir;

    if (!GetComponent<HeroScript>().attackInProgress && GetComponent<HeroScript>().isAlive)
    {
      // Facing comes from the sign of the body's x scale: a negative direction restores the start
      // scale and a positive one mirrors it, while zero keeps the current facing.
      if (direction < 0)
        transform.Find("body").localScale = new Vector3(scale, scale);
      else if (direction > 0)
        transform.Find("body").localScale = new Vector3(-1 * scale, scale);
    }
    else
      StartCoroutine(lastEditDirection());
  }

  /// <summary>
  /// There is one retry after 1.3 s, using direction as it is then. If the hero is still busy or
  /// dead, facing stays as it is until the next editDirection call.
  /// </summary>
  IEnumerator lastEditDirection()
  {
    yield return new WaitForSeconds(1.3f);

    if (!GetComponent<HeroScript>().attackInProgress && GetComponent<HeroScript>().isAlive)
    {
      if (direction < 0)
        transform.Find("body").localScale = new Vector3(scale, scale);
      else if (direction > 0)
        transform.Find("body").localScale = new Vector3(-1 * scale, scale);
    }
  }


  public void attack()
  {
    if (GetComponent<HeroScript>().isAlive && !shielded && !GetComponent<HeroScript>().attackInProgress)
    {
      transform.Find("body/weapon").gameObject.GetComponent<WeaponMH>().attack();

      int rand = Random.Range(0, 2);

      if (GetComponent<HeroScript>().isAlive && rand == 0)
        transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("Attack");
      else
        transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("Attack1");
    }
  }

  public void shieldUp()
  {
    // For example, a shield dropped at t=20 can rise again only once Time.time passes 21.
    if (GetComponent<HeroScript>().isAlive && !shielded && timeAfterShield + 1f < Time.time)
    {
      timeInShield = Time.time;
      transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("ShieldUp");
      shielded = true;
      FindObjectOfType<QuestScript>().updateQuest("shield");
    }
  }

  public void shieldDown()
  {
    if (GetComponent<HeroScript>().isAlive && shielded)
    {
      shielded = false;
      transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("ShieldDown");
      timeAfterShield = Time.time;
    }
  }

}
