using UnityEngine;

public class EnemyArrow : MonoBehaviour
{
    public int direction;
    public int accuracy;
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
        // accuracy is the hit chance in percent.
        if (collision.gameObject.GetComponent<HeroScript>() && collision.gameObject.GetComponent<HeroScript>().isAlive && Random.Range(0, 100) < accuracy)
        {
            collision.gameObject.GetComponent<HeroScript>().damage();
            Destroy(gameObject);
        }
    }
}
