/*
 * Snaps the object to y = -1 on start, then raises it 0.3 units per second each physics step until
 * it reaches y = 2.
 */
using UnityEngine;

public class BackHouseScrypt : MonoBehaviour
{
    void Start()
    {
        transform.position = new Vector2(transform.position.x, -1);
    }
    void FixedUpdate()
    {
        if(transform.position.y < 2)
        {
            transform.Translate(Vector2.up * Time.deltaTime * 0.3f);
        }
    }
}
