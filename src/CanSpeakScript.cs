/*
 * Gives a character random speech lines. saySomething picks a pool by the type field, "katya" or
 * "mob", and by the language from Game.getLanguage(), "ru" or "en". With some chance it then
 * passes one random line to the scene's SpeachScript, with this GameObject as the speaker. Any
 * other type says nothing. The Game component is taken from the object named "Main Camera" and
 * looked up again each frame while it is missing.
 */
using UnityEngine;

public class CanSpeakScript : MonoBehaviour {

    public string type = "mob";
    SpeachScript speachScript;
    Game game;

    // Use this for initialization
    void Start () {
        speachScript = FindObjectOfType<SpeachScript>();
        game = GameObject.Find("Main Camera").GetComponent<Game>();
    }

    // Update is called once per frame
    void Update () {
        // Keeps retrying while the lookup in Start came back empty, since saySomething uses game
        // without a check.
        if (!game)
        {
            game = GameObject.Find("Main Camera").GetComponent<Game>();
        }
    }

    public void saySomething()
    {
        if (type.Equals("katya"))
        {
            katyaSpeahes();
        }
        if (type.Equals("mob"))
        {
            mobSpeahes();
        }
    }

    void katyaSpeahes()
    {
        string[] mes = new string[0];
        // Language is read again on every call, so a change in Game takes effect on the next line
        // spoken.
        if (game.getLanguage().Equals("ru"))
        {
            mes = new string[]{
            "брехня!", "как-то все однообразно", "ферма без фермеров?", "хватит тут ходить!",
            "так себе история", "ты мне не нравишься", "Готлав, иди сюда!", "что мы тут делаем?",
            "хороший денек", "ну привет", "что ты тут ходишь?", "ни денег, ни защиты"
        };
        }
        // The English pool is shorter than the Russian one; the index below is drawn from
        // whichever array was chosen, so the lengths need not match.
        if (game.getLanguage().Equals("en"))
        {
            mes = new string[]{
            "lies!", "Somehow everything is monotonous", "Farm without farmers?", "Stop here!",
            "I dont like you", "Gotlab, come here!", "What are we doing here?",
            "good day", "well, hello" , "no money, no defence"
            };
        }
        
        // Random.Range with ints excludes the upper bound and gives 0 to 99, so 70 of 100 values
        // pass: Katya speaks on about 70% of calls.
        if(Random.Range(0,100) < 70)
        {
            say(mes[Random.Range(0, mes.Length)]);
        }
    }

    void mobSpeahes()
    {
        string[] mes = new string[0];
        if (game.getLanguage().Equals("ru"))
        {
            // One line appears twice in this pool, so it is drawn twice as often as the others.
            mes = new string[] { "Лорд Сальери передаёт вам поклон", "Будьте любезны", "Человек выбирает, раб же подчиняется!", "Торт — ложь!",
            "Где мой рулет?", "Я никогда не просил об этом", "Когда-то и меня вела дорога приключений","Сделай бочку!",
            "Проснитесь и пойте, мой Лорд", "Стой, где стоишь, преступное отродье!", "Опасно идти одному! Возьми это!", "Астрологи объявили неделю войны!",
            "Все ваши лагерь есть принадлежит нас!", "Нужно больше золота", "Прикончи его!", "Твоя принцесса в другом замке",
            "Война. Война никогда не меняется!", "Змея! Змея!", "Хадукен!", "Пора драть задницы и пить эль, но эль у меня закончился!",
            "Да пребудет с тобой Сила", "Обожаю запах напалма по утрам", "Я вижу мёртвых людей", "Поздоровайся с моим маленьким другом!",
            "Моя прелесть!", "Ты не пройдешь!", "Зима близко", "Сделай бочку!",
            "Никто не совершенен, кроме меня", "Кажется, дождик собирается", "Танцуют все!", "Ребята, давайте жить дружно",
            "Я требую продолжения банкета"
        };
        }
        if (game.getLanguage().Equals("en"))
        {
            mes = new string[] { "Lord Salieri sends his regards", "Would you kindly", "A man chooses, a slave obeys!", "The cake is a lie!",
            "I never asked for this", "I used to be an adventurer like you", "Do a barrel roll!", "Rise and shine, my Lord!",
            "Stop right there, criminal scum!", "It’s dangerous to go alone! Take this!", "Astrologers proclaim week of war!", "All your base are belong to us!",
            "You require more minerals", "Finish him!", "Your Princess is in another castle", "War never changes" ,
            "Hadouken!", "It's time to kick ass and drink ale, and I'm all out of ale", "War has changed", "May the Force be with you!",
            "I love the smell of napalm in the morning!", "If you build it, they will come", "I see dead people",
            "It’s alive! It’s alive!", "Say 'hello' to my little friend!", "My precious!", "You Shall Not Pass!",
            "Why so serious?", "Winter Is Coming!"
            };
        }
        // Same draw as for Katya, but only 40 of 100 values pass, so mobs speak on about 40% of
        // calls.
        if (Random.Range(0, 100) < 40)
        {
            say(mes[Random.Range(0, mes.Length)]);
        }
    }

    void say(string text)
    {
        speachScript.say(this.gameObject, text);
    }

}
