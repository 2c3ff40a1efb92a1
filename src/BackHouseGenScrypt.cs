using UnityEngine;

public class BackHouseGenScrypt : MonoBehaviour
{
    public Sprite[] sprites;
    public GameObject housePrefab;
    
    public void genBackHouses(float X)
    {
        // Three houses go at and X.
        for (int i = -2; i < 1; i++)
        {
            // This sets the sprite on the prefab itself, so each new copy picks up the sprite
            // chosen just before it.
            housePrefab.GetComponent<SpriteRenderer>().sprite = sprites[Random.Range(0, sprites.Length)];
            GameObject house = Instantiate(housePrefab, transform);
            house.transform.position = new Vector2(X + i * 6, house.transform.position.y - 1);
        }
    }


    


}
