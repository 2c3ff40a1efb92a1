/*
 * Exercises the main scene end to end: each test starts the world with Play.main or
 * Play.startFrom, moves the hero with heroAt or scripted run steps, then reads scene objects, UI
 * text and component fields. Together the tests cover level generation, walking and parallax,
 * combat, building, upgrades, recruiting and which object the interact button targets. Tests share
 * only the two static cost colours and the two helpers below. Each test ends by calling
 * Play.noErrors.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    /// <summary>
    /// These are the exact colours a menu gives a cost label: green when money covers the price and
    /// grey when it does not. Assert.Equal compares them exactly, so a change to the menu colours
    /// must be copied here.
    /// </summary>
    static readonly Color affordable = new Color(0.3f, 0.8f, 0.3f);
    static readonly Color unaffordable = new Color(0.6f, 0.6f, 0.6f);

    /// <summary>The foundation nearest the start, the first site of the generated level.</summary>
    static Interactable firstFoundation()
    {
        // Ordering by x picks the leftmost foundation. First throws if none remain, for example
        // after every foundation has been built over.
        return Object.FindObjectsOfType<Interactable>().Where(i => i.type == "Foundation")
            .OrderBy(i => i.transform.position.x).First();
    }

    /// <summary>A copy of a prefab at x on the ground, with the hero standing at it.</summary>
    static GameObject place(GameObject prefab, float x)
    {
        // The copy spawns at y 0 with no rotation. heroAt then puts the hero at the same x, so the
        // next UI/Interact click can reach this object.
        GameObject go = Object.Instantiate(prefab, new Vector3(x, 0), Quaternion.identity);
        Play.heroAt(x);
        return go;
    }

    [Fact]
    public void newWorldGeneratesLevelBackgroundsCloudsBackHousesAndColours()
    {
        Play.main();
        // Only the direct children of FondGen are counted. Names drop the (Clone) suffix that
        // Instantiate adds, so they compare against prefab names.
        Transform[] level = Play.find("FondGen").transform.Cast<Transform>().ToArray();
        string[] names = level.Select(t => t.name.Replace("(Clone)", string.Empty)).ToArray();
        Assert.Equal(8, names.Count(n => n == "Foundation"));
        Assert.Equal(2, names.Count(n => n == "EnemyArchery"));
        Assert.Equal(3, names.Count(n => n == "EnemyPack"));
        Assert.Contains("Moose", names);
        Assert.Contains("Cargo", names);
        Assert.Contains("Barricade", names);
        Assert.Contains("EnemyHouse", names);
        // Single fails if a second castle or dragon is generated. Each position only has to fall
        // within a 4-unit window, around x 300 and x 212.5.
        Assert.InRange(level.Single(t => t.name.StartsWith("EnemyCastle")).position.x, 298f, 302f);
        Assert.InRange(level.Single(t => t.name.StartsWith("Dragon")).position.x, 210.5f, 214.5f);
        // These are the expected child counts of BackPack layers 1 to 6, indexed by i - 1, so
        // layer 1 expects 14 tiles and layer 6 expects 105.
        int[] tiles = { 14, 15, 15, 30, 50, 105 };
        for (int i = 1; i <= 6; i++)
        {
            Assert.Equal(tiles[i - 1], Play.find("background/BackPack/" + i).transform.childCount);
        }
        Assert.Equal(12, Play.find("background/clouds").transform.childCount);
        Assert.Equal(3, Play.find("backHouses").transform.childCount);
        // Layer 3 tiles must carry the pink palette's back colour exactly. The NPC colour reaches
        // Katya's body only on the red channel, within 0.011.
        Color back = Play.find<SpriteRenderer>("colors/pink/back").color;
        Assert.Equal(back, Play.find("background/BackPack/3").transform.GetChild(0).GetComponent<SpriteRenderer>().color);
        Color npc = Play.find<SpriteRenderer>("colors/pink/NPC").color;
        Assert.InRange(Play.find<SpriteRenderer>("Katya/body").color.r, npc.r - 0.011f, npc.r + 0.011f);
        Play.noErrors();
    }

    [Fact]
    public void holdingRightWalksTheHeroWithCameraAndParallaxAndSwipePansTheCamera()
    {
        Play.main();
        Transform hero = Play.find("HeroMain").transform;
        Transform camera = Play.find("Main Camera").transform;
        float start = hero.position.x;
        // The hero moves right for two seconds while held, then two more seconds pass after
        // release. The check accepts a total shift of 3.8 to 4.2 units.
        Play.run("press UI/Right", "wait 2", "release UI/Right", "wait 2");
        Assert.InRange(hero.position.x - start, 3.8f, 4.2f);
        // The last argument is a precision of 2 decimal places, so the camera must sit on the hero
        // once movement settles.
        Assert.Equal(hero.position.x, camera.position.x, 2);
        // These are the parallax factors: layer 1 follows at 0.95 of the camera x and layer 6
        // moves against it at -1.3. With the camera at 10, layer 6 sits at -13.
        Assert.Equal(camera.position.x * 0.95f, Play.find("background/BackPack/1").transform.position.x, 2);
        Assert.Equal(camera.position.x * -1.3f, Play.find("background/BackPack/6").transform.position.x, 2);
        float before = camera.position.x;
        // A swipe of -200 moves the camera 4 units right and clears goToMainHero. Layer 4 then
        // sits at half the camera x.
        Play.run("swipe -200", "wait 1");
        Assert.Equal(before + 4, camera.position.x, 2);
        Assert.False(Play.find<CameraScript>("Main Camera").goToMainHero);
        Assert.Equal(camera.position.x * 0.5f, Play.find("background/BackPack/4").transform.position.x, 2);
        Play.noErrors();
    }

    [Fact]
    public void attackButtonTapKillsEnemyInReachAndHoldRaisesThenLowersShield()
    {
        Play.main();
        MainHeroScript hero = Play.find<MainHeroScript>("HeroMain");
        // The weapon's world x is used as the spawn point, so the moose appears where the attack
        // lands.
        float reach = Play.find("HeroMain/body/weapon").transform.position.x;
        GameObject moose = Play.find<FondGenScript>("FondGen").moosePrefab;
        EnemyPerson enemy = Object.Instantiate(moose, new Vector3(reach, -1.5f), Quaternion.identity).GetComponent<EnemyPerson>();
        Play.run("click UI/Attack", "wait 0.5");
        Assert.False(enemy.isAlive);
        Assert.False(hero.shielded);
        // The extra 1.5 s wait separates this press from the earlier click. A 0.5 s hold raises
        // the shield, and release lowers it within 0.1 s.
        Play.run("wait 1.5", "press UI/Attack", "wait 0.5");
        Assert.True(hero.shielded);
        Play.run("release UI/Attack", "wait 0.1");
        Assert.False(hero.shielded);
        Play.noErrors();
    }

    [Fact]
    public void interactOpensBuildMenuAndBuildingCanvasTalksToGotlafAndRobsCargo()
    {
        Play.main();
        Money money = Play.find<Money>("UI/Money");
        // Each site is reached by teleporting the hero and clicking Interact, and each canvas is
        // closed before the hero moves on.
        Play.heroAt(firstFoundation().transform.position.x);
        Play.run("click UI/Interact");
        Assert.True(Play.find<Canvas>("UIBuilding").enabled);
        Play.run("click UIBuilding/Close");
        Play.heroAt(Play.find("Castle").transform.position.x);
        Play.run("click UI/Interact");
        Assert.True(Play.find<Canvas>("UICastle").enabled);
        // The castle menu's Collect button must be bound to this castle object.
        Assert.Equal(Play.find("Castle"), Play.find<FarmClickScript>("UICastle/Items/Collect").farm);
        Play.run("click UICastle/Close");
        Play.heroAt(Play.find("Gotlaf").transform.position.x);
        Play.run("click UI/Interact", "wait 0.1");
        // After talking to Gotlaf, money must read exactly 120 and the quest text must show the
        // shield task at 0/1.
        Assert.Equal(120, money.count);
        Assert.Equal("To cover up with the shield (0/1)", Play.text("UIInfo/Quest"));
        // The leftmost cargo is chosen. Robbing it raises money to somewhere from 180 to 239 and
        // switches its body to Dynamic.
        CargoScript cargo = Object.FindObjectsOfType<CargoScript>().OrderBy(c => c.transform.position.x).First();
        Play.heroAt(cargo.transform.position.x);
        Play.run("click UI/Interact", "wait 0.1");
        Assert.InRange(money.count, 180, 239);
        Assert.Equal(RigidbodyType2D.Dynamic, cargo.GetComponent<Rigidbody2D>().bodyType);
        Play.noErrors();
    }

    [Fact]
    public void buildMenuShowsPricesByAffordabilityAndFarmRisesAtTheFoundation()
    {
        Play.main();
        Money money = Play.find<Money>("UI/Money");
        // 60 coins cover the 50-coin farm but not the library, so the two cost labels get
        // different colours.
        money.count = 60;
        Interactable foundation = firstFoundation();
        float x = foundation.transform.position.x;
        Play.heroAt(x);
        Play.run("click UI/Interact", "wait 0.1");
        Assert.Equal("Farm", Play.text("UIBuilding/Items/Farm/icon/Name"));
        Assert.Equal("50 Coins", Play.text("UIBuilding/Items/Farm/icon/Cost"));
        Assert.Equal(affordable, Play.find<Text>("UIBuilding/Items/Farm/icon/Cost").color);
        Assert.Equal("Library", Play.text("UIBuilding/Items/MageHouse/icon/Name"));
        Assert.Equal(unaffordable, Play.find<Text>("UIBuilding/Items/MageHouse/icon/Cost").color);
        Play.run("click UIBuilding/Items/Farm", "wait 0.1");
        // The label reads 60 - 50 = 10.
        Assert.Equal("10", Play.text("UI/Money"));
        Assert.False(Play.find<Canvas>("UIBuilding").enabled);
        Transform farm = Object.FindObjectsOfType<Interactable>().Single(i => i.type == "Farm").transform;
        Assert.Equal(x, farm.position.x, 2);
        // The farm appears below ground, under y -10, and rises to about 0 within 6 s. The
        // foundation is destroyed by then, which Unity's == null check detects on a destroyed
        // object.
        Assert.True(farm.position.y < -10);
        Play.run("wait 6");
        Assert.InRange(farm.position.y, -0.1f, 0.1f);
        Assert.True(foundation == null);
        Play.noErrors();
    }

    [Fact]
    public void upgradeRaisesLevelAndSpriteUnlocksSecondUnitAndHidesAtLevelThree()
    {
        Play.main();
        Money money = Play.find<Money>("UI/Money");
        // 1000 coins cover both upgrades: 100 and then 200, leaving 900 and then 700.
        money.count = 1000;
        GameObject archery = place(Play.find<FondGenScript>("FondGen").archery, -40);
        Interactable building = archery.GetComponent<Interactable>();
        Transform items = Play.find("UIArchery/Items").transform;
        Play.run("click UI/Interact", "wait 0.1");
        // Unit slot 2 stays hidden at level 1.
        Assert.False(items.Find("2").gameObject.activeSelf);
        Assert.Equal("100 Coins", Play.text("UIArchery/Items/Upgrade/icon/Cost"));
        Play.run("click UIArchery/Items/Upgrade", "wait 0.1");
        Assert.Equal(900, money.count);
        Assert.Equal(2, building.lvl);
        Assert.Equal("200 Coins", Play.text("UIArchery/Items/Upgrade/icon/Cost"));
        // The 4.5 s wait lets the level 2 sprite swap in. The double Interact click then reopens
        // the menu before slot 2 is checked.
        Play.run("wait 4.5");
        Assert.Equal(archery.GetComponent<BuildingScript>().lvl2Sprite, archery.transform.Find("Building").GetComponent<SpriteRenderer>().sprite);
        Play.run("click UI/Interact", "click UI/Interact", "wait 0.1");
        Assert.True(items.Find("2").gameObject.activeSelf);
        Play.run("click UIArchery/Items/Upgrade", "wait 0.1");
        Assert.Equal(700, money.count);
        Assert.Equal(3, building.lvl);
        // Once level 3 is reached, the Upgrade item is hidden.
        Assert.False(items.Find("Upgrade").gameObject.activeSelf);
        Play.noErrors();
    }

    [Fact]
    public void recruitingAtArcheryBarracksAndLibraryCostsMoneyAndLevelThreeGivesLevelTwoUnits()
    {
        Play.main();
        Money money = Play.find<Money>("UI/Money");
        money.count = 1000;
        FondGenScript gen = Play.find<FondGenScript>("FondGen");
        // Each building is placed 20 units apart, and the hero is moved there before its first
        // unit item is clicked.
        place(gen.archery, -40);
        Play.run("click UI/Interact", "click UIArchery/Items/1", "wait 0.1");
        place(gen.warriory, -60);
        Play.run("click UI/Interact", "click UIWarriory/Items/1", "wait 0.1");
        place(gen.mages, -80);
        Play.run("click UI/Interact", "click UIMageHouse/Items/1", "wait 0.1");
        // Three level 1 recruits cost 70 in total: 1000 - 930.
        Assert.Equal(930, money.count);
        Assert.Single(Object.FindObjectsOfType<MobArcherScript>());
        Assert.Single(Object.FindObjectsOfType<MobWarriorScript>());
        Assert.Single(Object.FindObjectsOfType<MobMageScript>());
        Assert.All(Object.FindObjectsOfType<PersonMobScript>(), p => Assert.Equal(1, p.lvl));
        // A fourth library is forced to level 3. Its second item costs 40 (930 - 890) and yields
        // the single attacking mage, at level 2.
        place(gen.mages, -100).GetComponent<Interactable>().lvl = 3;
        Play.run("click UI/Interact", "click UIMageHouse/Items/2", "wait 0.1");
        Assert.Equal(890, money.count);
        PersonMobScript wizard = Object.FindObjectsOfType<MobMageScript>().Single(m => m.isAttacker).GetComponent<PersonMobScript>();
        Assert.Equal(2, wizard.lvl);
        Play.noErrors();
    }

    [Fact]
    public void buildClickDoesNothingOneCoinShortAndBuysAtExactPrice()
    {
        Play.main();
        Money money = Play.find<Money>("UI/Money");
        // 49 is one coin under the 50-coin farm price. The click must change nothing, and the menu
        // stays open.
        money.count = 49;
        Interactable foundation = firstFoundation();
        Play.heroAt(foundation.transform.position.x);
        Play.run("click UI/Interact", "wait 0.1");
        Assert.Equal(unaffordable, Play.find<Text>("UIBuilding/Items/Farm/icon/Cost").color);
        Play.run("click UIBuilding/Items/Farm", "wait 0.1");
        Assert.Equal(49, money.count);
        Assert.False(foundation.down);
        Assert.True(Play.find<Canvas>("UIBuilding").enabled);
        Assert.DoesNotContain(Object.FindObjectsOfType<Interactable>(), i => i.type == "Farm");
        // After a short wait at exactly 50 coins, the label must read as affordable.
        money.count = 50;
        Play.run("wait 0.1");
        Assert.Equal(affordable, Play.find<Text>("UIBuilding/Items/Farm/icon/Cost").color);
        Play.run("click UIBuilding/Items/Farm", "wait 0.1");
        // Paying the exact price leaves 0 coins, marks the foundation down and creates exactly one
        // farm.
        Assert.Equal(0, money.count);
        Assert.True(foundation.down);
        Assert.Single(Object.FindObjectsOfType<Interactable>(), i => i.type == "Farm");
        Play.noErrors();
    }

    [Fact]
    public void interactFocusFallsBackToEarliestRemainingAndTurnsOffWhenNoneLeft()
    {
        Play.main();
        GameObject foundation = Play.find<FondGenScript>("FondGen").foundation;
        InteractButton button = Play.find<InteractButton>("UI/Interact");
        // Three foundations share one x, and focus goes to the one placed last.
        GameObject first = place(foundation, -40);
        GameObject second = place(foundation, -40);
        GameObject third = place(foundation, -40);
        Assert.Equal(third, button.interactObject);
        // Moving an object 20 units away takes it out of reach. Focus then falls back to the
        // earliest placed that is still in reach: first before second.
        third.transform.position = new Vector3(-60, 0);
        Play.run("wait 0.1");
        Assert.Equal(first, button.interactObject);
        first.transform.position = new Vector3(-60, 0);
        Play.run("wait 0.1");
        Assert.Equal(second, button.interactObject);
        second.transform.position = new Vector3(-60, 0);
        Play.run("wait 0.1");
        // With nothing in reach, the button has no target and is not interactable, and a click
        // opens no menu.
        Assert.True(button.interactObject == null);
        Assert.False(button.GetComponent<Button>().interactable);
        Play.run("click UI/Interact");
        Assert.False(Play.find<Canvas>("UIBuilding").enabled);
        Play.noErrors();
    }

    [Fact]
    public void interactButtonTurnsOffWhenHeroLeavesAFarmBuiltOnAFoundation()
    {
        Play.main();
        Play.heroAt(firstFoundation().transform.position.x);
        // The farm is built on the foundation, and 6 s let it rise, after which it becomes the
        // button's target.
        Play.run("click UI/Interact", "click UIBuilding/Items/Farm", "wait 6");
        InteractButton button = Play.find<InteractButton>("UI/Interact");
        Assert.Equal("Farm", button.interactObject.GetComponent<Interactable>().type);
        // No wait follows heroAt, so moving the hero away must clear the target at once.
        Play.heroAt(-40);
        Assert.True(button.interactObject == null);
        Assert.False(button.GetComponent<Button>().interactable);
        Play.noErrors();
    }

    [Fact]
    public void upgradeReturnsLevelThreeCostThenMinusOneAndSpeedsFarmIncome()
    {
        Play.main();
        GameObject farm = place(Play.find<FondGenScript>("FondGen").farm, -40);
        BuildingScript building = farm.GetComponent<BuildingScript>();
        FarmScript income = farm.GetComponent<FarmScript>();
        // upgrade returns the next upgrade's cost: 200 after the first call and -1 once level 3 is
        // reached. Each level lowers incomeTime by 0.1 and raises maxMoney by 50.
        Assert.Equal(200, building.upgrade());
        Assert.Equal(2, farm.GetComponent<Interactable>().lvl);
        Assert.Equal(0.7f, income.incomeTime);
        Assert.Equal(150, income.maxMoney);
        // Each 4.5 s wait comes between the upgrade calls and before the level 3 sprite is
        // checked.
        Play.run("wait 4.5");
        Assert.Equal(-1, building.upgrade());
        Assert.Equal(3, farm.GetComponent<Interactable>().lvl);
        Assert.Equal(0.6f, income.incomeTime);
        Assert.Equal(200, income.maxMoney);
        Play.run("wait 4.5");
        Assert.Equal(building.lvl3Sprite, farm.transform.Find("Building").GetComponent<SpriteRenderer>().sprite);
        Play.noErrors();
    }

    [Fact]
    public void enemyBuildingSurvivesItsHpHitsAndFallsOnTheNext()
    {
        // The test starts from the enemyBuilding point instead of the main start.
        Play.startFrom("enemyBuilding");
        GameObject wall = Play.find<FondGenScript>("FondGen").enemyWall;
        EnemyPerson barricade = Object.Instantiate(wall, new Vector3(-40, -1.5f), Quaternion.identity).GetComponent<EnemyPerson>();
        Play.run("wait 0.1");
        // hp is read after one frame. hp kills leave the barricade Static, and one more makes it
        // Dynamic and counts for the main quest: with hp 3, the fourth kill drops it.
        int hp = barricade.hp;
        for (int i = 0; i < hp; i++)
        {
            barricade.kill();
        }
        Assert.Equal(RigidbodyType2D.Static, barricade.GetComponent<Rigidbody2D>().bodyType);
        barricade.kill();
        Assert.Equal(RigidbodyType2D.Dynamic, barricade.GetComponent<Rigidbody2D>().bodyType);
        QuestScript.Quest quest = Play.find<QuestScript>("UIInfo").mainQuest;
        Assert.Equal(1, quest.count);
        int money = Play.find<Money>("UI/Money").count;
        // Further kills on a fallen barricade pay nothing and do not raise the quest count again.
        barricade.kill();
        Assert.Equal(money, Play.find<Money>("UI/Money").count);
        Assert.Equal(1, quest.count);
        // The fallen barricade must be destroyed within 10.1 s.
        Play.run("wait 10.1");
        Assert.True(barricade == null);
        Play.noErrors();
    }
}
