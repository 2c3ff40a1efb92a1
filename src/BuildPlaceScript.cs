/*
 * Build-site effect. It starts 5 units below its spawn point and rises toward y = 0. After 8
 * seconds it sinks toward y = -11. Its parent object is destroyed 20 seconds after Start, so the
 * object must have a parent.
 */
using UnityEngine;


public class BuildPlaceScript : MonoBehaviour
{
    float timeStart;
    int upDown = 1;
    float speed = 5;
    void Start()
    {
        timeStart = Time.time;
        Destroy(transform.parent.gameObject, 20f);
        transform.position = new Vector2(transform.position.x, transform.position.y - 5f);
    }
    void FixedUpdate()
    {
        if ((transform.position.y < 0 && upDown == 1) || (transform.position.y > -11 && upDown == -1))
        {
            transform.Translate(Vector2.up * upDown * speed * Time.deltaTime);
        }
        if (timeStart + 8 < Time.time)
        {
            upDown = -1;
        }
    }
}
