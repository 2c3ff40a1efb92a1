/*
 * Assigns a random sprite from sprites to its SpriteRenderer on start.
 */
using UnityEngine;

public class RandomSpriteScript : MonoBehaviour
{
    public Sprite[] sprites;
    void Start()
    {
        GetComponent<SpriteRenderer>().sprite = sprites[Random.Range(0, sprites.Length)];
            
    }

}
