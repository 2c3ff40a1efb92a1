using UnityEngine;
using UnityEngine.UI;

public class Money : MonoBehaviour
{
    public int count;
    public GameObject changePrefab;
    public GameObject lvlUpPrefab;

    void Update()
    {
        // The label follows count, which the save loader also sets directly.
        GetComponent<Text>().text = count + "";
    }

    public bool canBuy(int cost)
    {
        return count >= cost;
    }

    /// <summary>
    /// Shows the signed amount for a second at world x.
    /// </summary>
    public void changeMoney(int amount, float x)
    {
        count += amount;
        FindObjectOfType<AudioCamera>().coinsSound();

        GameObject change = Instantiate(changePrefab, new Vector2(x, 2f), Quaternion.identity);
        if (amount < 0)
        {
            change.GetComponent<Text>().text = amount + "";
        }
        else
        {
            change.GetComponent<Text>().text = "+" + amount;
        }
        Destroy(change, 1f);
    }

    public void lvlUp(float x)
    {
        GameObject mark = Instantiate(lvlUpPrefab, new Vector2(x, 2f), Quaternion.identity);
        Destroy(mark, 1f);
    }
}
