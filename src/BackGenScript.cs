/*
 * Fills the parallax background layers once at startup. For each layer array it clones random
 * prefabs under a child of "BackPack" and lines them up along x at a fixed height of -7, with its
 * own spacing and count. The superBack layer and back1 both go under "BackPack/1".
 */
using UnityEngine;

public class BackGenScript : MonoBehaviour
{
    public GameObject[] superBack;
    public GameObject[] back1;
    public GameObject[] back2;
    public GameObject[] back3;
    public GameObject[] back4;
    public GameObject[] back5;
    public GameObject[] back6;
    void Start()
    {
        genBack(superBack, transform.Find("BackPack/1").gameObject, 30, 7);
        genBack(back1, transform.Find("BackPack/1").gameObject, 17, 7);
        genBack(back2, transform.Find("BackPack/2").gameObject, 17, 15);
        genBack(back3, transform.Find("BackPack/3").gameObject, 17, 15);
        genBack(back4, transform.Find("BackPack/4").gameObject, 17, 30);
        genBack(back5, transform.Find("BackPack/5").gameObject, 17, 50);
        genBack(back6, transform.Find("BackPack/6").gameObject, 17, 100);

    }
    /// <summary>
    /// Places exactly count clones, with i running from -3 to count-4 so the row starts three slots
    /// left of the parent's origin. For example, distance 17 and count 7 give local x = -51, -34,
    /// ..., 51.
    /// </summary>
    private void genBack(GameObject[] backArr, GameObject parentObject,  float distance, int count)
    {
        int i = -3;
        int n = count - 3;
        while (i < n)
        {
            GameObject backGeted = Instantiate(
                                        backArr[Random.Range(0, backArr.Length)],
                                        parentObject.transform);
            backGeted.transform.localPosition = new Vector2(distance * i, -7f);

            i++;
        }
    }
}
