using UnityEngine;

/// <summary>
/// A bird takes one of the hero's two slots and absorbs one hit; it follows the hero above his
/// head, bird1 one unit behind, bird2 two.
/// </summary>
public class BirdScript : MonoBehaviour
{
    public float speed = 3f;
    private MainHeroScript hero;

    void Start()
    {
        hero = FindObjectOfType<MainHeroScript>();
        // With both slots taken the bird is not kept, so hp never goes past two.
        if (!hero.bird1)
        {
            hero.bird1 = this;
            hero.hp++;
        }
        else if (!hero.bird2)
        {
            hero.bird2 = this;
            hero.hp++;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        float targetX = hero.transform.position.x - 2;
        if (hero.bird1 == this)
        {
            targetX = hero.transform.position.x - 1;
        }

        float x = transform.position.x;
        float step = speed * Time.deltaTime;
        if (Mathf.Abs(targetX - x) <= step)
        {
            x = targetX;
        }
        else if (targetX > x)
        {
            x += step;
        }
        else
        {
            x -= step;
        }
        transform.position = new Vector2(x, hero.transform.position.y + 2);
    }

    public void setDisabled()
    {
        if (hero.bird1 == this)
        {
            hero.bird1 = null;
        }
        if (hero.bird2 == this)
        {
            hero.bird2 = null;
        }
        Destroy(gameObject);
    }
}
