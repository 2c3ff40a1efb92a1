/*
 * Handles damage, death and revival for the main hero and for other characters. damage sends the
 * main hero to mainHeroDamaged, which spends hp, and kills the others outright unless a
 * MobWarriorScript shield is up. die starts the kill then kill2 timer chain, and ressurect cancels
 * it while doRess restores the flags after half a second. Each transition turns the matching
 * ArcherButton, MageButtonClick or ShieldButton on or off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroScript : MonoBehaviour
{
  public bool isAlive = true;
  public bool attackInProgress;

  private AudioClip hit1;
  private AudioClip hit2;
  private GameObject hit;
  private Coroutine killRoutine;

  private void Start()
  {
    hit1 = FindObjectOfType<AudioCamera>().hit1;
    hit2 = FindObjectOfType<AudioCamera>().hit2;

    if (GetComponent<ArcherScript>())
      FindObjectOfType<ArcherButton>().canShoot();
    else if (GetComponent<MageCast>())
      FindObjectOfType<MageButtonClick>().canShoot();

    if (GetComponent<MainHeroScript>())
    {
      // hit is assigned only for the main hero, and hitMH needs this reference.
      hit = GameObject.Find("UIInfo/Hit").gameObject;
      hit.SetActive(false);
    }
  }


  public void damage()
  {
    if (GetComponent<MainHeroScript>())
    {
      mainHeroDamaged();
    }
    else
    {
      if (GetComponent<MobWarriorScript>() && GetComponent<MobWarriorScript>().shielded)
        return;

      if (isAlive)
        die();
    }
  }

  void die()
  {
    // This is cleared first, so later damage calls skip die while the death plays out.
    isAlive = false;

    transform.Find("body").gameObject.GetComponent<Animator>().SetInteger("State", 0);
    transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("Dead");

    if (Random.Range(0, 2) == 0)
      GetComponent<AudioSource>().PlayOneShot(hit1);
    else
      GetComponent<AudioSource>().PlayOneShot(hit2);

    // The handle is kept so that ressurect can cancel the pending removal.
    killRoutine = StartCoroutine(kill());

    if (GetComponent<ArcherScript>())
      FindObjectOfType<ArcherButton>().cannotShoot();
    else if (GetComponent<MageCast>())
      FindObjectOfType<MageButtonClick>().cannotShoot();
    else if (GetComponent<MainHeroScript>())
      FindObjectOfType<ShieldButton>().cannotShoot();
  }

  public void mainHeroDamaged()
  {
    if (!GetComponent<MainHeroScript>().shielded && isAlive)
    {
      StartCoroutine(hitMH());

      // hp doubles as the id of the bird to drop and is read before the decrement. With hp 2,
      // bird2 is disabled and hp becomes 1; the next hit disables bird1 and leaves hp at 0; the
      // hit after that calls die.
      int index = GetComponent<MainHeroScript>().hp;

      if (index == 0)
        die();
      
      else
      {
        if (isAlive)
          transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("Damaged");

        GetComponent<MainHeroScript>().hp--;
        GetComponent<MainHeroScript>().getOffBird(index);
      }
    }
  }

  IEnumerator hitMH()
  {
    hit.SetActive(true);
    hit.GetComponent<Animator>().SetTrigger("hit");
    yield return new WaitForSeconds(1f);
    hit.SetActive(false);
  }

  public void ressurect()
  {
    // If no kill timer is running, only the revival runs.
    StartCoroutine(doRess());
    if (killRoutine != null)
      StopCoroutine(killRoutine);
  }

  IEnumerator doRess()
  {
    transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("Undead");

    // isAlive stays false during this delay, so damage cannot trigger die again and the buttons
    // stay off until it ends.
    yield return new WaitForSeconds(.5f);

    if (GetComponent<ArcherScript>())
      FindObjectOfType<ArcherButton>().canShoot();
    else if (GetComponent<MageCast>())
      FindObjectOfType<MageButtonClick>().canShoot();
    else if (GetComponent<MainHeroScript>())
      FindObjectOfType<ShieldButton>().canShoot();

    attackInProgress = false;
    isAlive = true;

    if (GetComponent<MobArcherScript>())
      GetComponent<MobArcherScript>().reloaded = true;
  }

  IEnumerator kill()
  {
    // Removal happens 10 s + 1 s after death. kill2 becomes killRoutine, so a revival during its
    // last second stops it too.
    yield return new WaitForSeconds(10f);
    killRoutine = StartCoroutine(kill2());
  }

  IEnumerator kill2()
  {
    yield return new WaitForSeconds(1f);

    // isAlive is checked again in case of a revival. The main hero is never destroyed here; the
    // HeroDead panel is shown instead.
    if (GetComponent<MainHeroScript>() && !isAlive)
    {
      GameObject.Find("PurchaseInfo").transform.Find("HeroDead").gameObject.SetActive(true);
      GameObject.Find("PurchaseInfo").transform.Find("HeroDead").GetComponent<HeroDeadScript>().isRess();
    }
    else if (!isAlive)
      Destroy(gameObject);
  }
}
