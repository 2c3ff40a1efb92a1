/*
 * Carried by the mageAttack prefab. It destroys itself after 5 s and shifts its start position at
 * random. On each trigger entry it kills an alive EnemyPerson when friendly, or damages an alive
 * HeroScript when not, with a 90% chance each time.
 */
using UnityEngine;

public class MageAttack : MonoBehaviour
{
    public bool friendly = true;

    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 5f);
        // The jitter is up to ±2 units in x and ±1 in y, applied after any placement the spawner
        // makes in the same frame.
        transform.position = new Vector2(transform.position.x + Random.Range(-2f, 2f), transform.position.y + Random.Range(-1f, 1f));
    }

    // Update is called once per frame
    void Update()
    {
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Random.Range(0,100) returns 0 to 99, so values under 90 give 90 chances in 100.
        if (friendly && collision.GetComponent<EnemyPerson>() && collision.GetComponent<EnemyPerson>().isAlive && Random.Range(0,100) < 90)
        {
            collision.gameObject.GetComponent<EnemyPerson>().kill();
        }
        if (!friendly && collision.GetComponent<HeroScript>() && collision.GetComponent<HeroScript>().isAlive && Random.Range(0, 100) < 90)
        {
            collision.gameObject.GetComponent<HeroScript>().damage();
        }
    }
}
