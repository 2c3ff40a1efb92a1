/*
 * Adds income to money every incomeTime seconds, but only while a "UI/Money" object exists and
 * money is below maxMoney; FarmClickScript collects it. updateFarm gives levels 2 and 3 faster
 * ticks and higher caps; any other level changes nothing.
 */
using UnityEngine;

public class FarmScript : MonoBehaviour
{
    public int income;
    public float incomeTime;
    public int money;
    public int maxMoney;
    float timeLastIncome;
    void Start()
    {
        timeLastIncome = Time.time;
    }
    void FixedUpdate()
    {
        // The cap is checked before adding, so money can pass maxMoney. For example, max 150,
        // money 140 and income 20 give 160.
        if (timeLastIncome+ incomeTime < Time.time && GameObject.Find("UI/Money")&& maxMoney > money)
        {
            money += income;
            timeLastIncome = Time.time;
        }
    }
    public void updateFarm(int lvl)
    {
        if (lvl == 2)
        {
            incomeTime = 0.7f;
            maxMoney = 150;
        }
        if (lvl == 3)
        {
            incomeTime = 0.6f;
            maxMoney = 200;
        }
    }
}
