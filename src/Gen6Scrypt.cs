/*
 * Spawns five random prefabs from koragas under this object, at random local x between 0 and 300,
 * keeping each prefab's own local y.
 */
using UnityEngine;

public class Gen6Scrypt : MonoBehaviour
{
    public GameObject[] koragas;
    int count = 5;
    void Start()
    {
        generate();
    }
    private void generate()
    {
        for (int i = 0; i < count; i++)
        {
            GameObject korag = Instantiate(koragas[Random.Range(0, koragas.Length)], transform);
            korag.transform.localPosition = new Vector2(Random.Range(0f, 300f), korag.transform.localPosition.y);
        }
    }
}
