/*
 * Spawns clouds under the child named by place. At start it lays out a row from slot -2 up to
 * count-1. After that it adds one cloud at slot -2 every time seconds. Each cloud sits 17 units
 * per slot at a random height between 7 and 14. It gets a random sprite only if sprites are
 * assigned, and a sorting order of 0 or 1.
 */
using UnityEngine;

public class CloudGenScript : MonoBehaviour
{
    public GameObject cloudPrefab;
    public Sprite[] cloudSprites;
    private float timeLast;
    public float time = 60;
    public string place = "clouds";
    public int count = 10;
    void Start()
    {
        timeLast = Time.time;
        firstSpawn();
    }

    void FixedUpdate()
    {
        if(timeLast + time < Time.time)
        {
            timeLast = Time.time;
            spawnCloud(-2);
        }
    }

    private void firstSpawn()
    {
        // With the default count of 10 this makes 12 clouds, at x = -34 through 153.
        for(int i= -2; i<count; i++)
        {
            spawnCloud(i);
        }
    }
    private void spawnCloud(int xPos)
    {
        GameObject cloud =Instantiate(cloudPrefab,
                                        transform.Find(place).transform);
        cloud.transform.localPosition = new Vector2(xPos * 17, Random.Range(7f, 14f)); ;
        if (cloudSprites.Length > 0)
        {
            cloud.GetComponent<SpriteRenderer>().sprite = cloudSprites[Random.Range(0, cloudSprites.Length)];
        }
        cloud.GetComponent<SpriteRenderer>().sortingOrder = Random.Range(0, 2);

    }
}
