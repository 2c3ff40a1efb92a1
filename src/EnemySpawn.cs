/*
 * Every timeToSpawn seconds it has a 50% chance to instantiate a few random prefabs from enemys
 * near the spawner. The timer is stamped in Start and reset on each try, whether or not anything
 * spawns.
 */
using UnityEngine;

public class EnemySpawn : MonoBehaviour
{
    public GameObject[] enemys;
    float time;
    public float timeToSpawn = 120f;
    public bool mainHouse = false;
    public int maxEnemys = 3;
    // Start is called before the first frame update
    void Start()
    {
        time = Time.time;       
    }

    // Update is called once per frame
    void Update()
    {
        if (time + timeToSpawn < Time.time)
        {
            time = Time.time;
            // The integer Random.Range excludes its max, so it returns 0 or 1.
            if (Random.Range(0, 2) == 0)
            {
                spawn();
            }
        }
    }

    void spawn()
    {
        // The max is exclusive here too: maxEnemys 3 yields 1 or 2 enemies.
        int iterations = Random.Range(1, maxEnemys);
        for (int i = 0; i < iterations; i++)
        {           
            GameObject enemy = enemys[Random.Range(0, enemys.Length)];
            GameObject e = Instantiate(enemy);
            // Each enemy gets up to 2 units of random x offset at the spawner's height.
            e.transform.position = new Vector2(transform.position.x + Random.Range(-2f, 2f), transform.position.y);
            e.transform.localScale = new Vector2(e.transform.localScale.x, e.transform.localScale.y);
        }
    }
}
