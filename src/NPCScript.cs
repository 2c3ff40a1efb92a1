/*
 * Makes a non-combat character wander near an anchor point that follows the farthest house. Every
 * 10 s, actions picks one of three moves: walk, or stop and play Action1 or Action2.
 * switchDirection sets the facing, the animation state and the stay flag that FixedUpdate reads.
 */
using UnityEngine;

public class NPCScript : MonoBehaviour
{
  float xSpawn;
  float distToSpawn = 10;
  public int direction = -1;
  public float speed = 1.0f;
  float scale;

  bool stay = true;
  float timeLast;
  float diff;

  public string personName;
  public string personNameEN;

  BuildingsPackScript packScript;

  void Start()
  {
    xSpawn = transform.position.x;
    scale = transform.Find("body").localScale.x;
    packScript = GameObject.Find("UIBuilding").GetComponent<BuildingsPackScript>();
    // Each NPC gets an offset in [-5, 5), so NPCs anchored to the same house spread out.
    diff = Random.Range(-5f, 5f);
  }

  void Update()
  {
    actions();
  }

  void actions()
  {
    if (timeLast + 10 < Time.time)
    {
      timeLast = Time.time;

      if (packScript.pack.Count > 1)
        xSpawn = packScript.farestHouse.transform.position.x - 20 + diff;

      int act = Random.Range(0, 3);

      if (act == 0)
      {
        // Walking stays within 10 units of xSpawn. With xSpawn 0 and x at 12, the NPC turns back
        // toward negative x; inside the band it picks a side at random.
        if (xSpawn + distToSpawn < transform.position.x)
          switchDirection(-1);
        else if (xSpawn - distToSpawn > transform.position.x)
          switchDirection(1);

        else if (Random.Range(0, 2) == 0)
          switchDirection(1);
        else
          switchDirection(-1);
      }
      else
      {
        switchDirection(0);
      }

      if (act == 1)
        transform.Find("body").GetComponent<Animator>().SetTrigger("Action1");

      if (act == 2)
        transform.Find("body").GetComponent<Animator>().SetTrigger("Action2");
    }
  }

  void FixedUpdate()
  {
    //move
    if (!stay)
      transform.Translate(speed * direction * Time.deltaTime * Vector2.right);
  }

  void switchDirection(int dir)
  {
    direction = dir;

    if (direction < 0)
      transform.Find("body").localScale = new Vector3(scale, scale);
    else if (direction > 0)
      transform.Find("body").localScale = new Vector3(-1 * scale, scale);

    if (Mathf.Abs(dir) > 0)
    {
      transform.Find("body").GetComponent<Animator>().SetInteger("State", 1);
      stay = false;
    }
    else
    {
      transform.Find("body").GetComponent<Animator>().SetInteger("State", 0);
      stay = true;
    }
  }
}
