/*
 * Tracks hero objects inside a 2D trigger area and picks the living one closest along the x axis.
 * The trigger callbacks add or remove objects that carry HeroScript. getNearestEnemy purges
 * destroyed entries, scans the rest and caches the result in nearestEnemy.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyEyesScrypt : MonoBehaviour {

    private GameObject nearestEnemy;
    public List<GameObject> enemys = new List<GameObject>();
    
    public GameObject getNearestEnemy() {
        if (nearestEnemy != null) {
            if (!enemys.Contains(nearestEnemy) || !nearestEnemy.GetComponent<HeroScript>().isAlive) {
                nearestEnemy = null;
            }
        }
        // Destroyed entries are found by looping over a copy, because removing from enemys while
        // enumerating it would throw.
        List<GameObject> newEnemyList = new List<GameObject>();
        foreach (GameObject obj in enemys) {
            newEnemyList.Add(obj);
        }
        foreach (GameObject obj in newEnemyList) {
            if (!obj) enemys.Remove(obj);
        }
        GameObject newEnemy = null;
        foreach (GameObject enemy in enemys) {
            if (enemy.GetComponent<HeroScript>().isAlive) {
                if (newEnemy == null) {
                    newEnemy = enemy;
                } else {
                    float distance1 = Mathf.Abs(transform.position.x - newEnemy.transform.position.x);
                    float distance2 = Mathf.Abs(transform.position.x - enemy.transform.position.x);
                    // Strict greater-than keeps the earlier entry on a tie. For example, with
                    // heroes 2 units left and 2 units right, the first one in the list wins.
                    if (distance1 > distance2) newEnemy = enemy;
                }
            }
        }
        nearestEnemy = newEnemy;
        return nearestEnemy;
    }


    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.GetComponent<HeroScript>()) enemys.Add(collision.gameObject);
    }

    private void OnTriggerExit2D(Collider2D collision) {
        if (collision.gameObject.GetComponent<HeroScript>()) enemys.Remove(collision.gameObject);
    }

}
