/*
 * Plays through quests, saving, language choice, NPCs, sounds, the pause menu and ads, reading UI
 * texts by object path. Play.main starts an ordinary round, while Play.fresh, Play.restart and
 * Play.startFrom start one under a given language or saved quest, and Engine.ActiveScene and
 * Game.gameReason show which scene and ending the game has reached. The helpers at the bottom act
 * on the current round, so they are called only after one has started.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests
{
    [Fact]
    public void gotlafsQuestTypesItsTextPaysTheRewardAndGivesTheShieldQuest()
    {
        Play.main();
        QuestScript quest = Play.find<QuestScript>("UIInfo");
        // Read before any time passes, so the partly typed dialog can be compared with the full
        // text.
        string text = quest.mainQuest.textQuest;
        Play.run("wait 1");
        Assert.Equal("gotlaf", quest.mainQuest.nameQuest);
        Assert.StartsWith("Finally", Play.text("UIInfo/Dialog/Text"));
        // One second in, the dialog shows only a prefix of the text and the quest line is still
        // hidden.
        Assert.True(Play.text("UIInfo/Dialog/Text").Length < text.Length);
        Assert.False(Play.find("UIInfo").transform.Find("Quest").gameObject.activeSelf);
        Play.run("click UIInfo/Dialog");
        Assert.Equal(text, Play.text("UIInfo/Dialog/Text"));
        Play.run("click UIInfo/Dialog/Close", "wait 0.1");
        Assert.Null(Play.find("UIInfo/Dialog"));
        Assert.NotNull(Play.find("PurchaseInfo/Learn1"));
        talkToGotlaf();
        // Talking to Gotlaf finishes his quest: money reaches 120, shield becomes the quest and
        // its dialog opens.
        Assert.Equal(120, Play.find<Money>("UI/Money").count);
        Assert.Equal("shield", quest.mainQuest.nameQuest);
        Assert.Equal("To cover up with the shield (0/1)", Play.text("UIInfo/Quest"));
        Assert.NotNull(Play.find("UIInfo/Dialog"));
        Play.noErrors();
    }

    [Fact]
    public void aNewQuestTypedWhileTheLastIsStillTypingShowsOnlyItsOwnText()
    {
        Play.main();
        talkToGotlaf();
        // Twelve seconds lets the shield quest's text finish typing; the dialog must hold exactly
        // that text, with nothing left from Gotlaf's.
        Play.run("wait 12");
        Assert.Equal(Play.find<QuestScript>("UIInfo").mainQuest.textQuest, Play.text("UIInfo/Dialog/Text"));
        Play.noErrors();
    }

    [Fact]
    public void sentToTheBackgroundTheGameSavesAndTheNextStartResumesIt()
    {
        Play.main();
        talkToGotlaf();
        // The farm goes on the chosen foundation, and after 3.5 seconds the remaining foundations
        // are recorded.
        float farmX = build("Farm");
        Play.run("wait 3.5");
        float[] foundations = xs("Foundation");
        // pause is the step that sends the game to the background, where it saves; restart then
        // starts the game again.
        Play.run("pause");
        Play.restart();
        Play.run("wait 1.1");
        Assert.Equal("talk", Engine.ActiveScene);
        Assert.Equal("So, what did I end up on?", Play.text("Speach"));
        Play.run("click UIInfo/Button", "wait 0.1");
        Assert.Equal("main", Engine.ActiveScene);
        // 70 is Gotlaf's 120 less the 50-coin farm, so the saved money came back.
        Assert.Equal(70, Play.find<Money>("UI/Money").count);
        // Foundation and Farm positions must return exactly as they were before the pause.
        Assert.Equal(foundations, xs("Foundation"));
        Assert.Equal(new[] { farmX }, xs("Farm"));
        Assert.Equal("shield", Play.find<QuestScript>("UIInfo").mainQuest.nameQuest);
        Play.noErrors();
    }

    [Fact]
    public void languageFollowsTheSystemThenTheStoredChoiceAndTheMenu()
    {
        // No stored choice yet, so the Russian LANG decides the language.
        Play.fresh("ru_RU.UTF-8");
        Play.run("wait 1.1");
        Assert.Equal("Продолжить", Play.text("UIInfo/Button/Text"));
        Assert.Equal("Говорят, у тебя много историй из молодости", Play.text("Speach"));
        Host.quit();
        // An English LANG on the next start still gives Russian texts: the stored choice wins over
        // the system language.
        Play.restart("en_US.UTF-8");
        Play.run("wait 1.1");
        Assert.Equal("Продолжить", Play.text("UIInfo/Button/Text"));
        Play.run("click UIInfo/Button", "wait 0.1");
        talkToGotlaf();
        Assert.Equal("Прикрыться щитом (0/1)", Play.text("UIInfo/Quest"));
        Play.heroAt(foundation().transform.position.x);
        Play.run("click UI/Interact", "wait 0.1");
        Assert.Equal("Ферма", Play.text("UIBuilding/Items/Farm/icon/Name"));
        // The menu's English button changes every shown text at once, including the open building
        // panel and the quest line.
        Play.run("click UI/Pause", "click UIMenu/English", "click UIMenu/Continue", "wait 0.1");
        Assert.Equal("Farm", Play.text("UIBuilding/Items/Farm/icon/Name"));
        Assert.Equal("50 Coins", Play.text("UIBuilding/Items/Farm/icon/Cost"));
        Assert.Equal("To cover up with the shield (0/1)", Play.text("UIInfo/Quest"));
        Play.noErrors();
    }

    [Fact]
    public void npcsWanderKatyaSpeaksAndTheInfoLineNamesWhatTheHeroTouches()
    {
        Play.main();
        GameObject katya = Play.find("Katya");
        GameObject gotlaf = Play.find("Gotlaf");
        // Up to five waits of 10.5 seconds until Katya has left -1 or Gotlaf has left 6.
        for (int i = 0; i < 5 && katya.transform.position.x == -1 && gotlaf.transform.position.x == 6; i++)
        {
            Play.run("wait 10.5");
        }
        Assert.True(katya.transform.position.x != -1 || gotlaf.transform.position.x != 6);
        // The hero steps 10 units off Katya and back onto her, up to ten times, until she says
        // something.
        for (int i = 0; i < 10 && Play.text("Speach") == string.Empty; i++)
        {
            Play.heroAt(katya.transform.position.x + 10);
            Play.heroAt(katya.transform.position.x);
        }
        Assert.NotEqual(string.Empty, Play.text("Speach"));
        Assert.Equal(katya.transform.position.x, Play.find("Speach").transform.position.x, 1);
        Assert.Equal("Katya", Play.text("UIInfo/TextInfo"));
        Play.heroAt(foundation().transform.position.x);
        Assert.Equal("Foundation", Play.text("UIInfo/TextInfo"));
        float farmX = build("Farm");
        Play.run("wait 3.5");
        // The info line names what the hero touches, e.g. the built farm with its level and later
        // a warrior made at the hero's spot.
        Assert.Equal("Farm\n 1 lvl", Play.text("UIInfo/TextInfo"));
        Play.heroAt(farmX + 6);
        GameObject warrior = Play.find<FondGenScript>("FondGen").warrior[0];
        UnityEngine.Object.Instantiate(warrior, Play.find("HeroMain").transform.position, Quaternion.identity);
        Play.run("wait 0.1");
        Assert.Equal("Warrior\n1 lvl", Play.text("UIInfo/TextInfo"));
        Play.noErrors();
    }

    [Fact]
    public void musicPlaysAndCoinsBuildingAndHitsSound()
    {
        Play.main();
        AudioSource camera = Play.find<AudioSource>("Main Camera");
        // Sounds are checked by the names of the clips in each AudioSource's Playing.
        Assert.Contains(camera.Playing, clip => clip.name.StartsWith("music"));
        build("Farm");
        Assert.Contains(camera.Playing, clip => clip.name == "coins");
        Assert.Contains(Play.nearest<FarmScript>(foundation().transform.position.x).GetComponent<AudioSource>().Playing, clip => clip.name == "build");
        Transform hero = Play.find("HeroMain").transform;
        // A moose 1.5 units to the hero's left dies from one Attack within 0.4 seconds and plays
        // one of the two hit clips.
        GameObject moose = UnityEngine.Object.Instantiate(Play.find<FondGenScript>("FondGen").moosePrefab, new Vector2(hero.position.x - 1.5f, -1.5f), Quaternion.identity);
        Play.run("wait 0.1", "click UI/Attack", "wait 0.4");
        Assert.False(moose.GetComponent<EnemyPerson>().isAlive);
        Assert.Contains(moose.GetComponent<AudioSource>().Playing, clip => clip.name == "hit1" || clip.name == "hit2");
        Play.run("click UI/Pause");
        Assert.Contains(camera.Playing, clip => clip.name == "buttonClick");
        Play.noErrors();
    }

    [Fact]
    public void pauseFreezesTimeContinueResumesAboutOpensAndNewGameTalks()
    {
        Play.main();
        Game game = Play.find<Game>("Main Camera");
        Play.run("click UI/Pause");
        Assert.True(game.pause);
        Assert.Equal(0, Time.timeScale);
        // With timeScale 0, Time.time does not move through a one-second wait; after Continue it
        // moves on again.
        float time = Time.time;
        Play.run("wait 1");
        Assert.Equal(time, Time.time);
        GameObject about = Engine.Roots.First(root => root.name == "AboutPanel");
        Play.run("click UIMenu/About");
        Assert.True(about.activeSelf);
        Play.run("click AboutPanel");
        Assert.False(about.activeSelf);
        Play.run("click UIMenu/Continue", "wait 1");
        Assert.False(game.pause);
        Assert.Null(Play.find("UIMenu"));
        Assert.True(Time.time > time);
        // New Game goes to the talk scene, where Speach shows its own line.
        Play.run("click UI/Pause", "click UIMenu/NewGame", "wait 1.1");
        Assert.Equal("talk", Engine.ActiveScene);
        Assert.Equal("Why are you silent?", Play.text("Speach"));
        Play.noErrors();
    }

    [Fact]
    public void anAdShowsAtTheEndOfARoundButAWinAndOnRevival()
    {
        Play.main();
        const string ad = "Interstitial ad shown: ";
        Play.find<HeroScript>("HeroMain").damage();
        // 11.5 seconds after the death the HeroDead screen is there for the Ressurect click, which
        // shows an ad.
        Play.run("wait 11.5");
        Assert.Contains(ad, Play.printed(() => Play.run("click PurchaseInfo/HeroDead/Ressurect", "wait 1")));
        Assert.True(Play.find<HeroScript>("HeroMain").isAlive);
        Game game = Play.find<Game>("Main Camera");
        // Ending with enemy_castle shows no ad, and ending with castle does.
        Assert.DoesNotContain(ad, Play.printed(() => game.end("enemy_castle")));
        Assert.Contains(ad, Play.printed(() => game.end("castle")));
        Play.noErrors();
    }

    [Fact]
    public void theQuestChainResumesAtTheSavedQuestOrStartsOverForAnUnknownOne()
    {
        // A known saved quest such as farm resumes at 0 of 1; an unknown one such as slay the
        // dragon starts the chain over at gotlaf.
        Play.startFrom("farm");
        QuestScript quest = Play.find<QuestScript>("UIInfo");
        Assert.Equal("farm", quest.mainQuest.nameQuest);
        Assert.Equal("Build the farm (0/1)", Play.text("UIInfo/Quest"));
        Play.startFrom("slay the dragon");
        quest = Play.find<QuestScript>("UIInfo");
        Assert.Equal("gotlaf", quest.mainQuest.nameQuest);
        Play.noErrors();
    }

    [Fact]
    public void switchingLanguageKeepsTheQuestItsProgressAndWhatComesNext()
    {
        Play.startFrom("moose");
        QuestScript quest = Play.find<QuestScript>("UIInfo");
        // Two moose kills before switching to Russian must keep count 2 of 5 in the new text.
        quest.updateQuest("moose");
        quest.updateQuest("moose");
        Play.run("click UI/Pause", "click UIMenu/Russian", "click UIMenu/Continue", "wait 0.1");
        Assert.Equal("moose", quest.mainQuest.nameQuest);
        Assert.Equal(2, quest.mainQuest.count);
        Assert.Equal("Лосей убито (2/5)", Play.text("UIInfo/Quest"));
        // Three more kills reach 5 of 5, and talking to Gotlaf then moves on to enemyPerson at 0
        // of 10.
        for (int i = 0; i < 3; i++)
        {
            quest.updateQuest("moose");
        }
        Assert.Equal("Лосей убито (5/5)", Play.text("UIInfo/Quest"));
        talkToGotlaf();
        Assert.Equal("enemyPerson", quest.mainQuest.nameQuest);
        Assert.Equal("Убито бандитов (0/10)", Play.text("UIInfo/Quest"));
        Play.noErrors();
    }

    [Fact]
    public void loadReadsBackWhatSaveStored()
    {
        Play.main();
        float farmX = build("Farm");
        FondGenScript gen = Play.find<FondGenScript>("FondGen");
        UnityEngine.Object.Instantiate(gen.archer[0], new Vector2(20, -1.5f), Quaternion.identity);
        UnityEngine.Object.Instantiate(gen.warrior[0], new Vector2(-3, -1.5f), Quaternion.identity);
        Play.run("wait 3.5");
        Play.find<Money>("UI/Money").count = 77;
        Game game = Play.find<Game>("Main Camera");
        // saving gives the state to compare with; save and load then write it and read it back.
        SavingData state = game.saving();
        game.save();
        SavingData loaded = game.load();
        Assert.Equal(77, loaded.money);
        Assert.Equal(state.posXmainHero, loaded.posXmainHero);
        Assert.NotEqual(0, loaded.posXmainHero[1]);
        Assert.Equal(state.foundationX, loaded.foundationX);
        Assert.Equal(state.cargoX, loaded.cargoX);
        Assert.Equal("Farm 1 " + farmX, string.Join(";", loaded.houses.Select(h => h.type + " " + h.lvl + " " + h.posX)));
        // Only the warrior is a saved mob: within 3.5 seconds the mob archer at 20 has become the
        // hero archer, as a battle test shows.
        Assert.Equal("warrior 1", string.Join(";", loaded.mobs.Select(m => m.type + " " + m.lvl)));
        Assert.Equal(state.enemyInfos.Select(e => e.type + e.posX), loaded.enemyInfos.Select(e => e.type + e.posX));
        Assert.Contains(loaded.enemyInfos, e => e.type == "castle");
        Assert.Equal("gotlaf", loaded.quest);
        Play.noErrors();
    }

    [Fact]
    public void aRoundEndedForAnyOtherReasonThanAFirstStartDropsTheSave()
    {
        Play.main();
        Play.find<Money>("UI/Money").count = 33;
        Play.run("pause");
        Assert.True(PlayerPrefs.HasKey("Save"));
        // An end for castle removes the key and clears Game.saveData, so the next round starts
        // over with 100 coins and foundations, not the 33 that were saved.
        Play.find<Game>("Main Camera").end("castle");
        Play.run("wait 1.1");
        Assert.Equal("Bullshit!", Play.text("Speach"));
        Assert.False(PlayerPrefs.HasKey("Save"));
        Assert.Null(Game.saveData);
        Play.run("click UIInfo/Button", "wait 0.1");
        Assert.Equal(100, Play.find<Money>("UI/Money").count);
        Assert.NotEmpty(xs("Foundation"));
        Play.noErrors();
    }

    /// <summary>The leftmost foundation that the wandering NPCs are well clear of.</summary>
    static Interactable foundation()
    {
        // Foundations within 8 units of any NPC are left out and the leftmost of the rest is
        // taken; First throws if none is left.
        NPCScript[] npcs = UnityEngine.Object.FindObjectsOfType<NPCScript>();
        return UnityEngine.Object.FindObjectsOfType<Interactable>()
            .Where(i => i.type == "Foundation" && npcs.All(n => Math.Abs(n.transform.position.x - i.transform.position.x) > 8))
            .OrderBy(i => i.transform.position.x).First();
    }

    static float[] xs(string type)
    {
        return UnityEngine.Object.FindObjectsOfType<Interactable>().Where(i => i.type == type).Select(i => i.transform.position.x).OrderBy(x => x).ToArray();
    }

    /// <summary>From Gotlaf's left, clear of the first foundation.</summary>
    static void talkToGotlaf()
    {
        Play.heroAt(Play.find("Gotlaf").transform.position.x - 1);
        // The 0.1-second wait lets the talk finish before the caller checks the quest.
        Play.run("click UI/Interact", "wait 0.1");
    }

    /// <summary>Buys the item on that foundation and returns its x.</summary>
    static float build(string item)
    {
        // x is read before buying, while the spot is still a Foundation, which is the only type
        // foundation() looks at.
        float x = foundation().transform.position.x;
        Play.heroAt(x);
        Play.run("click UI/Interact", "wait 0.1", "click UIBuilding/Items/" + item);
        return x;
    }
}
