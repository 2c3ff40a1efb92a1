/*
 * Keeps game-wide state: the pause flag, the UI language, the reason for the last scene change and
 * a cached save. Awake sets the language, restores the time scale and fills the static saveData
 * from the PlayerPrefs "Save" key when it is still null. saving() builds a SavingData snapshot by
 * scanning the live scene, save() writes it as JSON, and OnApplicationPause saves automatically
 * while the "main" scene is active. end() stores its reason in the static gameReason before
 * loading the "talk" scene, where getReason can read it back. EnemyInfo, MobsInfo and House are
 * the records the snapshot stores.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Game : MonoBehaviour
{
    public bool pause;

    /// <summary>
    /// Static, so it survives the scene load in end(); it reads "first_game" until end() is first
    /// called.
    /// </summary>
    public static string gameReason = "first_game";

    public string language = "ru";

    /// <summary>
    /// Static, so it is shared by every Game and kept across scene loads. clearSaveData sets it to
    /// null so that the next Awake reads it again from PlayerPrefs.
    /// </summary>
    public static SavingData saveData;

    void Awake()
    {
        lang();
        // makePause sets Time.timeScale to 0, and that value carries over scene loads, so each new
        // Game resets it.
        Time.timeScale = 1f;
        if (saveData == null && load() != null)
        {
            saveData = load();
        }
        pause = false;
    }

    public string getLanguage()
    {
        return language;
    }

    public void lang()
    {
        // A stored "lang" wins. Otherwise a Russian, Ukrainian or Belarusian system language gives
        // "ru" and any other gives "en", and the choice is stored so later runs skip detection.
        if (PlayerPrefs.HasKey("lang"))
        {
            language = PlayerPrefs.GetString("lang");
        }
        else
        {
            if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
            {
                saveLang("ru");
            }
            else
            {
                saveLang("en");
            }
        }
    }
    public void saveLang(string langu)
    {
        language = langu;
        PlayerPrefs.SetString("lang", langu);
    }

    public SavingData getSaveData()
    {
        return saveData;
    }

    public void clearSaveData()
    {
        saveData = null;
    }


    /// <summary>
    /// Joins the values with two leading spaces each: {1.5, 2} becomes "  1.5  2".
    /// </summary>
    private string floatArrToString(float[] arr)
    {
        string str = string.Empty;
        foreach (float f in arr)
        {
            str += "  " + f;
        }
        return str;
    }

    private string houseArrToString(House[] arr)
    {
        string str = string.Empty;
        foreach (House h in arr)
        {
            str += "  " + h.getInfo();
        }
        return str;
    }

    private string enemyArrToString(EnemyInfo[] arr)
    {
        string str = string.Empty;
        foreach (EnemyInfo h in arr)
        {
            str += "  " + h.getInfo();
        }
        return str;
    }

    private string mobsArrToString(MobsInfo[] arr)
    {
        string str = string.Empty;
        foreach (MobsInfo h in arr)
        {
            str += "  " + h.getInfo();
        }
        return str;
    }

    public string getReason()
    {
        return gameReason;
    }

    public void newGame()
    {
        end("new_game");
    }

    /// <summary>
    /// The scene load is asynchronous, so the ads call below runs right after it starts. Only the
    /// reason "enemy_castle" skips the AdsScript on this object.
    /// </summary>
    public void end(string reason)
    {
        Debug.Log("end " + reason);
        gameReason = reason;
        SceneManager.LoadSceneAsync("talk");
        
        if (!reason.Equals("enemy_castle"))
        {
            GetComponent<AdsScript>().showAds();
        }
    }

    /// <summary>
    /// Flips only the flag; unlike makePause and stopPause it leaves Time.timeScale alone, so
    /// physics keeps running.
    /// </summary>
    public void changePause()
    {
        pause = !pause;
    }

    public void makePause()
    {
        pause = true;
        Time.timeScale = 0f;
    }
    public void stopPause()
    {
        pause = false;
        Time.timeScale = 1f;
    }

    public void save()
    {
        PlayerPrefs.SetString("Save", JsonUtility.ToJson(saving()));
        // Writes the preferences to disk at once rather than waiting for a normal quit.
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Returns null when no "Save" key exists.
    /// </summary>
    public SavingData load()
    {
        SavingData data = null;
        if (PlayerPrefs.HasKey("Save"))
        {
            data = JsonUtility.FromJson<SavingData>(PlayerPrefs.GetString("Save"));
        }
        return data;
    }

    public SavingData saving()
    {
        // The snapshot needs "UI/Money", "HeroMain" and "UIInfo" in the scene, and a
        // MageArcherAlives on this object.
        int money = GameObject.Find("UI/Money").GetComponent<Money>().count;

        // Slot 0 is the main hero, 1 the archer and 2 the mage; a missing companion leaves its
        // slot at 0.
        float[] xHero = new float[3];
        xHero[0] = GameObject.Find("HeroMain").transform.position.x;
        MageArcherAlives mageArcherAlives = GetComponent<MageArcherAlives>();
        if (mageArcherAlives.archer)
        {
            xHero[1] = mageArcherAlives.archer.transform.position.x;
        }  
        if (mageArcherAlives.mage)
        {
            xHero[2] = mageArcherAlives.mage.transform.position.x;
        }

        List<float> foundations = new List<float>();
        List<House> houses = new List<House>();
        List<float> cargo = new List<float>();

        Interactable[] interactables = FindObjectsOfType<Interactable>();
        foreach (Interactable o in interactables)
        {
            // Foundations and cargo are stored as positions only. Other interactables are stored
            // as houses only when lvl > 0, so level 0 ones are not saved.
            if (o.type.Equals("Foundation"))
            {
                foundations.Add(o.transform.position.x);
            } else if (o.type.Equals("Cargo"))
            {
                cargo.Add(o.transform.position.x);
            } else if (o.lvl > 0)
            {
                houses.Add(new House(o.type, o.lvl, o.transform.position.x));
            }           
        }


        List<EnemyInfo> enemyInfos = new List<EnemyInfo>();
        EnemyPerson[] enemyPeoples = FindObjectsOfType<EnemyPerson>();
        foreach (EnemyPerson enemy in enemyPeoples)
        {
            // The first matching branch wins, so order matters. A building with an EnemySpawn is
            // an "enemyHouse" whatever its other flags, and any remaining building becomes
            // "enemyArcherHouse". Non-buildings that match no branch are not saved.
            if (enemy.castle)
            {
                enemyInfos.Add(new EnemyInfo(enemy.transform.position.x, "castle"));
            } else if (enemy.isBuilding && enemy.GetComponent<EnemySpawn>())
            {
                enemyInfos.Add(new EnemyInfo(enemy.transform.position.x, "enemyHouse"));
            } else if (enemy.isBuilding && enemy.isBarricade)
            {
                enemyInfos.Add(new EnemyInfo(enemy.transform.position.x, "barricade"));
            }
            else if (enemy.isBuilding && enemy.isDragon)
            {
                enemyInfos.Add(new EnemyInfo(enemy.transform.position.x, "dragon"));
            }
            else if (enemy.isBuilding)
            {
                enemyInfos.Add(new EnemyInfo(enemy.transform.position.x, "enemyArcherHouse"));
            }
            else if (enemy.isMoose)
            {
                enemyInfos.Add(new EnemyInfo(enemy.transform.position.x, "moose"));
            }
            else if (enemy.GetComponent<EnemyArcher>())
            {
                enemyInfos.Add(new EnemyInfo(enemy.transform.position.x, "archer"));
            } else if (enemy.GetComponent<EnemyMeleeScript>())
            {
                enemyInfos.Add(new EnemyInfo(enemy.transform.position.x, "warrior"));
            }          
        }

        List<MobsInfo> mobs = new List<MobsInfo>();

        PersonMobScript[] personMobScripts = FindObjectsOfType<PersonMobScript>();

        foreach (PersonMobScript person in personMobScripts)
        {
            if (person.GetComponent<MobArcherScript>())
            {
                mobs.Add(new MobsInfo(person.transform.position.x, "archer", person.lvl));
            } else if (person.GetComponent<MobWarriorScript>())
            {
                mobs.Add(new MobsInfo(person.transform.position.x, "warrior", person.lvl));
            } else if (person.GetComponent<MobMageScript>() && person.GetComponent<MobMageScript>().isAttacker)
            {
                mobs.Add(new MobsInfo(person.transform.position.x, "attacker", person.lvl));
            }
            else if (person.GetComponent<MobMageScript>())
            {
                mobs.Add(new MobsInfo(person.transform.position.x, "healer", person.lvl));
            }
        }

        string mainQuest = GameObject.Find("UIInfo").GetComponent<QuestScript>().mainQuest.nameQuest;

        return new SavingData(money, xHero, foundations.ToArray(), cargo.ToArray(), houses.ToArray(), enemyInfos.ToArray(), mobs.ToArray(), mainQuest);
    }
    /// <summary>
    /// The parameter hides the pause field; it is Unity's pause notice, and saving happens only
    /// when it is true in the "main" scene.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if(pause)
        {
            if (SceneManager.GetActiveScene().name.Equals("main"))
            {
                save();
            }
        }
    }
}


/// <summary>
/// Marked Serializable so that JsonUtility writes its public fields when it is nested in the saved
/// data.
/// </summary>
[System.Serializable]
public class EnemyInfo
{
    public float posX;
    public string type;

    public EnemyInfo(float position, string enemyType)
    {
        posX = position;
        type = enemyType;
    }
    /// <summary>
    /// Formats as {type,posX}, for example {castle,12.5}.
    /// </summary>
    public string getInfo()
    {
        return "{" + type + "," + posX + "}";
    }
}

[System.Serializable]
public class MobsInfo
{
    public float posX;
    public string type;
    public int lvl;

    public MobsInfo(float position, string type, int lvl)
    {
        posX = position;
        this.type = type;
        this.lvl = lvl;
    }
    /// <summary>
    /// Formats as {type,lvl,posX}, for example {archer,2,30}.
    /// </summary>
    public string getInfo()
    {
        return "{" + type + "," + lvl + "," + posX + "}";
    }
}

[System.Serializable]
public class House
{
    public string type;
    public int lvl;
    public float posX;

    public House(string type, int lvl, float posX)
    {
        this.type = type;
        this.lvl = lvl;
        this.posX = posX;
    }
    public string getInfo()
    {
        return "{" + type + "," + lvl + "," + posX + "}";
    }
}
