/*
 * Drives an enemy unit or an enemy building. Every 0.3 seconds a unit asks its EnemyEyes child for
 * the nearest living hero and steers toward it. With no hero in sight, a moose returns to its
 * spawn point and other units head for a house. Each fixed step then moves the unit by speed times
 * direction unless it is attacking. kill handles every hit: units die at once, while buildings
 * lose hp and fall once it drops below zero. A falling castle shows the win screen and ends the
 * game after seven seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EnemyPerson : MonoBehaviour {

    /// <summary>
    /// Base facing scale, read from the body child at Start; switchDirection mirrors it by the sign
    /// of direction.
    /// </summary>
    private float scale;
    public int direction = -1;
    public float speed = 1f;
    public bool isAttack = false;
    public float distanceToEnemy = 1.5f;
    public bool isAlive = true;
    public int reward = 0;
    public GameObject targetObject;
    private GameObject myHouse = null;
    private float distance;
    public bool isDragon = false;

    public bool isBuilding = false;
    public int hp = 0;
    public bool isMoose = false;

    private float spawnX;

    public float targetX;
    private AudioClip hit1;
    private AudioClip hit2;
    private AudioClip hitBuild;

    private EnemyEyesScrypt eyes;

    public bool castle = false;
    private float timeLastCheck;
    public bool isBarricade = false;

    private void Start() {
        if (!isBuilding) {
            scale = transform.Find("body").localScale.x;
            eyes = transform.Find("EnemyEyes").GetComponent<EnemyEyesScrypt>();
        }
        // Random offset between -2 and 2 added to the house position, so units heading for the
        // same house spread out instead of stacking.
        distance = Random.Range(-2f, 2f);
        spawnX = transform.position.x;
        // Shifts the fighting distance by -1 to +0.5, so the default 1.5 ends up between 0.5 and
        // 2.
        distanceToEnemy += Random.Range(-1f, 0.5f);
        hit1 = FindObjectOfType<AudioCamera>().hit1;
        hit2 = FindObjectOfType<AudioCamera>().hit2;
        hitBuild = FindObjectOfType<AudioCamera>().hitBuild;
    }
    private void FixedUpdate() {
        // Target search runs at most once per 0.3 seconds, while the movement below runs every
        // fixed step. Buildings skip both, and eyes is only set for non-buildings.
        if (timeLastCheck + 0.3f < Time.time && !isBuilding) {
            timeLastCheck = Time.time;
            GameObject nearestEnemy = eyes.getNearestEnemy();
            if (nearestEnemy) {
                goToEnemy(nearestEnemy);
            } else {
                if (isMoose) goToSpawn();
                else farestHouse();
            }
        }
        if (!isBuilding) {
            if (!isAttack) {
                transform.Translate(speed * direction * Time.deltaTime * Vector2.right);
            } else {
                // Direction 0 stops the translate and switches the animator to the idle state.
                switchDirection(0);
            }
        }
    }

    private void goToSpawn() {
        float distance = spawnX - transform.position.x;
        // A 0.8 dead zone makes the unit settle near its spawn point instead of overshooting back
        // and forth.
        if (distance > 0.8f) {
            switchDirection(1);
        } else if (distance < -0.8f) {
            switchDirection(-1);
        } else {
            switchDirection(0);
        }
    }

    private void farestHouse() {
        // Until a house accepts the unit, it heads for BuildingsPackScript.farestHouse; after that
        // it keeps returning to myHouse.
        if (myHouse == null) {
            targetObject = GameObject.Find("UIBuilding").GetComponent<BuildingsPackScript>().farestHouse;
        } else {
            targetObject = myHouse;
        }


        if (targetObject != null) {
            float distance =  targetObject.transform.position.x + this.distance - transform.position.x;
            if (distance > 0.5f) {
                switchDirection(1);
            } else if (distance < -0.5f) {
                switchDirection(-1);
            } else {
                switchDirection(0);
                // A house is claimed only once, when the unit is in range and enemyCanStay allows
                // it; kill gives the count back.
                if (myHouse == null) {
                    if (targetObject.GetComponent<BuildingScript>().enemyCanStay()) {
                        myHouse = targetObject;
                        myHouse.GetComponent<BuildingScript>().countOfEnemys++;
                    }
                }
            }
        }
    }

    private void goToEnemy(GameObject target) {
        targetObject = target;
        float targetX = 0f;
        // The sign of devider tells which side of the target the unit is on, and the stand point
        // sits distanceToEnemy away on that side. Unit at 5, target at 2, distanceToEnemy 1.5:
        // devider 3, targetX 3.5, distance -1.5, so the unit walks left.
        float devider = transform.position.x - targetObject.transform.position.x;
        targetX = targetObject.transform.position.x + distanceToEnemy * (devider / Mathf.Abs(devider));
        this.targetX = targetX;
        
        // If the target also has EnemyPerson and is already closer than distanceToEnemy, the unit
        // stops rather than backing off.
        if (targetObject.GetComponent<EnemyPerson>() && Mathf.Abs(devider) < distanceToEnemy) {
            switchDirection(0);
        } else {
            float distance = targetX - transform.position.x;
            if (distance > 0.5f) {
                switchDirection(1);
            } else if (distance < -0.5f) {
                switchDirection(-1);
            } else {
                switchDirection(0);
            }
        }
    }
    private void switchDirection(int dir) {
        if (isAlive) {
            // Only a change of direction touches the scale and animator; direction 0 keeps the
            // last facing and sets State 0.
            if (direction != dir) {
                direction = dir;
                if (direction < 0) {
                    transform.Find("body").localScale = new Vector3(scale, scale);
                } else if (direction > 0) {
                    transform.Find("body").localScale = new Vector3(scale * (-1), scale);
                }
                if (Mathf.Abs(dir) > 0) {
                    transform.Find("body").GetComponent<Animator>().SetInteger("State", 1);
                } else {
                    transform.Find("body").GetComponent<Animator>().SetInteger("State", 0);
                }
            }

        }
    }

    /// <summary>
    /// Reapplies the facing for the current direction without changing direction or the animator
    /// state.
    /// </summary>
    public void switchScale(float dir) {
        if (isAlive) {
            if (direction < 0) {
                transform.Find("body").localScale = new Vector3(scale, scale);
            } else if (direction > 0) {
                transform.Find("body").localScale = new Vector3(scale * (-1), scale);
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.GetComponent<EnemyPerson>() || collision.gameObject.GetComponent<NPCScript>()) {
            // After the first contact, two enemies, or an enemy and an NPC, stop colliding, so
            // units pass through one another.
            Physics2D.IgnoreCollision(collision.gameObject.transform.GetComponent<Collider2D>(), GetComponent<Collider2D>());
        }
    }

    private void makeFire() {
        GameObject firePref = Resources.Load("fire") as GameObject;
        GameObject FireNew = Instantiate(firePref, transform);
        float xdist = GetComponent<BoxCollider2D>().size.x / 2f ;
        // Fire appears at a random x within half the collider width and a random y between -1.5
        // and -0.5, and is removed after 20 seconds.
        FireNew.transform.position = new Vector2(transform.position.x + Random.Range(-1f * xdist, xdist), Random.Range(-1.5f, -0.5f));
        Destroy(FireNew, 20);
    }

    public void kill() {
        if (isAlive) {
            GetComponent<BoxCollider2D>().isTrigger = true;
            if (isBuilding) {
                GetComponent<AudioSource>().PlayOneShot(hitBuild);
                hp -= 1;
                if (!isDragon) makeFire();
                // A building falls only when hp goes below zero, so a building with hp 2 falls on
                // the third hit.
                if (hp < 0) {
                    destroyBuilding();
                }
            } else {
                if (Random.Range(0, 2) == 0) {
                    GetComponent<AudioSource>().PlayOneShot(hit1);
                } else {
                    GetComponent<AudioSource>().PlayOneShot(hit2);
                }
                // Random.Range(0, 100) yields 0 to 99, and only values above 20 pay, so a unit
                // pays on 79 of the 100 rolls.
                if (GameObject.Find("UI/Money") && (Random.Range(0, 100) > 20)) GameObject.Find("UI/Money").GetComponent<Money>().changeMoney(reward, transform.position.x);
                isAlive = false;

                transform.Find("body").gameObject.GetComponent<Animator>().SetTrigger("Dead");
                // The two-second delay lets the death animation play; with isAlive false, later
                // kill calls and facing changes do nothing.
                Destroy(gameObject, 2);
                if (isMoose) FindObjectOfType<QuestScript>().updateQuest("moose");
                else FindObjectOfType<QuestScript>().updateQuest("enemyPerson");
                if (myHouse != null) myHouse.GetComponent<BuildingScript>().countOfEnemys--;
            }
        }
    }
    
    private void destroyBuilding() {
        // StartCoroutine runs castleDestroy up to its first yield before isAlive is cleared below,
        // so its isAlive check still passes.
        if (castle) StartCoroutine(castleDestroy());
        isAlive = false;
        if (!isDragon) FindObjectOfType<QuestScript>().updateQuest("enemyBuilding");
        // The fallen building is no longer alive, so further hits neither pay nor count, and a
        // dynamic body lets it fall under gravity during the 10 seconds before it is destroyed.
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        
        Destroy(gameObject, 10);
        // A building pays on 59 of the 100 rolls, those from 41 to 99.
        if (GameObject.Find("UI/Money") && (Random.Range(0, 100) > 40)) GameObject.Find("UI/Money").GetComponent<Money>().changeMoney(reward, transform.position.x);
    }

    IEnumerator castleDestroy() {
        if (isAlive) {
            isAlive = false;
            Debug.Log("enemy 1");
            GameObject.Find("PurchaseInfo").transform.Find("WinScreen").gameObject.SetActive(true);
            Debug.Log("enemy 2");
            GameObject.Find("Main Camera/Win").GetComponent<AudioSource>().Play();
            // The win text depends on the language the Game component reports: Russian for ru,
            // English otherwise.
            if (GameObject.Find("Main Camera").GetComponent<Game>().getLanguage().Equals("ru")) {
                GameObject.Find("PurchaseInfo").transform.Find("WinScreen/Text").GetComponent<Text>().text = "Вы выиграли";
            } else {
                GameObject.Find("PurchaseInfo").transform.Find("WinScreen/Text").GetComponent<Text>().text = "You Win";
            }
            Debug.Log("enemy 3");
            yield return new WaitForSeconds(7);
            Debug.Log("enemy 4");
            GameObject.Find("Main Camera").GetComponent<Game>().end("enemy_castle");
            Debug.Log("enemy 5");
        }    
    }

}
