/*
 * Serializable save snapshot that FondGenScript reads back. It holds money, hero x positions,
 * foundation and cargo x values, enemy, building and mob records, and quest state. The constructor
 * stores the given arrays by reference.
 */
using UnityEngine;


[System.Serializable]
public class SavingData
{
    public int money;
    /// <summary>
    /// Indexed 0 for the main hero, 1 for the archer hero and 2 for the mage hero; loading treats 0
    /// at index 1 or 2 as absent.
    /// </summary>
    public float[] posXmainHero;
    public float[] foundationX;
    public float[] cargoX;
    public EnemyInfo[] enemyInfos;
    public House[] houses;
    public MobsInfo[] mobs;
    public string quest;


    public SavingData(int money, float[] posMainHero, float[] foundationX, float[] cargoX, House[] house, EnemyInfo[] enemyInfo, MobsInfo[] mobs, string quest)
    {
        this.money = money;
        this.posXmainHero = posMainHero;
        this.foundationX = foundationX;
        this.cargoX = cargoX;
        this.enemyInfos = enemyInfo;
        this.houses = house;
        this.mobs = mobs;
        this.quest = quest;
    }

}
