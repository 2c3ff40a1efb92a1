/*
 * Registers two scene builders with the engine. Each builder creates named objects, adds
 * components to them and wires fields and button listeners between them. The static blank sprite
 * is assigned again at the start of each builder, and every sprite renderer and sprite array takes
 * it. Small helpers build on each other: obj and child place objects, prefab passes a new object
 * to Engine.Prefab, and person, mob, enemyUnit and house add components on top, so prefabs get the
 * child names (body, AttackPoint, Eyes, Items, icon) that the game scripts look up. The main
 * builder adds the click sound last, so only buttons created before that loop get it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes "talk" and "main" in code, as the editor's scene files would: every object the
/// scripts find by name or path, every prefab and resource, blank sprites and sounds. Positions,
/// speeds, prices and hit points are this host's choice.
/// </summary>
public static class Scenes
{
    /// <summary>Roots that are screen panels or scenery, left out of the world that show prints.</summary>
    public static readonly HashSet<string> screens = new HashSet<string>
    {
        "UI", "UIInfo", "UIBuilding", "UIArchery", "UIWarriory", "UIMageHouse", "UIFarm", "UICastle", "UIMenu", "AboutPanel",
        "PurchaseInfo", "colors", "background", "backHouses", "Speach", "Logo"
    };

    /// <summary>
    /// Shared by every sprite helper; it is set at the top of talk and main, so a helper called
    /// before that would get the previous scene's sprite, or null on the first run.
    /// </summary>
    static Sprite blank;

    public static void register()
    {
        // Only the delegates are stored here; each builder runs later, when the engine loads the
        // scene of that name.
        Engine.RegisterScene("talk", talk);
        Engine.RegisterScene("main", main);
    }

    /// <summary>
    /// Chatting on the camera is the centre of this scene: its skip method becomes the listener of
    /// UIInfo/Button, and its katya, goltaf and logo fields point at the objects built below.
    /// </summary>
    static void talk()
    {
        blank = new Sprite("blank");
        GameObject camera = obj("Main Camera", 0, 0);
        camera.AddComponent<Game>();
        Chatting chatting = camera.AddComponent<Chatting>();
        chatting.chattingScene = true;
        GameObject info = obj("UIInfo", 0, 0);
        // button returns the button object, so text adds its "Text" child beneath it, giving the
        // path UIInfo/Button/Text.
        text(button(info, "Button", chatting.skip), "Text");
        // The speakers stand at x -2 and 2; speaker places both at height -1.5.
        chatting.katya = speaker("Katya", -2);
        chatting.goltaf = speaker("Gotlaf", 2);
        speach();
        chatting.logo = sprite(obj("Logo", 0, 0));
    }

    static SayPhraseTalking speaker(string name, float x)
    {
        // The sprite and Animator sit on the "body" child, while the returned SayPhraseTalking
        // sits on the root.
        GameObject go = obj(name, x, -1.5f);
        sprite(child(go, "body", 0, 0)).AddComponent<Animator>();
        return go.AddComponent<SayPhraseTalking>();
    }

    static void speach()
    {
        // Both scenes call this, so each has a root "Speach" 3 units up, with Text and
        // SpeachScript on the same object.
        GameObject go = obj("Speach", 0, 3);
        go.AddComponent<Text>();
        go.AddComponent<SpeachScript>();
    }

    static void main()
    {
        blank = new Sprite("blank");
        // The camera starts at x 2, the same x as HeroMain created further down.
        GameObject camera = obj("Main Camera", 2, 0);
        Game game = camera.AddComponent<Game>();
        camera.AddComponent<AudioSource>();
        AudioCamera audio = camera.AddComponent<AudioCamera>();
        audio.coins = new AudioClip("coins", 0.5f);
        audio.buttonClick = new AudioClip("buttonClick", 0.2f);
        audio.hit1 = new AudioClip("hit1", 0.3f);
        audio.hit2 = new AudioClip("hit2", 0.3f);
        audio.hitBuild = new AudioClip("hitBuild", 0.5f);
        // Its archerPrefab and magePrefab fields are filled near the end, once the hero unit
        // prefabs exist.
        MageArcherAlives alives = camera.AddComponent<MageArcherAlives>();
        camera.AddComponent<CameraScript>().goToMainHero = true;
        camera.AddComponent<AdsScript>();
        MusicScript music = camera.AddComponent<MusicScript>();
        music.music = new[] { new AudioClip("music1", 90), new AudioClip("music2", 80) };
        music.delay = 2;
        camera.AddComponent<Swipe>().speed = 0.02f;
        // Win and Drums are children of the camera, so they are reached as Main Camera/Win and
        // Main Camera/Drums.
        child(camera, "Win", 0, 0).AddComponent<AudioSource>().clip = new AudioClip("win", 5);
        AudioSource drums = child(camera, "Drums", 0, 0).AddComponent<AudioSource>();
        drums.clip = new AudioClip("drums", 4);
        drums.loop = true;

        // Colour swatches: the strings "back" and "NPC" given to ColorScript in tile and on
        // Katya's body match the names of the swatches under colors/pink.
        GameObject colors = obj("colors", 0, 0);
        GameObject pink = child(colors, "pink", 0, 0);
        GameObject icon = child(pink, "Icon", 0, 0);
        color(icon, "name", new Color(0.3f, 0.8f, 0.3f));
        color(icon, "back1", new Color(0.6f, 0.6f, 0.6f));
        color(pink, "back", new Color(0.9f, 0.6f, 0.7f));
        color(pink, "NPC", new Color(0.8f, 0.5f, 0.6f));

        GameObject background = obj("background", 0, 0);
        GameObject pack = child(background, "BackPack", 0, 0);
        // Creates children named "1" to "6" under BackPack; the Find("6") below depends on this
        // loop having run first.
        for (int i = 1; i <= 6; i++)
        {
            child(pack, i.ToString(), 0, 0);
        }
        child(background, "clouds", 0, 0);
        BackGenScript backGen = background.AddComponent<BackGenScript>();
        backGen.superBack = new[] { tile("Sky") };
        backGen.back1 = new[] { tile("Mountains") };
        backGen.back2 = new[] { tile("Hills") };
        backGen.back3 = new[] { tile("Forest") };
        backGen.back4 = new[] { tile("Trees") };
        backGen.back5 = new[] { tile("Grass") };
        backGen.back6 = new[] { tile("Bushes") };
        CloudGenScript clouds = background.AddComponent<CloudGenScript>();
        clouds.cloudPrefab = sprite(prefab("Cloud"));
        clouds.cloudSprites = new[] { blank };
        // Gen6Scrypt goes on the sixth layer only, and its koragas holds one Snag tile.
        pack.transform.Find("6").gameObject.AddComponent<Gen6Scrypt>().koragas = new[] { tile("Snag") };
        BackHouseGenScrypt backHouses = obj("backHouses", 0, 0).AddComponent<BackHouseGenScrypt>();
        backHouses.sprites = new[] { blank };
        backHouses.housePrefab = sprite(prefab("BackHouse"));
        // The component is added to the same prefab object that housePrefab already holds.
        backHouses.housePrefab.AddComponent<BackHouseScrypt>();

        // Index 0 of each array is recruit "1" of its shop and index 1 is recruit "2";
        // FondGenScript later receives the same arrays. Archer reloads in 4 with prepare 1.5 and
        // accuracy 80, while RapidArcher takes 2, 0.8 and 50.
        GameObject[] archers = { mobArcher("Archer", "Лучница", "Archer", 4, 1.5f, 80), mobArcher("RapidArcher", "Скорострел", "Rapid-fire", 2, 0.8f, 50) };
        // The arguments are attackSpeed, timeInShield and shieldReload: 1, 1.5 and 8 for Warrior,
        // and 2, 3 and 4 for Defender.
        GameObject[] warriors = { mobWarrior("Warrior", "Воин", "Warrior", 1, 1.5f, 8), mobWarrior("Defender", "Защитник", "Defender", 2, 3, 4) };
        GameObject[] mages = { mobMage("Healer", "Лекарь", "Healer", false), mobMage("Wizard", "Чародей", "Wizard", true) };
        // Income settings 1, 1 and 100 here; the castle's treasury below gets 2, 3 and 60.
        GameObject farm = house(prefab("Farm"), "Farm", "Ферма", "Farm");
        FarmScript farmScript = farm.AddComponent<FarmScript>();
        farmScript.income = 1;
        farmScript.incomeTime = 1;
        farmScript.maxMoney = 100;
        GameObject archery = house(prefab("Archery"), "Archery", "Стрельбище", "Shooting range");
        GameObject warriory = house(prefab("Warriory"), "Warriory", "Казарма", "Barracks");
        GameObject mageHouse = house(prefab("MageHouse"), "MageHouse", "Библиотека", "Library");
        GameObject bird = sprite(prefab("Bird"));
        bird.AddComponent<BirdScript>();

        // Description numbers: 0 to 3 for the four buildings, 4 to 12 in threes for the recruit
        // shops (4, 5, 6 for archery; 7, 8, 9 for warriors; 10, 11, 12 for mages), 13 for the bird
        // and 14 for the farm upgrade.
        GameObject building = shop("UIBuilding");
        building.AddComponent<BuildingsPackScript>();
        GameObject items = building.transform.Find("Items").gameObject;
        // isBuilding is true for the four houses and false for units and the bird.
        buy(items, "Farm", 0, "Ферма", "Farm", 50, farm, true);
        buy(items, "Archery", 1, "Стрельбище", "Shooting range", 60, archery, true);
        buy(items, "Warriory", 2, "Казарма", "Barracks", 60, warriory, true);
        buy(items, "MageHouse", 3, "Библиотека", "Library", 80, mageHouse, true);
        recruits("UIArchery", archers, 4, "Лучница", "Archer", "Скорострел", "Rapid-fire", 20, 30);
        recruits("UIWarriory", warriors, 7, "Воин", "Warrior", "Защитник", "Defender", 20, 30);
        recruits("UIMageHouse", mages, 10, "Лекарь", "Healer", "Чародей", "Wizard", 30, 40);
        // A shop canvas is named "UI" plus the Interactable type of its building, because
        // interacted opens GameObject.Find("UI" + type): Farm opens UIFarm and Castle opens
        // UICastle.
        items = shop("UIFarm").transform.Find("Items").gameObject;
        collect(items, "Ферма", "Farm");
        buy(items, "Bird", 13, "Птичка", "Bird", 30, bird, false);
        item(items, "Upgrade", 14).AddComponent<UpgradeButtonClick>();
        // The castle's shop holds only a Collect entry; interacted points its FarmClickScript at
        // the castle each time it opens.
        collect(shop("UICastle").transform.Find("Items").gameObject, "Замок", "Castle");

        GameObject ui = obj("UI", 0, 0);
        GameObject moneyObject = child(ui, "Money", 0, 0);
        moneyObject.AddComponent<Text>();
        Money money = moneyObject.AddComponent<Money>();
        // The money count starts at 100.
        money.count = 100;
        money.changePrefab = prefab("MoneyChange");
        money.changePrefab.AddComponent<Text>();
        money.lvlUpPrefab = prefab("LvlUp");
        money.lvlUpPrefab.AddComponent<Text>().text = "lvl up";
        pictured(ui, "Interact").AddComponent<InteractButton>();
        pictured(ui, "ToArms").AddComponent<ToArmsButton>();
        // Reload times of 5 for the mage attack and 3 for the archer attack.
        pictured(ui, "AttackMage").AddComponent<MageButtonClick>().timeToReload = 5;
        pictured(ui, "AttackArcher").AddComponent<ArcherButton>().timeToReload = 3;
        pictured(ui, "Attack").AddComponent<ShieldButton>();
        // Direction -1 walks left and 1 walks right; releasing either button passes 0.
        hold(ui, "Left", -1);
        hold(ui, "Right", 1);

        GameObject uiInfo = obj("UIInfo", 0, 0);
        QuestScript quest = uiInfo.AddComponent<QuestScript>();
        // Dialog is itself a button (showAllText), and its Text and Close children are nested
        // inside it.
        GameObject dialog = button(uiInfo, "Dialog", quest.showAllText);
        text(dialog, "Text");
        button(dialog, "Close", quest.closeDialog);
        text(uiInfo, "Quest");
        child(uiInfo, "Hit", 0, 0).AddComponent<Animator>();
        text(uiInfo, "TextInfo");

        // Both panels start hidden; the About panel hides itself again on any click.
        GameObject menu = panel(obj("UIMenu", 0, 0));
        GameObject about = panel(obj("AboutPanel", 0, 0));
        about.AddComponent<Button>().onClick.AddListener(() => about.SetActive(false));
        // Pause gets two listeners in order: changePause from button(), then makePause and the
        // menu being shown.
        button(ui, "Pause", game.changePause).GetComponent<Button>().onClick.AddListener(() =>
        {
            game.makePause();
            menu.SetActive(true);
        });
        // Continue calls stopPause and then hides the menu.
        button(menu, "Continue", game.stopPause).GetComponent<Button>().onClick.AddListener(() => menu.SetActive(false));
        button(menu, "NewGame", game.newGame);
        button(menu, "Russian", () => language(game, quest, "ru"));
        button(menu, "English", () => language(game, quest, "en"));
        // The About button first shows the panel; buttonAboutClicked is added after it, because
        // the UIAboutScript component must exist before it can be a listener.
        UIAboutScript aboutScript = button(menu, "About", () => about.SetActive(true)).AddComponent<UIAboutScript>();
        aboutScript.GetComponent<Button>().onClick.AddListener(aboutScript.buttonAboutClicked);

        GameObject purchase = obj("PurchaseInfo", 0, 0);
        InfoPurchase infoPurchase = purchase.AddComponent<InfoPurchase>();
        purchase.AddComponent<LearnScript>();
        // InfoPanel is a hidden panel that also closes the info view when clicked.
        text(panel(button(purchase, "InfoPanel", infoPurchase.closeInfo)), "Text");
        GameObject dead = panel(child(purchase, "HeroDead", 0, 0));
        HeroDeadScript deadScript = dead.AddComponent<HeroDeadScript>();
        text(dead, "Text");
        // Ressurect and NewGame sit inside HeroDead, each with its own Text child.
        text(button(dead, "Ressurect", deadScript.ressurectButtonClicked), "Text");
        text(button(dead, "NewGame", deadScript.newGameButtonClicked), "Text");
        text(panel(child(purchase, "WinScreen", 0, 0)), "Text");
        // Pages Learn1 to Learn6 start hidden; page is declared inside the loop, so each lambda
        // hides its own page.
        for (int i = 1; i <= 6; i++)
        {
            GameObject page = panel(child(purchase, "Learn" + i, 0, 0));
            page.AddComponent<Button>().onClick.AddListener(() => page.SetActive(false));
        }
        speach();

        GameObject hero = obj("HeroMain", 2, -1.5f);
        // The hero's speed is 2; he stands at (2, -1.5).
        hero.AddComponent<MainHeroScript>().speed = 2;
        hero.AddComponent<HeroScript>();
        hero.AddComponent<WhatSeeMainHeroScript>();
        hero.AddComponent<AudioSource>();
        hero.AddComponent<Rigidbody2D>();
        // A 1-wide trigger for the hero, and a 1.5-wide trigger for the weapon, which sits one
        // unit to the left of the body, on the side where the body faces.
        box(hero, 1, true);
        GameObject body = sprite(child(hero, "body", 0, 0));
        body.AddComponent<Animator>();
        GameObject weapon = child(body, "weapon", -1, 0);
        weapon.AddComponent<WeaponMH>();
        box(weapon, 1.5f, true);

        // The castle is built with obj rather than prefab, so it is placed in the scene directly.
        // house sets lvl to 1, and the next line lowers it to 0; notCastle is also cleared.
        GameObject castle = house(obj("Castle", -5, 0), "Castle", "Замок", "Castle");
        castle.GetComponent<Interactable>().lvl = 0;
        castle.GetComponent<BuildingScript>().notCastle = false;
        FarmScript treasury = castle.AddComponent<FarmScript>();
        treasury.income = 2;
        treasury.incomeTime = 3;
        treasury.maxMoney = 60;

        // npc adds no Interactable, so one is added here with type "Gotlaf", which interacted
        // treats as an instant quest step.
        GameObject gotlaf = npc("Gotlaf", 6, "Готлаб", "Gotlab");
        gotlaf.AddComponent<Interactable>().type = "Gotlaf";
        child(gotlaf, "question", 0, 2).AddComponent<Animator>();
        // Katya stands at x -1; her body takes its colour from the "NPC" swatch.
        GameObject katya = npc("Katya", -1, "Катя", "Katya");
        katya.AddComponent<CanSpeakScript>().type = "katya";
        katya.AddComponent<Collizion>();
        katya.transform.Find("body").gameObject.AddComponent<ColorScript>().color = "NPC";

        // Enemy archers hit with accuracy 50 and 70, and enemy warriors strike with attackSpeed
        // 1.5 and 2.5.
        GameObject[] enemyArchers = { enemyArcher("BanditArcher", 50), enemyArcher("BanditHunter", 70) };
        GameObject[] enemyWarriors = { enemyWarrior("Bandit", 1.5f), enemyWarrior("BanditBrute", 2.5f) };
        FondGenScript gen = obj("FondGen", 0, -1.5f).AddComponent<FondGenScript>();
        gen.foundation = sprite(prefab("Foundation"));
        // The type "Foundation" makes interacted open UIBuilding; lvl is 0.
        interactable(gen.foundation, "Foundation", "Фундамент", "Foundation", 0);
        box(gen.foundation, 4, true);
        // The Moose is a walking unit: speed 1, reward 10, reach 2.
        gen.moosePrefab = enemyUnit("Moose", 1, 10, 2);
        gen.moosePrefab.GetComponent<EnemyPerson>().isMoose = true;
        // enemyBuilding takes hp, reward and width: the Barricade has 3 hp, gives 20 and is 2
        // wide.
        gen.enemyWall = enemyBuilding("Barricade", 3, 20, 2);
        gen.enemyWall.GetComponent<EnemyPerson>().isBarricade = true;
        gen.enemyArchery = enemyBuilding("EnemyArchery", 4, 30, 3);
        gen.enemyArchery.AddComponent<EnemyArcherHouseScript>().houses = new[] { blank };
        gen.enemyHouse = enemyBuilding("EnemyHouse", 5, 40, 4);
        // EnemyHouse spawns Bandit, BanditBrute and BanditArcher; the enemy castle spawns
        // BanditBrute, BanditHunter and BanditArcher and is marked as the main house.
        spawner(gen.enemyHouse, enemyWarriors[0], enemyWarriors[1], enemyArchers[0]);
        gen.enemyMainHouse = enemyBuilding("EnemyCastle", 10, 100, 6);
        gen.enemyMainHouse.GetComponent<EnemyPerson>().castle = true;
        spawner(gen.enemyMainHouse, enemyWarriors[1], enemyArchers[1], enemyArchers[0]).mainHouse = true;
        // The dragon is built as an enemy building with a static body, and gets a 20-wide
        // EnemyEyes trigger, wider than the 16 of enemy units.
        gen.dragon = enemyBuilding("Dragon", 8, 100, 4);
        gen.dragon.GetComponent<EnemyPerson>().isDragon = true;
        gen.dragon.AddComponent<DragonScript>();
        sight(gen.dragon, "EnemyEyes", 20).AddComponent<EnemyEyesScrypt>();
        child(gen.dragon, "body", 0, 0).AddComponent<Animator>();
        gen.cargo = sprite(prefab("Cargo"));
        // The type "Cargo" makes interacted call CargoScript.getMoney.
        interactable(gen.cargo, "Cargo", "Разграбленная повозка", "Robbed cart", 0);
        gen.cargo.AddComponent<CargoScript>();
        gen.cargo.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        box(gen.cargo, 2, true);
        gen.enemyPack = prefab("EnemyPack");
        // EnemyPack gets three children at local (0, 0). The next two lines move child 1 (the
        // second Bandit) to -1.5 and child 2 (the archer) to 2, so the pack stands at -1.5, 0 and
        // 2.
        enemyWarrior("Bandit", 1.5f).transform.SetParent(gen.enemyPack.transform, false);
        enemyWarrior("Bandit", 1.5f).transform.SetParent(gen.enemyPack.transform, false);
        enemyArcher("BanditArcher", 50).transform.SetParent(gen.enemyPack.transform, false);
        gen.enemyPack.transform.GetChild(1).localPosition = new Vector3(-1.5f, 0);
        gen.enemyPack.transform.GetChild(2).localPosition = new Vector3(2, 0);
        gen.enemyArcher = enemyArchers;
        gen.enemyWarrior = enemyWarriors;
        gen.heroArcher = heroUnit("HeroArcher");
        gen.heroArcher.AddComponent<ArcherScript>();
        gen.heroMage = heroUnit("HeroMage");
        gen.heroMage.AddComponent<MageCast>();
        alives.archerPrefab = gen.heroArcher;
        alives.magePrefab = gen.heroMage;
        // FondGenScript receives the same house prefabs and unit arrays that the shop's BuildClick
        // entries hold.
        gen.farm = farm;
        gen.archery = archery;
        gen.warriory = warriory;
        gen.mages = mageHouse;
        gen.archer = archers;
        gen.warrior = warriors;
        gen.mage = mages;

        GameObject arrow = prefab("Arrow");
        // Random.Range(0, 100) yields 0 to 99, so the prefab's accuracy of 100 passes every hit
        // roll in ArrowScript.
        arrow.AddComponent<ArrowScript>().accuracy = 100;
        box(arrow, 0.5f, true);
        GameObject enemyArrow = prefab("EnemyArrow");
        enemyArrow.AddComponent<EnemyArrow>();
        box(enemyArrow, 0.5f, true);
        GameObject mageAttack = sprite(prefab("MageAttack"));
        mageAttack.AddComponent<MageAttack>();
        box(mageAttack, 3, true);
        GameObject buildPlace = prefab("BuildPlace");
        sprite(child(buildPlace, "place", 0, 0)).AddComponent<BuildPlaceScript>();
        // Resources are registered under these names, which differ in case from the object names
        // "Arrow" and "MageAttack".
        Engine.RegisterResource("arrow", arrow);
        Engine.RegisterResource("EnemyArrow", enemyArrow);
        Engine.RegisterResource("mageAttack", mageAttack);
        Engine.RegisterResource("BuildPlace", buildPlace);
        Engine.RegisterResource("fire", sprite(prefab("Fire")));

        // As the inspector would set it, every button of the scene also plays the click sound.
        foreach (GameObject go in Engine.SceneObjects(false))
        {
            if (go.GetComponent<Button>() != null)
            {
                go.GetComponent<Button>().onClick.AddListener(audio.buttonClickSound);
            }
        }
    }

    /// <summary>The language buttons of the menu: the stored choice, then the quest chain in it.</summary>
    static void language(Game game, QuestScript quest, string lang)
    {
        game.saveLang(lang);
        quest.changeLangauge();
    }

    static GameObject obj(string name, float x, float y)
    {
        GameObject go = new GameObject(name);
        // A root object placed at world (x, y).
        go.transform.position = new Vector3(x, y);
        return go;
    }

    static GameObject child(GameObject parent, string name, float x, float y)
    {
        GameObject go = new GameObject(name);
        // Passing false to SetParent keeps the local transform, so the next line's position is an
        // offset from the parent.
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    static GameObject prefab(string name)
    {
        return Engine.Prefab(new GameObject(name));
    }

    static GameObject sprite(GameObject go)
    {
        // Needs blank to be set first, which each scene builder does in its first statement.
        go.AddComponent<SpriteRenderer>().sprite = blank;
        return go;
    }

    static void color(GameObject parent, string name, Color color)
    {
        // A swatch holds its colour only in its SpriteRenderer.
        child(parent, name, 0, 0).AddComponent<SpriteRenderer>().color = color;
    }

    static GameObject tile(string name)
    {
        GameObject go = sprite(prefab(name));
        // Every background tile takes its colour from the "back" swatch.
        go.AddComponent<ColorScript>().color = "back";
        return go;
    }

    static BoxCollider2D box(GameObject go, float width, bool trigger)
    {
        BoxCollider2D collider = go.AddComponent<BoxCollider2D>();
        // Every box is 10 high, so only the width varies: for example 1 for bodies, 1.5 for
        // weapons and NPCs, 4 for houses and foundations.
        collider.size = new Vector2(width, 10);
        // Triggers are used for sensing and interaction; solid boxes are used for person bodies
        // and enemy buildings.
        collider.isTrigger = trigger;
        return collider;
    }

    static Text text(GameObject parent, string name)
    {
        return child(parent, name, 0, 0).AddComponent<Text>();
    }

    static GameObject button(GameObject parent, string name, UnityAction click)
    {
        GameObject go = child(parent, name, 0, 0);
        // Returns the object rather than the Button, so callers can nest children under it or add
        // more listeners.
        go.AddComponent<Button>().onClick.AddListener(click);
        return go;
    }

    /// <summary>A panel of its own: hidden until the code or a button shows it.</summary>
    static GameObject panel(GameObject go)
    {
        // SetActive(false) also hides every child added afterwards.
        go.AddComponent<Canvas>();
        go.SetActive(false);
        return go;
    }

    static GameObject pictured(GameObject parent, string name)
    {
        GameObject go = child(parent, name, 0, 0);
        // This Button has no listener; the callers add the component that handles it.
        go.AddComponent<Button>();
        GameObject pic = sprite(child(go, "pic", 0, 0));
        pic.AddComponent<Animator>();
        return go;
    }

    /// <summary>Held, the hero walks that way; released, he stops.</summary>
    static void hold(GameObject parent, string name, int direction)
    {
        HoldTrigger trigger = pictured(parent, name).AddComponent<HoldTrigger>();
        // The hero is looked up at press time because hold runs before HeroMain is created.
        trigger.down.AddListener(() => Object.FindObjectOfType<MainHeroScript>().editDirection(direction));
        trigger.up.AddListener(() => Object.FindObjectOfType<MainHeroScript>().editDirection(0));
    }

    static GameObject shop(string name)
    {
        GameObject go = obj(name, 0, 0);
        // Only the canvas is disabled and the object stays active, because GameObject.Find, used
        // by interacted to open a shop, does not find inactive objects.
        go.AddComponent<Canvas>().enabled = false;
        child(go, "Items", 0, 0);
        // The InteractButton is found at click time, so the Close button does not depend on
        // creation order.
        button(go, "Close", () => Object.FindObjectOfType<InteractButton>().hideUI());
        return go;
    }

    /// <summary>A shop entry with its name, price and info button, which opens description n.</summary>
    static GameObject item(GameObject items, string name, int info)
    {
        GameObject go = child(items, name, 0, 0);
        GameObject icon = child(go, "icon", 0, 0);
        text(icon, "Name");
        text(icon, "Cost");
        // info is captured per entry, so each Info button opens its own description.
        button(go, "Info", () => Object.FindObjectOfType<InfoPurchase>().showInfo(info));
        return go;
    }

    static void buy(GameObject items, string name, int info, string ru, string en, int cost, GameObject pref, bool isBuilding)
    {
        // The entry's layout is entry/icon/Name, entry/icon/Cost and entry/Info, with BuildClick
        // on the entry itself.
        BuildClick click = item(items, name, info).AddComponent<BuildClick>();
        click.buildName = ru;
        click.buildNameEn = en;
        click.cost = cost;
        click.buildPref = pref;
        click.isBuilding = isBuilding;
    }

    /// <summary>Unit "1", unit "2" that the upgrade unlocks, and the upgrade.</summary>
    static void recruits(string shopName, GameObject[] units, int info, string ru1, string en1, string ru2, string en2, int cost1, int cost2)
    {
        GameObject items = shop(shopName).transform.Find("Items").gameObject;
        buy(items, "1", info, ru1, en1, cost1, units[0], false);
        // Recruit "2" and the Upgrade take the next two description numbers after info.
        buy(items, "2", info + 1, ru2, en2, cost2, units[1], false);
        item(items, "Upgrade", info + 2).AddComponent<UpgradeButtonClick>();
    }

    static void collect(GameObject items, string ru, string en)
    {
        // Collect entries share description 0 with the Farm build entry, and add an "Earn" text
        // under their icon.
        GameObject go = item(items, "Collect", 0);
        text(go.transform.Find("icon").gameObject, "Earn");
        FarmClickScript click = go.AddComponent<FarmClickScript>();
        click.nameRu = ru;
        click.nameEn = en;
    }

    static void interactable(GameObject go, string type, string ru, string en, int lvl)
    {
        Interactable interactable = go.AddComponent<Interactable>();
        interactable.type = type;
        interactable.nameRU = ru;
        interactable.nameEN = en;
        interactable.lvl = lvl;
    }

    static GameObject house(GameObject go, string type, string ru, string en)
    {
        // Houses start at lvl 1, with an upgrade cost of 100 and a level-3 cost of 200; the level
        // sprites are named by type, for example "Farm2" and "Farm3".
        interactable(go, type, ru, en, 1);
        BuildingScript building = go.AddComponent<BuildingScript>();
        building.buildSound = new AudioClip("build", 2);
        building.cost = 100;
        building.lvl3cost = 200;
        building.lvl2Sprite = new Sprite(type + "2");
        building.lvl3Sprite = new Sprite(type + "3");
        go.AddComponent<AudioSource>();
        box(go, 4, true);
        sprite(child(go, "Building", 0, 0));
        return go;
    }

    static GameObject npc(string name, float x, string ru, string en)
    {
        // NPCs stand at height -1.5, on the same line as the hero and FondGen.
        GameObject go = obj(name, x, -1.5f);
        NPCScript npc = go.AddComponent<NPCScript>();
        npc.personName = ru;
        npc.personNameEN = en;
        box(go, 1.5f, true);
        sprite(child(go, "body", 0, 0)).AddComponent<Animator>();
        return go;
    }

    static GameObject sight(GameObject go, string name, float width)
    {
        GameObject eyes = child(go, name, 0, 0);
        // A trigger child used as a field of view; its width sets how far the owner senses.
        box(eyes, width, true);
        return eyes;
    }

    /// <summary>A body facing left at positive scale, with its AttackPoint in front.</summary>
    static GameObject person(string name)
    {
        GameObject go = prefab(name);
        go.AddComponent<AudioSource>();
        go.AddComponent<Rigidbody2D>();
        // The body box is solid, unlike the hero's trigger.
        box(go, 1, false);
        GameObject body = sprite(child(go, "body", 0, 0));
        body.AddComponent<Animator>();
        child(body, "AttackPoint", -0.6f, 0.5f);
        return go;
    }

    static GameObject heroUnit(string name)
    {
        GameObject go = person(name);
        // Hero archers and mages move at speed 2.
        go.AddComponent<PersonScript>().speed = 2;
        go.AddComponent<HeroScript>();
        go.AddComponent<Collizion>();
        return go;
    }

    static GameObject mob(string name, string ru, string en, float reach)
    {
        GameObject go = person(name);
        PersonMobScript mob = go.AddComponent<PersonMobScript>();
        // All mobs move at 1.5 with distanceToBuilding 3; reach comes from the caller: 6 for
        // archers, 0.9 for warriors and 5 for mages.
        mob.speed = 1.5f;
        mob.distanceToEnemy = reach;
        mob.distanceToBuilding = 3;
        mob.personName = ru;
        mob.personNameEN = en;
        go.AddComponent<HeroScript>();
        go.AddComponent<Collizion>();
        go.AddComponent<CanSpeakScript>();
        sight(go, "Eyes", 20).AddComponent<Eyes>();
        return go;
    }

    static GameObject mobArcher(string name, string ru, string en, float reload, float prepare, int accuracy)
    {
        GameObject go = mob(name, ru, en, 6);
        MobArcherScript archer = go.AddComponent<MobArcherScript>();
        archer.reloadTime = reload;
        archer.prepareTime = prepare;
        archer.accuracy = accuracy;
        return go;
    }

    static GameObject mobWarrior(string name, string ru, string en, float attackSpeed, float timeInShield, float shieldReload)
    {
        // PersonMobScript adds up to 1 to the reach and stops within 0.5 of its point, so a warrior
        // stops at most 2.4 from what it fights, inside the 2.5 that MobWarriorScript strikes from.
        GameObject go = mob(name, ru, en, 0.9f);
        MobWarriorScript warrior = go.AddComponent<MobWarriorScript>();
        warrior.attackSpeed = attackSpeed;
        warrior.timeInShield = timeInShield;
        warrior.shieldReload = shieldReload;
        return go;
    }

    static GameObject mobMage(string name, string ru, string en, bool attacker)
    {
        GameObject go = mob(name, ru, en, 5);
        MobMageScript mage = go.AddComponent<MobMageScript>();
        mage.isAttacker = attacker;
        // Every mage has a cast reload of 12; isAttacker separates the Wizard from the Healer.
        mage.castReloadTime = 12;
        return go;
    }

    static GameObject enemyUnit(string name, float speed, int reward, float reach)
    {
        GameObject go = person(name);
        EnemyPerson enemy = go.AddComponent<EnemyPerson>();
        enemy.speed = speed;
        enemy.reward = reward;
        enemy.distanceToEnemy = reach;
        // Enemies see 16 wide, less than the 20 of the hero's mobs.
        sight(go, "EnemyEyes", 16).AddComponent<EnemyEyesScrypt>();
        return go;
    }

    static GameObject enemyWarrior(string name, float attackSpeed)
    {
        // Enemy warriors walk at 0.4, give 5 and strike within 1.5.
        GameObject go = enemyUnit(name, 0.4f, 5, 1.5f);
        go.AddComponent<EnemyMeleeScript>().attackSpeed = attackSpeed;
        return go;
    }

    static GameObject enemyArcher(string name, int accuracy)
    {
        // Enemy archers share the walk of 0.4 and the reward of 5, with reach 6, reload 3 and
        // prepare 1; only accuracy differs between them.
        GameObject go = enemyUnit(name, 0.4f, 5, 6);
        EnemyArcher archer = go.AddComponent<EnemyArcher>();
        archer.reloadTime = 3;
        archer.prepareTime = 1;
        archer.accuracy = accuracy;
        return go;
    }

    static GameObject enemyBuilding(string name, int hp, int reward, float width)
    {
        GameObject go = sprite(prefab(name));
        EnemyPerson enemy = go.AddComponent<EnemyPerson>();
        enemy.isBuilding = true;
        enemy.hp = hp;
        enemy.reward = reward;
        go.AddComponent<AudioSource>();
        // A static body keeps enemy buildings in place while their solid box still blocks.
        go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        box(go, width, false);
        return go;
    }

    static EnemySpawn spawner(GameObject go, params GameObject[] enemys)
    {
        EnemySpawn spawn = go.AddComponent<EnemySpawn>();
        spawn.enemys = enemys;
        // Every spawner gets a timeToSpawn of 90.
        spawn.timeToSpawn = 90;
        return spawn;
    }
}

/// <summary>The scene's pointer-down and pointer-up entries, as Unity's EventTrigger holds them.</summary>
public class HoldTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Created inline, so hold can add listeners right after AddComponent.
    /// </summary>
    public UnityEvent down = new UnityEvent();
    public UnityEvent up = new UnityEvent();

    public void OnPointerDown(PointerEventData eventData)
    {
        down.Invoke();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        up.Invoke();
    }
}
