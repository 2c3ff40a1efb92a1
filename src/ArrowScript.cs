using UnityEngine;

public class ArrowScript : MonoBehaviour
{
    public int direction;
    public int accuracy;
    public MobArcherScript mobArcherScrypt;
    public float speed = 10f;

    void Start()
    {
        // A missed arrow is gone after 3 s.
        Destroy(gameObject, 3f);
    }

    void FixedUpdate()
    {
        transform.Translate(Vector2.right * direction * speed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // accuracy is the hit chance in percent; a mob archer gains experience for each kill.
        if (collision.gameObject.GetComponent<EnemyPerson>() && collision.gameObject.GetComponent<EnemyPerson>().isAlive && Random.Range(0, 100) < accuracy)
        {
            collision.gameObject.GetComponent<EnemyPerson>().kill();
            if (mobArcherScrypt)
            {
                mobArcherScrypt.experience();
            }
            Destroy(gameObject);
        }
    }
}
