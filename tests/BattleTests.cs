/*
 * Plays whole battles and checks how they turn out: each test starts a round with Play.main,
 * places the hero with Play.heroAt or spawns prefabs held by the FondGen object, moves the game on
 * with scripted clicks, presses and waits through Play.run, then asserts on component fields, UI
 * texts and the active scene. Round state lives in static classes such as Engine, Game and Time,
 * so every test begins with Play.main and ends with Play.noErrors. Fixed waits are used where a
 * timing is itself checked, and waitFor polls for events whose moment varies.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class BattleTests
{
    /// <summary>
    /// Looked up anew on each use, so it reads the FondGen object of the round that Play.main last
    /// started.
    /// </summary>
    static FondGenScript gen => Play.find<FondGenScript>("FondGen");

    static GameObject spawn(GameObject prefab, float x)
    {
        return Object.Instantiate(prefab, new Vector3(x, -1.5f, 0), Quaternion.identity);
    }

    /// <summary>Runs the game in short steps until the condition holds or the seconds are up.</summary>
    static bool waitFor(Func<bool> condition, float seconds)
    {
        // The condition is tested before each 0.1-second step and once more on return, so one that
        // turns true during the last step still counts; the loop ends early once it holds.
        for (float t = 0; t < seconds && !condition(); t += 0.1f)
        {
            Play.run("wait 0.1");
        }
        return condition();
    }

    [Fact]
    public void builtFarmAccruesIncomeCollectPaysItAndABirdGuardsTheHero()
    {
        Play.main();
        Play.heroAt(Play.nearest<Interactable>(11).transform.position.x);
        Play.run("click UI/Interact", "click UIBuilding/Items/Farm", "wait 12");
        // Single picks the FarmScript whose Interactable type is Farm, leaving out other holders
        // of FarmScript such as the Castle used in the income-cap test.
        FarmScript farm = Object.FindObjectsOfType<FarmScript>().Single(f => f.GetComponent<Interactable>().type == "Farm");
        int earned = farm.money;
        Assert.InRange(earned, 8, 12);
        Play.run("click UI/Interact", "wait 0.1", "click UIFarm/Items/Collect", "wait 0.1");
        // The balance before collecting is 50, so collecting adds exactly what the farm held, e.g.
        // 50 + 10 shows 60.
        Assert.Equal((50 + earned).ToString(), Play.text("UI/Money"));
        Assert.InRange(farm.money, 0, 1);
        Play.run("click UI/Interact", "wait 0.1", "click UIFarm/Items/Bird", "wait 3");
        MainHeroScript hero = Play.find<MainHeroScript>("HeroMain");
        // The bird costs 30 coins, taking the balance from 50 + earned down to 20 + earned.
        Assert.Equal((20 + earned).ToString(), Play.text("UI/Money"));
        Assert.Equal(1, hero.hp);
        Assert.NotNull(hero.bird1);
        // The bird sits one unit left of and two units above the hero, compared to two decimal
        // places.
        Assert.Equal(hero.transform.position.x - 1, hero.bird1.transform.position.x, 2);
        Assert.Equal(hero.transform.position.y + 2, hero.bird1.transform.position.y, 2);
        Play.noErrors();
    }

    [Fact]
    public void infoButtonOpensTheDescriptionInEitherLanguageAndThePanelClosesOnClick()
    {
        // Each pair is a LANG value and the Farm description expected under it; the stub's
        // Application.systemLanguage maps ru to Russian and en to English.
        foreach ((string lang, string description) in new[] { ("ru_RU.UTF-8", "Накапливает монеты. Продает птичек."), ("en_US.UTF-8", "Saving coins. Sells the birds.") })
        {
            Play.main(lang);
            Play.heroAt(Play.nearest<Interactable>(11).transform.position.x);
            Play.run("click UI/Interact", "click UIBuilding/Items/Farm/Info");
            Assert.True(Play.find("PurchaseInfo/InfoPanel").activeSelf);
            Assert.Equal(description, Play.text("PurchaseInfo/InfoPanel/Text"));
            Play.run("click PurchaseInfo/InfoPanel", "wait 0.1");
            Assert.Null(Play.find("PurchaseInfo/InfoPanel"));
            Play.noErrors();
        }
    }

    [Fact]
    public void heroArcherShootsAndHeroMageRevivesTheHeroThenCasts()
    {
        Play.main();
        Play.heroAt(20);
        spawn(gen.heroArcher, 20);
        GameObject mage = spawn(gen.heroMage, 20);
        EnemyPerson moose = spawn(gen.moosePrefab, 16).GetComponent<EnemyPerson>();
        // The moose is still alive 1.4 seconds after the AttackArcher click and dead one second
        // later, so the shot kills it between 1.4 and 2.4 seconds after the click.
        Play.run("wait 0.5", "click UI/AttackArcher", "wait 1.4");
        Assert.True(moose.isAlive);
        Play.run("wait 1");
        Assert.False(moose.isAlive);
        HeroScript hero = Play.find<HeroScript>("HeroMain");
        hero.damage();
        Assert.False(hero.isAlive);
        // With the hero dead, the AttackMage button revives it instead of casting, which is why no
        // MageAttack exists afterwards.
        Play.run("click UI/AttackMage", "wait 1");
        Assert.True(hero.isAlive);
        Assert.Null(Object.FindObjectOfType<MageAttack>());
        Play.run("wait 5", "click UI/AttackMage", "wait 1");
        MageAttack cast = Object.FindObjectOfType<MageAttack>();
        Assert.True(cast.friendly);
        Assert.InRange(cast.transform.position.x, mage.transform.position.x - 12, mage.transform.position.x - 8);
        // A revival after the removal's last second has begun still keeps the hero.
        hero.damage();
        // In the revival test the HeroDead screen is up 11.2 seconds after a death; waiting 10.7
        // here puts the revive click before that, and the screen must stay hidden.
        Play.run("wait 10.7", "click UI/AttackMage", "wait 1");
        Assert.True(hero.isAlive);
        Assert.False(Play.find("PurchaseInfo").transform.Find("HeroDead").gameObject.activeSelf);
        Play.noErrors();
    }

    [Fact]
    public void mobArcherBecomesTheHeroArcherWithinThreeSeconds()
    {
        Play.main();
        GameObject mob = spawn(gen.archer[0], 10);
        // Within 3.5 seconds the mob archer object must be gone and an ArcherScript must stand at
        // y -1.74, the same archer the AttackArcher button controls.
        Play.run("wait 3.5");
        Assert.True(mob == null);
        ArcherScript archer = Object.FindObjectOfType<ArcherScript>();
        Assert.Equal(-1.74f, archer.transform.position.y, 2);
        Assert.Same(archer.gameObject, Play.find<ArcherButton>("UI/AttackArcher").archer);
        Play.noErrors();
    }

    [Fact]
    public void toArmsSendsUnitsAfterTheHeroWithDrumsAndASecondClickSendsThemBack()
    {
        Play.main();
        PersonMobScript unit = spawn(gen.warrior[0], 2).GetComponent<PersonMobScript>();
        Play.heroAt(12);
        Play.run("click UI/ToArms");
        Assert.True(Play.find<ToArmsButton>("UI/ToArms").toArms);
        Assert.True(unit.toArms);
        Assert.True(Play.find<AudioSource>("Main Camera/Drums").isPlaying);
        Play.run("wait 10");
        // After 10 seconds the unit has followed the hero from 2 to between 11 and 19.
        Assert.InRange(unit.transform.position.x, 11, 19);
        Assert.True(Play.find<AudioSource>("Main Camera/Drums").isPlaying);
        // The second click turns toArms off and stops the drums; 12 seconds later the unit is back
        // between -6 and 2, around its start.
        Play.run("click UI/ToArms", "wait 12");
        Assert.False(unit.toArms);
        Assert.False(Play.find<AudioSource>("Main Camera/Drums").isPlaying);
        Assert.InRange(unit.transform.position.x, -6, 2);
        Play.noErrors();
    }

    [Fact]
    public void friendlyArcherShootsWarriorStrikesHealerRevivesAndWizardCasts()
    {
        Play.main();
        spawn(gen.heroArcher, 2);
        spawn(gen.heroMage, 2);
        GameObject archer = spawn(gen.archer[0], 20);
        // Accuracy 100 is what a level-3 archer reaches in the level test; here it is set outright
        // for the mob archer at 20 shooting the moose at 14.
        archer.GetComponent<MobArcherScript>().accuracy = 100;
        EnemyPerson shot = spawn(gen.moosePrefab, 14).GetComponent<EnemyPerson>();
        // Four enemy walls at x -40, -80, -120 and -160, each with a warrior 7 units to its left,
        // e.g. -47 for the first.
        EnemyPerson[] struck = Enumerable.Range(0, 4).Select(i => spawn(gen.enemyWall, -40 - 40 * i).GetComponent<EnemyPerson>()).ToArray();
        Array.ForEach(struck, b => spawn(gen.warrior[0], b.transform.position.x - 7));
        spawn(gen.mage[1], 90);
        spawn(gen.moosePrefab, 85);
        spawn(gen.mage[0], -2);
        HeroScript fallen = spawn(gen.warrior[1], -2).GetComponent<HeroScript>();
        Play.run("wait 0.1");
        fallen.damage();
        Assert.False(fallen.isAlive);
        Play.run("wait 2");
        // Two seconds in, a friendly cast must exist within 3 units of x 80, near the mage at 90
        // and the moose at 85.
        Assert.Contains(Object.FindObjectsOfType<MageAttack>(), m => m.friendly && Math.Abs(m.transform.position.x - 80) < 3);
        Play.run("wait 4");
        Assert.False(shot.isAlive);
        Assert.All(struck, b => Assert.True(b.hp < 3));
        Assert.True(fallen.isAlive);
        Play.noErrors();
    }

    [Fact]
    public void enemiesGoForTheFarthestHouseAndFourAtTheCastleEndTheRound()
    {
        Play.main();
        Play.heroAt(60);
        GameObject castle = Play.find("Castle");
        Assert.Same(castle, Play.find<BuildingsPackScript>("UIBuilding").farestHouse);
        EnemyPerson[] bandits = Enumerable.Range(0, 4).Select(i => spawn(gen.enemyWarrior[0], -5).GetComponent<EnemyPerson>()).ToArray();
        Play.run("wait 0.5");
        Assert.All(bandits, b => Assert.Same(castle, b.targetObject));
        // Four bandits at the castle end the round: the talk scene comes within 10 seconds with
        // reason castle, then Speach shows the castle ending's line.
        Assert.True(waitFor(() => Engine.ActiveScene == "talk", 10));
        Assert.Equal("castle", Game.gameReason);
        Play.run("wait 1.5");
        Assert.Equal("Bullshit!", Play.text("Speach"));
        Play.noErrors();
    }

    [Fact]
    public void enemiesChaseAndShootHeroesDragonBreathesFireHousesSpawnAndMooseGoHome()
    {
        Play.main();
        Play.heroAt(40);
        EnemyPerson archer = spawn(gen.enemyArcher[0], 46).GetComponent<EnemyPerson>();
        EnemyPerson moose = spawn(gen.moosePrefab, 25).GetComponent<EnemyPerson>();
        Play.run("wait 0.5");
        // The moose is pushed 3 units from its start at 25; the later 24.1 to 25.9 check shows it
        // has walked back there.
        moose.transform.position = new Vector3(28, moose.transform.position.y);
        Assert.True(waitFor(() => Object.FindObjectOfType<EnemyArrow>() != null, 3));
        Assert.Same(Play.find("HeroMain"), archer.targetObject);
        Play.run("wait 3");
        Assert.InRange(moose.transform.position.x, 24.1f, 25.9f);
        spawn(gen.warrior[1], 60);
        spawn(gen.dragon, 64);
        // Up to 11 seconds for a hostile MageAttack left of the dragon at 64, toward the warrior
        // placed at 60.
        Assert.True(waitFor(() => Object.FindObjectsOfType<MageAttack>().Any(m => !m.friendly && m.transform.position.x < 64), 11));
        Func<int> units = () => Object.FindObjectsOfType<EnemyMeleeScript>().Length + Object.FindObjectsOfType<EnemyArcher>().Length;
        int before = units();
        // Cutting timeToSpawn to 0.5 lets the new enemy house add a unit within the 5-second wait.
        spawn(gen.enemyHouse, 90).GetComponent<EnemySpawn>().timeToSpawn = 0.5f;
        Assert.True(waitFor(() => units() > before, 5));
        Play.noErrors();
    }

    [Fact]
    public void hitsCostTheBirdThenKillAndTheReviveScreenGivesOneRevivalWithAnAd()
    {
        Play.main();
        MainHeroScript main = Play.find<MainHeroScript>("HeroMain");
        HeroScript hero = main.GetComponent<HeroScript>();
        BirdScript bird = spawn(Play.find<BuildClick>("UIFarm/Items/Bird").buildPref, 2).GetComponent<BirdScript>();
        Play.run("wait 0.1");
        // The first hit is taken by the bird: hp falls to 0, the bird object is gone and the hero
        // stays alive; the second hit kills.
        hero.damage();
        Play.run("wait 0.1");
        Assert.Equal(0, main.hp);
        Assert.True(bird == null);
        Assert.True(hero.isAlive);
        hero.damage();
        Assert.False(hero.isAlive);
        // 11.2 seconds after the death the HeroDead screen is up and timeScale is 0, so the game
        // stands still while it waits.
        Play.run("wait 11.2");
        Assert.Equal("Hero dead", Play.text("PurchaseInfo/HeroDead/Text"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Interstitial ad shown: ", Play.printed(() => Play.run("click PurchaseInfo/HeroDead/Ressurect", "wait 1")));
        Assert.True(hero.isAlive);
        Assert.Equal(5, main.transform.position.x, 1);
        // A second death has no revival left: after the same 11.2 seconds the round ends in the
        // talk scene with reason mainhero_dead.
        hero.damage();
        Play.run("wait 11.2");
        Assert.Equal("talk", Engine.ActiveScene);
        Assert.Equal("mainhero_dead", Game.gameReason);
        Play.run("wait 1.5");
        Assert.Equal("How could he die?!", Play.text("Speach"));
        Play.noErrors();
    }

    [Fact]
    public void razingTheEnemyCastleShowsYouWinAndEndsTheRoundWithoutAnAd()
    {
        Play.main();
        EnemyPerson castle = Object.FindObjectsOfType<EnemyPerson>().Single(e => e.castle);
        Play.heroAt(castle.transform.position.x + 2);
        string output = Play.printed(() =>
        {
            // One attack more than the castle's hp, each followed by 1.4 seconds, e.g. 6 attacks
            // for 5 hp.
            for (int hits = castle.hp + 1; hits > 0; hits--)
            {
                Play.run("click UI/Attack", "wait 1.4");
            }
            Assert.Equal("You Win", Play.text("PurchaseInfo/WinScreen/Text"));
            Assert.True(Play.find<AudioSource>("Main Camera/Win").isPlaying);
            Play.run("wait 5");
            Assert.Equal("main", Engine.ActiveScene);
            Play.run("wait 1");
        });
        Assert.Equal("talk", Engine.ActiveScene);
        Assert.Equal("enemy_castle", Game.gameReason);
        // The whole win sequence was captured above, and none of it printed an ad line.
        Assert.DoesNotContain("Interstitial ad shown", output);
        Play.run("wait 1.5");
        Assert.Equal("That was a good story!", Play.text("Speach"));
        Play.noErrors();
    }

    [Fact]
    public void farmIncomeStopsAtItsMaximumUntilAnUpgradeRaisesIt()
    {
        Play.main();
        FarmScript treasury = Play.find<FarmScript>("Castle");
        // With income 30 and incomeTime 0.1 the money stops at 60 over 3 seconds, the maximum at
        // the castle's present level.
        treasury.income = 30;
        treasury.incomeTime = 0.1f;
        Play.run("wait 3");
        Assert.Equal(60, treasury.money);
        // updateFarm(2) raises the maximum; one second on, money is between 90 and 120, still
        // below the new cap of 150 that it holds four seconds later.
        treasury.updateFarm(2);
        Play.run("wait 1");
        Assert.InRange(treasury.money, 90, 120);
        Play.run("wait 4");
        Assert.Equal(150, treasury.money);
        Play.noErrors();
    }

    [Fact]
    public void birdsTakeTwoSlotsAtMostAreLostLastFirstAndTheShieldStopsHits()
    {
        Play.main();
        MainHeroScript main = Play.find<MainHeroScript>("HeroMain");
        HeroScript hero = main.GetComponent<HeroScript>();
        GameObject bird = Play.find<BuildClick>("UIFarm/Items/Bird").buildPref;
        // Three birds for two slots: the first two take bird1 and bird2, the third is destroyed,
        // and hp shows 2.
        BirdScript[] birds = { spawn(bird, 2).GetComponent<BirdScript>(), spawn(bird, 2).GetComponent<BirdScript>(), spawn(bird, 2).GetComponent<BirdScript>() };
        Play.run("wait 0.1");
        Assert.Equal(2, main.hp);
        Assert.Same(birds[0], main.bird1);
        Assert.Same(birds[1], main.bird2);
        Assert.True(birds[2] == null);
        // A hit takes the bird in bird2, the last one placed, and hp drops to 1; a new bird then
        // fills bird2 again.
        hero.damage();
        Play.run("wait 0.1");
        Assert.Equal(1, main.hp);
        Assert.True(birds[1] == null);
        BirdScript again = spawn(bird, 2).GetComponent<BirdScript>();
        Play.run("wait 0.1");
        Assert.Same(again, main.bird2);
        hero.damage();
        hero.damage();
        Play.run("wait 0.1");
        Assert.Equal(0, main.hp);
        Assert.True(main.bird1 == null && main.bird2 == null);
        // After a one-second step, holding Attack for half a second raises the shield, under which
        // a hit does no harm; after release the next hit kills.
        Play.run("wait 1", "press UI/Attack", "wait 0.5");
        Assert.True(main.shielded);
        hero.damage();
        Assert.True(hero.isAlive);
        Play.run("release UI/Attack");
        hero.damage();
        Assert.False(hero.isAlive);
        Play.noErrors();
    }

    [Fact]
    public void eyesPickTheNearestLivingEnemyAndDropDeadAndDestroyedOnes()
    {
        Play.main();
        Eyes eyes = spawn(gen.warrior[1], 20).transform.Find("Eyes").GetComponent<Eyes>();
        EnemyPerson near = spawn(gen.moosePrefab, 23).GetComponent<EnemyPerson>();
        EnemyPerson far = spawn(gen.moosePrefab, 27).GetComponent<EnemyPerson>();
        Play.run("wait 0.1");
        Assert.Same(near.gameObject, eyes.getNearestEnemy());
        // kill leaves the near moose present but dead, and getNearestEnemy passes over it to the
        // far one.
        near.kill();
        Assert.Same(far.gameObject, eyes.getNearestEnemy());
        Object.Destroy(far.gameObject);
        Play.run("wait 0.02");
        Assert.Null(eyes.getNearestEnemy());
        Assert.Empty(eyes.enemys);
        Play.noErrors();
    }

    [Fact]
    public void mobArcherLevelsUpAfterElevenHitsThenSixteenAndStopsAtThree()
    {
        Play.main();
        MobArcherScript archer = spawn(gen.archer[0], 2).GetComponent<MobArcherScript>();
        PersonMobScript mob = archer.GetComponent<PersonMobScript>();
        GameObject wall = spawn(gen.enemyWall, 40);
        wall.GetComponent<EnemyPerson>().hp = 100;
        // Hits add up to 10, 11, 26, 27 and 47: level 2 comes at 11 hits, level 3 at 27, i.e. 16
        // hits after level 2, and no level above 3.
        int[] hits = { 10, 1, 15, 1, 20 };
        int[] levels = { 1, 2, 2, 3, 3 };
        for (int i = 0; i < hits.Length; i++)
        {
            for (int n = 0; n < hits[i]; n++)
            {
                Object.Instantiate(Resources.Load("arrow") as GameObject, wall.transform.position, Quaternion.identity).GetComponent<ArrowScript>().mobArcherScrypt = archer;
            }
            Play.run("wait 0.04");
            Assert.Equal(levels[i], mob.lvl);
        }
        Assert.Equal(100, archer.accuracy);
        Assert.NotNull(Play.find("LvlUp(Clone)"));
        Play.noErrors();
    }

    [Fact]
    public void warriorShieldsAgainstAnAttackingEnemyAndIsUnhurtWhileShielded()
    {
        Play.main();
        MobWarriorScript warrior = spawn(gen.warrior[1], 30).GetComponent<MobWarriorScript>();
        warrior.GetComponent<PersonMobScript>().speed = 0;
        spawn(gen.moosePrefab, 34).GetComponent<EnemyPerson>().isAttack = true;
        // Up to 30 seconds for the shield; while it is up a hit leaves the warrior alive, and once
        // it drops within 5 seconds the next hit kills.
        Assert.True(waitFor(() => warrior.shielded, 30));
        HeroScript hero = warrior.GetComponent<HeroScript>();
        hero.damage();
        Assert.True(hero.isAlive);
        Assert.True(waitFor(() => !warrior.shielded, 5));
        hero.damage();
        Assert.False(hero.isAlive);
        Play.noErrors();
    }
}
