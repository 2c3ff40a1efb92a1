/*
 * Cargo pickup worth a random 60 to 119 coins, because the integer Random.Range excludes its upper
 * bound.
 */
using UnityEngine;

public class CargoScript : MonoBehaviour
{
    private int income;
    private bool getted;
    void Start()
    {
        income = Random.Range(60, 120);
    }

    public void getMoney()
    {
        // The flag makes payout happen once. The cargo then becomes dynamic so physics lets it
        // fall, and it is destroyed 2 seconds later.
        if (!getted)
        {
            getted = true;
            FindObjectOfType<QuestScript>().updateQuest("cargo");
            FindObjectOfType<Money>().changeMoney(income, transform.position.x);
            gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            Destroy(gameObject, 2f);
        }
    }
}
