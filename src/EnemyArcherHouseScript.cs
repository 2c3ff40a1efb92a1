/*
 * Picks a random sprite from houses for its SpriteRenderer on start.
 */
using UnityEngine;

public class EnemyArcherHouseScript : MonoBehaviour
{
    public Sprite[] houses;
    void Start()
    {
        GetComponent<SpriteRenderer>().sprite = houses[Random.Range(0, houses.Length)];
            
    }

}
