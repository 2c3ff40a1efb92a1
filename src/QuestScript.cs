/*
 * Runs a linear quest chain told through a dialog box and a progress label. Start builds the
 * ordered quest list in the game's language, drops the quests before the one named in save data,
 * then makes the head of the list the current quest, mainQuest, and removes it from the list. Game
 * events report a quest name through updateQuest, and matching reports raise the count, refresh
 * the label and flag the question animator once the target is met. Talking to the quest giver then
 * pays the reward and advances, or replays the dialog if the target is not met. changeLangauge
 * rebuilds the list in the new language and keeps the current quest's place and count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class QuestScript : MonoBehaviour
{
    /// <summary>
    /// Dialog box whose child "Text" receives the typed quest text; Start replaces any assigned
    /// object with the child named "Dialog".
    /// </summary>
    public GameObject dialog;
    /// <summary>
    /// Progress label with a Text component; Start replaces it with the child named "Quest".
    /// </summary>
    public GameObject quest;
    private Game game;
    /// <summary>
    /// Animator of the quest giver's question mark; its "Ready" bool is true while the current
    /// quest's target is met.
    /// </summary>
    private Animator questionAnim;
    /// <summary>
    /// Quest in progress; it is no longer held in questList.
    /// </summary>
    public Quest mainQuest;
    /// <summary>
    /// Quests still ahead of mainQuest, in play order; index 0 is the next one newQuest takes.
    /// </summary>
    private List<Quest> questList = new List<Quest>();
    /// <summary>
    /// Handle of the running typing coroutine, kept so openDialog and showAllText can stop it.
    /// </summary>
    private Coroutine typing;

    /// <summary>
    /// Plain data for one quest step; count starts at zero and counts matching events toward
    /// countNeed.
    /// </summary>
    public class Quest
    {
        public string nameQuest;
        public string textQuest;
        public string shortInfo;
        public int count;
        public int countNeed;
        public int reward;
        /// <summary>
        /// Number passed to LearnScript.openText when the dialog closes; 0 opens no learn screen.
        /// </summary>
        public int learnScreen;

        public Quest(int rewards, int learn, string nameQ, string shortI, int need, string textQ)
        {
            learnScreen = learn;
            reward = rewards;
            nameQuest = nameQ;
            textQuest = textQ;
            shortInfo = shortI;
            countNeed = need;
        }
    }
	// Use this for initialization
	void Start () {
        // Game is looked up before fillQuestList because fillTexts reads its language.
        game = GameObject.Find("Main Camera").GetComponent<Game>();
        dialog = transform.Find("Dialog").gameObject;
        quest = transform.Find("Quest").gameObject;
        // Called before any quest is chosen, so mainQuest is still null and no learn screen opens.
        closeDialog();
        closeQuset();
        fillQuestList();
        // questionAnim must be set before newQuest, which resets its Ready flag.
        questionAnim = GameObject.Find("Gotlaf/question").GetComponent<Animator>();
        newQuest();
    }
	
    private void fillTexts()
    {
        // Rebuilds the chain of 14 quests from scratch, so a second call never duplicates entries.
        // The order of the Add calls is the play order, and nameQuest is the same in both
        // languages, so it serves as the key for event reports and save data.
        questList.Clear();
        // Any language other than "ru" gets the English texts.
        if (game.getLanguage().Equals("ru"))
        {
            questList.Add(new Quest(20, 1, "gotlaf", "Найти Готлаба", 1, "Ух, наконец-то вы приехали, милорд! Не думал что мое письмо дойдет. Мне надо кое о чем с вами поговорить, если вас не затруднит, найдите меня."));
            questList.Add(new Quest(20, 3, "shield", "Прикрыться щитом", 1, "Надеюсь, вы, милорд, хороши. Покажите как вы можете ударить и прикрыться щитом, нажав на правую нижнюю кнопку, а потом зажав ее."));
            questList.Add(new Quest(20, 0, "cargo", "Найдено повозок", 1, "Великолепно! Но у нас есть проблема, кто-то грабит наши караваны! Мы боимся сами искать, если вас не затруднит, найдите разграбленную повозку"));
            questList.Add(new Quest(20, 4, "house", "Построить стрельбище или казарму", 1, "Это наверняка бандиты, милорд! Одни мы не справимся! Постройте стрельбище или казарму, милорд!"));
            questList.Add(new Quest(20, 0, "mobs", "Создать бойцов", 5, "Спасибо, милорд, вы просто великолепны! А теперь в этом здании создайте несколько бойцов. Если будет не хватать на постройку, можете взять из замка слева."));
            questList.Add(new Quest(30, 0, "farm", "Построить ферму", 1, "Стало намного спокойней! Не могли бы вы построить ферму, нам еда, а вам денюжка в казну."));
            questList.Add(new Quest(50, 0, "moose", "Лосей убито", 5, "Милорд, надо узнать что случилось c той повозкой, но нам мешают дикие животные. Избавьтесь от них, пожалуйста!"));
            questList.Add(new Quest(50, 5, "enemyPerson", "Убито бандитов", 10, "Милорд, это точно были бандиты! Надо их наказать! Убедитесь что у вас есть бойцы, и отправьте их вперед, нажав на флажок снизу."));
            questList.Add(new Quest(50, 0, "mageHouse", "Построить библиотеку", 1, "Милорд, наши люди просто так гибнут, нам нужен лекарь. Постройте библиотеку."));
            questList.Add(new Quest(50, 6, "mage", "Нанять лекарей", 3, "Вы самый талантливый человек, которого я когда-либо видел! Теперь наймите несколько лекарей."));
            questList.Add(new Quest(50, 0, "enemyBuilding", "Уничтожить вражеские здания", 5, "Похоже проблема сама собой не решится, милорд. Найдите и уничтожьте несколько вражеских зданий."));
            questList.Add(new Quest(50, 0, "lvlUpMob", "Улучшены воины", 5, "Ваши воины сами по себе повышают свои навыки. Грамотно посылайте их в бой, и следите чтобы они выживали, тогда они повысят свой уровень."));
            questList.Add(new Quest(50, 0, "lvlUpHouse", "Улучшены здания", 3, "Воины это дело временное, а вот здания, они навсегда. Улучшите несколько зданий."));
            questList.Add(new Quest(0, 0, "enemyMain", "Уничтожить вражеский замок", 1, "Огромное спасибо! Но чтобы окончательно покончить с этой заразой, мы должны нанести удар в самое сердце. Дойдите до конца. И разрушьте вражеский замок!"));
        }
        else
        {
            questList.Add(new Quest(20, 1, "gotlaf", "Find Gotlab", 1, "Finally you’ve arrived, sir! I haven’t even thought my letter would arrive. I need to talk to you about something. If it doesn’t bother you – find me!."));
            questList.Add(new Quest(20, 3, "shield", "To cover up with the shield", 1, "I hope you’re good, sir. Show us how you can hit and cover up with the shield – press the right low button, then hold it."));
            questList.Add(new Quest(20, 0, "cargo", "The cart is found", 1, "Wonderful! But we have a problem – someone’s robbing our caravans! We are afraid to search ourselves. If it doesn’t bother you, find the robbed cart."));
            questList.Add(new Quest(20, 4, "house", "Build the shooting range or barracks", 1, "These are definitely gangsters, sir! We can’t handle this ourselves! Build the shooting range or barracks, sir!"));
            questList.Add(new Quest(20, 0, "mobs", "Create the warriors", 5, "Thank you, sir! You are outrageous! Now create in this building few warriors. If you don’t have enough, you can get some from the castle on the left side."));
            questList.Add(new Quest(30, 0, "farm", "Build the farm", 1, "It’s getting calm here! We wish you could build the farm – we get the food, you get the money."));
            questList.Add(new Quest(50, 0, "moose", "Murdered elks", 5, "Sir, we need to find out what has happened to the cart, but wild animals stand in our way. Get rid of them!"));
            questList.Add(new Quest(50, 5, "enemyPerson", "Murdered gangsters", 10, "Sir, those definitely were the gangsters! They need to be punished! Make sure you have enough warriors and attack, pressing the flag at the bottom."));
            questList.Add(new Quest(50, 0, "mageHouse", "Build the library", 1, "Sir, our people die all the time! We need a healer. Build a library."));
            questList.Add(new Quest(50, 6, "mage", "Hire the healers", 3, "You are the most talented person I’ve ever met! Hire few healers for us."));
            questList.Add(new Quest(50, 0, "enemyBuilding", "Destroy enemies’ buildings", 5, "Seems like the problem isn’t going to disappear by itself, sir. Find and destroy few enemies’ buildings."));
            questList.Add(new Quest(50, 0, "lvlUpMob", "The mobs are improved", 5, "Your warriors improve their skills by themselves. Make them fight and make sure they survive, then they will raise their levels."));
            questList.Add(new Quest(50, 0, "lvlUpHouse", "The buildings are improved", 3, "Warriors are the question of the time, but the buildings are forever. Improve your buildings."));
            questList.Add(new Quest(0, 0, "enemyMain", "Destroy enemies’ castle", 1, "Thank you so much! To end up with this crap forever, we must shot straight in the heart. Make it up to the end. Destroy enemies’ castle!"));
        }
    }

    public void changeLangauge()
    {
        fillTexts();
        // The copy fixes the loop bound, since questList shrinks inside the loop.
        List<Quest> temp = new List<Quest>(questList);
        Debug.Log("Temp size=" + temp.Count + " list size=" + questList.Count);
        // Drops leading entries from the fresh list until the head has mainQuest's name; with
        // mainQuest "farm", sixth in the chain, five entries go and "farm" is left at the head.
        for (int i = 0; i < temp.Count; i++)
        {
            Quest curr = temp[i];
            if (!curr.nameQuest.Equals(mainQuest.nameQuest)){
                questList.RemoveAt(0);
            } else {
                break;
            }
        }
        Debug.Log("Temp size=" + temp.Count + " list size=" + questList.Count);
        // The new-language object replaces mainQuest, so its progress is carried across.
        int c = mainQuest.count;
        mainQuest = questList[0];
        mainQuest.count = c;
        // The label keeps the progress, clamped to "need/need" as changeInfoQuest draws it.
        quest.GetComponent<Text>().text = mainQuest.shortInfo + " (" + (c < mainQuest.countNeed ? c : mainQuest.countNeed) + "/" + mainQuest.countNeed + ")";
        // Removing the head restores the rule that questList holds only the quests after
        // mainQuest; in the "farm" example 8 remain.
        questList.RemoveAt(0);
    }

    private void fillQuestList()
    {
        fillTexts();
        if (GameObject.Find("Main Camera").GetComponent<Game>().getSaveData() != null){
            string qname = GameObject.Find("Main Camera").GetComponent<Game>().getSaveData().quest;
            // k stays -1 when the saved name matches no quest, so the second loop removes nothing
            // and play starts from the first quest.
            int k = -1;
            for (int i = 0; i < questList.Count; i++)
            {
                Quest curr = questList[i];
                if (curr.nameQuest.Equals(qname))
                {
                    k = i;
                    break;
                }
            }
            // Removing k heads leaves the saved quest first; a save at "moose" (index 6) removes
            // six, and newQuest then resumes at "moose" with count zero.
            for (int i = 0; i < k; i++)
            {
                questList.RemoveAt(0);
            }
        }
    }

    private void newQuest()
    {
        // With no quests left nothing changes, and the last quest stays current.
        if (questList.Count>0) {
            // Clears the ready flag left by the previous quest.
            questionAnim.SetBool("Ready", false);
            mainQuest = questList[0];
            openDialog();
            openQuest();
            questList.RemoveAt(0);
            // The area under "UIInfo/Quest" stays hidden during the first quest, "gotlaf", and is
            // shown for every later one.
            if (mainQuest.nameQuest.Equals("gotlaf"))
            {
                GameObject.Find("UIInfo/Quest").gameObject.SetActive(false);
            }
            else
            {
                GameObject.Find("UIInfo/Quest").gameObject.SetActive(true);
            }
        }
    }

    public void updateQuest(string type)
    {
        // Reports arriving before a quest is chosen or with a null type are ignored, and reports
        // naming another quest do not count.
        if ((type != null) && (mainQuest != null)) {
            if (type.Equals(mainQuest.nameQuest))
            {
                changeInfoQuest();
            }
        }
    }

    public void gotlafInteracted()
    {
        // Handing in pays the reward as money tied to the hero's x position, then moves on;
        // otherwise the quest text is typed again as a reminder.
        if (mainQuest.count >= mainQuest.countNeed)
        {
            GameObject.Find("UI/Money").GetComponent<Money>().changeMoney(mainQuest.reward, GameObject.Find("HeroMain").transform.position.x);
            newQuest();
        }
        else
        {
            openDialog();
        }
    }

    public void closeDialog()
    {
        dialog.SetActive(false);
        // Closing the dialog of a quest with a learnScreen number opens that learn screen, for
        // example "shield" opens screen 3.
        if ((mainQuest != null) && (mainQuest.learnScreen > 0)) {
            GameObject.Find("PurchaseInfo").GetComponent<LearnScript>().openText(mainQuest.learnScreen);
        }
    }

    public void openDialog()
    {
        dialog.SetActive(true);
        // A typing run that is already going is stopped, so two runs never type into one text.
        if (typing != null)
        {
            StopCoroutine(typing);
        }
        typing = StartCoroutine(lineText());
    }

    IEnumerator lineText()
    {
        string text = mainQuest.textQuest;
        dialog.transform.Find("Text").GetComponent<Text>().text = string.Empty;
        // Adds one character every 0.05 s, so a 100-character text takes about 5 s; the loop ends
        // early once the dialog is hidden.
        for (int i = 0; i < text.Length; i++)
        {
            dialog.transform.Find("Text").GetComponent<Text>().text += text[i];
            yield return new WaitForSeconds(0.05f);
            if (!dialog.activeSelf)
            {
                break;
            }
        }
    }

    public void showAllText()
    {
        // Only the typing run stops; the label pulse goes on.
        if (typing != null)
        {
            StopCoroutine(typing);
        }
        // Shows the whole text at once for a player who does not wait for the typing.
        dialog.transform.Find("Text").GetComponent<Text>().text = mainQuest.textQuest;
    }

    public void openQuest()
    {
        quest.SetActive(true);
        // The shown count is 0 whatever mainQuest.count holds; changeInfoQuest writes the real
        // count on the next matching event.
        quest.GetComponent<Text>().text = mainQuest.shortInfo + " (0/" + mainQuest.countNeed + ")";
    }

    public void closeQuset()
    {
        quest.SetActive(false);
    }

    public void changeInfoQuest()
    {
        // Starts the label pulse before counting.
        StartCoroutine(updateQuest());
        mainQuest.count++;
        // Once the target is met the label is clamped, so with countNeed 5 a sixth report still
        // shows "(5/5)", and the question mark is flagged ready for hand-in.
        if (mainQuest.count >= mainQuest.countNeed)
        {
            quest.GetComponent<Text>().text = mainQuest.shortInfo + " (" + mainQuest.countNeed + "/" + mainQuest.countNeed + ")";
            questionAnim.SetBool("Ready", true);
        } else {
            quest.GetComponent<Text>().text = mainQuest.shortInfo + " (" + mainQuest.count + "/" + mainQuest.countNeed + ")";
        }
    }

    /// <summary>
    /// Pulses the label: it turns pale yellow (blue 0.7) and 7% wider, then every 0.04 s blue rises
    /// by 0.03 and width falls by 0.01 until both are back near normal, about ten steps or 0.4 s.
    /// </summary>
    IEnumerator updateQuest()
    {
        quest.GetComponent<Text>().color = new Color(1, 1, 0.7f);
        quest.GetComponent<Text>().transform.localScale = new Vector2(1.07f, 1);
        // Each property stops changing once it is done, and the loop runs until both are.
        while (quest.GetComponent<Text>().color.b < 0.98f || quest.GetComponent<Text>().transform.localScale.x > 1)
        {
            if (quest.GetComponent<Text>().color.b < 0.98f)
            {
                quest.GetComponent<Text>().color = new Color(1, 1, quest.GetComponent<Text>().color.b + 0.03f);
            }
            if (quest.GetComponent<Text>().transform.localScale.x > 1)
            {
                quest.GetComponent<Text>().transform.localScale = new Vector2(quest.GetComponent<Text>().transform.localScale.x - 0.01f, 1);
            }
            yield return new WaitForSeconds(0.04f);
        }
    }

    void FixedUpdate () {
        // Retries the Game lookup while it is missing.
        if (game == null)
        {
            game = GameObject.Find("Main Camera").GetComponent<Game>();
        }
    }
}
