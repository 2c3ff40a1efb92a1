/*
 * Builds the level at start: a fresh random world when Game has no save data, otherwise a rebuild
 * from SavingData. Fresh generation places objects at slot positions scaled by 25 units with up to
 * ±2 units of jitter, and parents them to this object. Loading restores money and hero positions
 * and turns on camera follow. It then spawns foundations, cargo, enemies, buildings with their
 * level sprites, and player mobs levelled by repeated incrLevel calls.
 */
using UnityEngine;

public class FondGenScript : MonoBehaviour
{
    public GameObject foundation;
    public GameObject moosePrefab;
    public GameObject enemyWall;
    public GameObject enemyArchery;
    public GameObject enemyHouse;
    public GameObject enemyMainHouse;
    public GameObject dragon;
    public GameObject cargo;
    public GameObject enemyPack;

    public GameObject heroArcher;
    public GameObject heroMage;

    public GameObject[] enemyArcher;
    public GameObject[] enemyWarrior;

    public GameObject farm;
    public GameObject archery;
    public GameObject warriory;
    public GameObject mages;

    public GameObject[] archer;
    public GameObject[] warrior;
    public GameObject[] mage;

    /// <summary>
    /// Slot spacing: for example, slot 4 becomes x 100 before jitter.
    /// </summary>
    float distBtwnFound = 25f;
    public int max = 20;

    void Start()
    {
        if (GameObject.Find("Main Camera").GetComponent<Game>().getSaveData() == null)
        {
            generation();
        }
        else
        {
            loadGeneration();
        }
    }

    private void loadGeneration()
    {
        // Loaded objects are instantiated without a parent, unlike those from generation().
        SavingData data = GameObject.Find("Main Camera").GetComponent<Game>().getSaveData();
        GameObject.Find("UI/Money").GetComponent<Money>().count = data.money;

        GameObject main = GameObject.Find("HeroMain");
        // posXmainHero holds the main hero at index 0, the archer hero at 1 and the mage hero at
        // 2. A value of 0 at index 1 or 2 means that hero is not spawned.
        main.transform.position = new Vector2(data.posXmainHero[0], main.transform.position.y);
        if (data.posXmainHero[1] != 0)
        {
            // The heroes appear at fixed heights of -1.74 for the archer and -1.23 for the mage.
            Instantiate(heroArcher,new Vector2(data.posXmainHero[1],-1.74f), Quaternion.identity);
        }
        if (data.posXmainHero[2] != 0)
        {
            Instantiate(heroMage, new Vector2(data.posXmainHero[2], -1.23f), Quaternion.identity);
        }
        GameObject.Find("Main Camera").GetComponent<CameraScript>().goToMainHero = true;

        // Foundations and cargo come back at their saved x and at this object's y.
        foreach (float fondX in data.foundationX)
        {
            Instantiate(foundation, new Vector2(fondX, transform.position.y),Quaternion.identity);
        }
        foreach (float cargoX in data.cargoX)
        {
            Instantiate(cargo, new Vector2(cargoX, transform.position.y), Quaternion.identity);
        }
        // Enemies are matched by type string, and unmatched strings spawn nothing. Archers and
        // warriors pick variant 0 or 1, since the integer Random.Range excludes 2, so those arrays
        // need at least two entries.
        foreach (EnemyInfo en in data.enemyInfos)
        {
            if (en.type.Equals("castle"))
            {
                Instantiate(enemyMainHouse, new Vector2(en.posX, transform.position.y), Quaternion.identity);
            }
            else if (en.type.Equals("enemyHouse"))
            {
                Instantiate(enemyHouse, new Vector2(en.posX, transform.position.y), Quaternion.identity);
            }
            else if(en.type.Equals("barricade"))
            {
                Instantiate(enemyWall, new Vector2(en.posX, transform.position.y), Quaternion.identity);
            }
            else if (en.type.Equals("enemyArcherHouse"))
            {
                Instantiate(enemyArchery, new Vector2(en.posX, transform.position.y), Quaternion.identity);
            }
            else if (en.type.Equals("dragon"))
            {
                Instantiate(dragon, new Vector2(en.posX, transform.position.y), Quaternion.identity);
            }
            else if (en.type.Equals("moose"))
            {
                Instantiate(moosePrefab, new Vector2(en.posX, transform.position.y), Quaternion.identity);
            }
            else if (en.type.Equals("archer"))
            {
                Instantiate(enemyArcher[Random.Range(0, 2)], new Vector2(en.posX, transform.position.y), Quaternion.identity);
            }
            else if (en.type.Equals("warrior"))
            {
                Instantiate(enemyWarrior[Random.Range(0, 2)], new Vector2(en.posX, transform.position.y), Quaternion.identity);
            }
        }

        // Buildings spawn at y = 0. Levels 2 and 3 set Interactable.lvl and the matching sprite
        // directly, without upgrade()'s sound, animation, cost change or quest update.
        foreach (House house in data.houses)
        {
            GameObject buildingGeted = null;
            if (house.type.Equals("Farm"))
            {
                buildingGeted = Instantiate(farm, new Vector2(house.posX, 0), Quaternion.identity);
            }
            else if (house.type.Equals("Archery"))
            {
                buildingGeted = Instantiate(archery, new Vector2(house.posX, 0), Quaternion.identity);
            }
            else if (house.type.Equals("Warriory"))
            {
                buildingGeted = Instantiate(warriory, new Vector2(house.posX, 0), Quaternion.identity);
            }
            else if (house.type.Equals("MageHouse"))
            {
                buildingGeted = Instantiate(mages, new Vector2(house.posX, 0), Quaternion.identity);
            }
            if (house.lvl == 2)
            {
                buildingGeted.GetComponent<Interactable>().lvl = 2;
                buildingGeted.transform.Find("Building").GetComponent<SpriteRenderer>().sprite =
                    buildingGeted.GetComponent<BuildingScript>().lvl2Sprite;
            }
            else if (house.lvl == 3)
            {
                buildingGeted.GetComponent<Interactable>().lvl = 3;
                buildingGeted.transform.Find("Building").GetComponent<SpriteRenderer>().sprite =
                    buildingGeted.GetComponent<BuildingScript>().lvl3Sprite;
            }
        }
        // Mob types map to prefabs as follows: healer to mage[0] and attacker to mage[1]; archer
        // and warrior pick a random variant of two.
        foreach (MobsInfo mob in data.mobs)
        {
            GameObject mobObject = null;
            if (mob.type.Equals("archer"))
            {
                mobObject = Instantiate(archer[Random.Range(0, 2)], new Vector2(mob.posX, 0), Quaternion.identity);
            }
            else if (mob.type.Equals("warrior"))
            {
                mobObject = Instantiate(warrior[Random.Range(0, 2)], new Vector2(mob.posX, 0), Quaternion.identity);
            }
            else if (mob.type.Equals("healer"))
            {
                mobObject = Instantiate(mage[0], new Vector2(mob.posX, 0), Quaternion.identity);
            }
            else if (mob.type.Equals("attacker"))
            {
                mobObject = Instantiate(mage[1], new Vector2(mob.posX, 0), Quaternion.identity);
            }
            // The level is rebuilt by calling incrLevel once for level above 1 and again for level
            // above 2, so a level 3 mob gets two calls. Components are checked in the order
            // archer, mage, warrior.
            if (mob.lvl > 1)
            {
                if (mobObject.GetComponent<MobArcherScript>())
                {
                    mobObject.GetComponent<MobArcherScript>().incrLevel();
                }
                else if (mobObject.GetComponent<MobMageScript>())
                {
                    mobObject.GetComponent<MobMageScript>().incrLevel();
                }
                else if (mobObject.GetComponent<MobWarriorScript>())
                {
                    mobObject.GetComponent<MobWarriorScript>().incrLevel();
                }
            }
            if (mob.lvl > 2)
            {
                if (mobObject.GetComponent<MobArcherScript>())
                {
                    mobObject.GetComponent<MobArcherScript>().incrLevel();
                }
                else if (mobObject.GetComponent<MobMageScript>())
                {
                    mobObject.GetComponent<MobMageScript>().incrLevel();
                }
                else if (mobObject.GetComponent<MobWarriorScript>())
                {
                    mobObject.GetComponent<MobWarriorScript>().incrLevel();
                }
            }
        }
    }
    /// <summary>
    /// Fixed layout in slot units. Two plain foundations come first (0.4 and 1), then cargo at 1.3.
    /// Foundations with moose follow at 2 to 4, 7 to 9, enemy villages at 5 and 10, enemy packs at
    /// 4.5, 5.5 and 10.5, a dragon at 8.5, and the enemy castle at 12, around x 300.
    /// </summary>
    private void generation()
    {
        foundationGen(0.4f, false);
        foundationGen(1f, false);

        instantiateObject(cargo,1.3f, true);

        foundationGen(2f, true);
        foundationGen(3f, true);
        foundationGen(4f, true);

        instantiateObject(enemyPack,4.5f, false);

        enemyVillageGen(5);

        instantiateObject(enemyPack, 5.5f, false);

        foundationGen(7f, true);
        foundationGen(8f, true);

        instantiateObject(dragon, 8.5f, false);

        foundationGen(9f, true);

        enemyVillageGen(10);

        instantiateObject(enemyPack, 10.5f, false);

        instantiateObject(enemyMainHouse, 12f, true);



    }
    /// <summary>
    /// Places a foundation at slot i. With mooses set it adds 2 to 4 moose at the same slot, with
    /// the loop bound redrawn on each pass, and a one-in-three chance of cargo at i + 0.3.
    /// </summary>
    private void foundationGen(float i, bool mooses)
    {
        instantiateObject(foundation, i, true);
        if (mooses)
        {
            for (int mS = 0; mS < Random.Range(2, 5); mS++)
            {
                instantiateObject(moosePrefab, i, true);
            }
            if (Random.Range(0, 3) == 0)
            {
                instantiateObject(cargo, i + 0.3f, true);
            }
        }
    }
    /// <summary>
    /// Layout for a village: a wall at i-0.4, then, at even odds, either an enemy house at i-0.1 or
    /// a second wall at i. Next come archery at i+0.7, a 50% chance of cargo at i+0.9, and an enemy
    /// house at i+1.4. For i = 5 these sit near x 115, 122.5 or 125, 142.5, 147.5 and 160.
    /// </summary>
    private void enemyVillageGen(int i)
    {
        instantiateObject(enemyWall, i - 0.4f, true);
        if (Random.Range(0, 2) == 0)
        {
            instantiateObject(enemyHouse, i - 0.1f, true);
        }
        else
        {
            instantiateObject(enemyWall, i, true);
        }

        instantiateObject(enemyArchery, i + 0.7f, true);

        if (Random.Range(0, 2) == 1)
        {
            instantiateObject(cargo, i + 0.9f, true);
        }

        instantiateObject(enemyHouse, i + 1.4f, true);

    }

    /// <summary>
    /// World x is position × 25 plus jitter in [-2, 2]; for example, 1.3 gives 32.5 ± 2. y is this
    /// object's y. When changeDirection is set and the object has no EnemyMeleeScript, it is
    /// mirrored half the time by negating localScale.x.
    /// </summary>
    private void instantiateObject(GameObject obj, float position, bool changeDirection)
    {
        float dispersion = Random.Range(-2f, 2f);
        GameObject generationObj = Instantiate(obj, transform);
        float finalPos = position * distBtwnFound + dispersion;
        generationObj.transform.position =
            new Vector2(finalPos, transform.position.y);
        if (!generationObj.GetComponent<EnemyMeleeScript>() && changeDirection && Random.Range(0, 2) == 0)
        {
            generationObj.transform.localScale =
                new Vector2(generationObj.transform.localScale.x * -1, generationObj.transform.localScale.y);
        }
    }

}
