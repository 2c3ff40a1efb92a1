/*
 * Plays a scripted exchange between two speakers and then loads the "main" scene. When
 * chattingScene is set, Start asks getDialog for lines chosen by the reason and language reported
 * by Game. The dialog coroutine then speaks them one at a time, waiting longer for longer phrases,
 * and at the end shows the logo and starts the asynchronous load. skip stops that coroutine and
 * reaches the same ending at once. getDialog also decides whether the saved game is kept or
 * deleted.
 */
using System.Collections.Generic;
using System.Collections;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Chatting : MonoBehaviour
{
	public SayPhraseTalking goltaf;
	public SayPhraseTalking katya;
	public bool chattingScene;
	public GameObject logo;
	private Game game;

	/// <summary>
	/// Pairs a speaker with one line; the dialog coroutine calls speak and then waits for speakTime
	/// plus a fixed gap.
	/// </summary>
	public class Say
	{
		private SayPhraseTalking whoSay;
		private string phrase;

		public Say(SayPhraseTalking personSay, string text)
		{
			whoSay = personSay;
			phrase = text;
		}

		public float speakTime()
		{
			// Reading speed is 11 characters per second, so a 22-character phrase gives 2 seconds,
			// and the coroutine waits 3.5 seconds in total.
			return phrase.Length / 11f;
		}

		public void speak()
		{
			whoSay.say(phrase);
		}
	}

	// Use this for initialization
	void Start ()
	{
		// The logo stays hidden until the scene load begins; both the normal end and skip reveal
		// it.
		logo.SetActive(false);
		// game must be set before getDialog runs, because getDialog reads the language from this
		// field.
		game = GetComponent<Game>();
		if (chattingScene)
			StartCoroutine(dialog(getDialog()));
	}

	void FixedUpdate ()
	{
		// Fetches Game again on later steps if it was missing at Start.
		if(!game)
			game = GetComponent<Game>();
	}

	public void skip()
	{
		// Stopping the coroutine first keeps the dialog from reaching its own end and loading
		// "main" a second time.
		StopAllCoroutines();
		logo.SetActive(true);
		SceneManager.LoadSceneAsync("main");
	}

	IEnumerator dialog(List<Say> chat)
	{
		// One second of silence before the first line.
		yield return new WaitForSeconds(1f);
		foreach(Say say in chat)
		{
			say.speak();
			yield return new WaitForSeconds(1.5f + say.speakTime());
		}
		logo.SetActive(true);
		SceneManager.LoadSceneAsync("main");
	}

	private List<Say> getDialog()
	{	
		string reason = GetComponent<Game>().getReason();
		// The save survives only when save data exists and the reason is first_game; the reason
		// then becomes load_game so the resume exchange plays. Every other case, such as castle or
		// mainhero_dead, deletes the "Save" key from PlayerPrefs and clears Game's save data, so
		// the story starts fresh.
		if (GetComponent<Game>().getSaveData() != null && GetComponent<Game>().getReason().Equals("first_game"))
		{
			reason = "load_game";
		}
		else
		{
			PlayerPrefs.DeleteKey("Save");		
			GetComponent<Game>().clearSaveData();
		}
		
		List<Say> says = new List<Say>();

		
		if(game.getLanguage().Equals("ru"))
		{
			// The continue button's label follows the same language choice as the lines.
			GameObject.Find("UIInfo/Button/Text").GetComponent<Text>().text = "Продолжить";

			// first_game, castle, new_game and enemy_castle form one else-if chain, while
			// mainhero_dead and load_game are separate ifs; since reason holds a single value, at
			// most one block adds lines. An unrecognised reason leaves the list empty, so dialog
			// waits one second and loads "main" straight away.
			if (reason.Equals("first_game"))
			{
				says.Add(new Say(katya, "Говорят, у тебя много историй из молодости"));
				says.Add(new Say(goltaf, "Еще каких! Хочешь услышать одну?"));
				says.Add(new Say(katya, "Ну давай"));
				says.Add(new Say(goltaf, "Помнишь много лет назад проблему с разбойниками?"));
				says.Add(new Say(goltaf, "И о славном герое, который очистил наши земли от этой напасти?"));
				says.Add(new Say(katya, "Неа"));
				says.Add(new Say(katya, "Дай угадаю, это был ты?"));
				says.Add(new Say(goltaf, "Ну не совсем"));
				says.Add(new Say(goltaf, "Но будь уверена, в этой истории у меня была самая центральная роль"));
				says.Add(new Say(katya, "Я не сомневаюсь"));
				says.Add(new Say(goltaf, "Приехал к нам молодой, я ему такой"));
				says.Add(new Say(goltaf, "Эй щенок! Ко мне!"));
			}
			else if (reason.Equals("castle"))
			{
				says.Add(new Say(katya, "Брехня!"));
				says.Add(new Say(goltaf, "А что не так-то?!"));
				says.Add(new Say(katya, "Разбойники захватили ваш замок? Это твоя история?"));
				says.Add(new Say(goltaf, "Ты ничего не понимаешь в тактике!"));
				says.Add(new Say(goltaf, "Ну перепутал пару ньюансов"));
				says.Add(new Say(katya, "Разграбление замка это не ньюанс!"));
				says.Add(new Say(goltaf, "Ладно, с чего я там начинал?"));
				says.Add(new Say(katya, "С того что ты якобы называл щенком подданого короля"));
				says.Add(new Say(goltaf, "Ах, да"));
			}
			else if (reason.Equals("new_game"))
			{
				says.Add(new Say(katya, "И чего ты замолчал?"));
				says.Add(new Say(goltaf, "Чего-то я запутался"));
				says.Add(new Say(katya, "Такое бывает, когда придумываешь на ходу"));
				says.Add(new Say(katya, "В твоей истории все какие-то одинаковые"));
				says.Add(new Say(goltaf, "Ну вообще-то я один все при..."));
				says.Add(new Say(goltaf, "Вспоминаю"));
				says.Add(new Say(katya, "Жаль у меня нет возможности пропустить твои разговоры"));
				says.Add(new Say(goltaf, "Давай я, лучше, расскажу с начала"));	
			}
			else if (reason.Equals("enemy_castle"))
			{
				says.Add(new Say(katya, "Вот это была хорошая история!"));
				says.Add(new Say(goltaf, "А то!"));
				says.Add(new Say(katya, "А есть еще?"));
				says.Add(new Say(goltaf, "Конечно! У меня еще много абсолютно разных историй!"));	
				says.Add(new Say(katya, "Есть что-нибудь с драконами или осадами?"));
				says.Add(new Say(goltaf, "С ума сошла?!"));
				says.Add(new Say(goltaf, "Такого не бывает!"));
				says.Add(new Say(katya, "А магия бывает?"));
				says.Add(new Say(goltaf, "Разве нет?"));
				says.Add(new Say(katya, "Не знаю, это ты у нас по миру катался"));
				says.Add(new Say(goltaf, "Ладно, следующая история"));
			}
			// A separate if; only one block can match, so this adds lines just for mainhero_dead.
			if (reason.Equals("mainhero_dead"))
			{
				says.Add(new Say(katya, "Как это он умер?!"));
				says.Add(new Say(goltaf, "Да, неувязочка вышла"));
				says.Add(new Say(katya, "Так и что было дальше?"));
				says.Add(new Say(goltaf, "Нуу, жили они долго и счастливо"));
				says.Add(new Say(katya, "Кто, бандиты и лоси?"));
				says.Add(new Say(goltaf, "Не издевайся!"));
				says.Add(new Say(goltaf, "Давай начну с начала"));
				says.Add(new Say(katya, "Ну попробуй"));
			}

			// Reached when a saved game exists, because the reason was rewritten above from
			// first_game.
			if (reason.Equals("load_game"))
			{
				says.Add(new Say(goltaf, "Так на чем я там остановился?"));
				says.Add(new Say(katya, "Ну герой ходил туда сюда, не понимал что делать"));
				says.Add(new Say(goltaf, "Ааа, точно, так всегда бывает"));
				says.Add(new Say(goltaf, "Ну что, готова слушать дальше?"));
				says.Add(new Say(katya, "Придется"));
				says.Add(new Say(goltaf, "И так, в очередной раз поняв, что не хватает денег..."));
			}
		}
		else
		{
			// Every language other than "ru" gets the English lines, laid out in the same branches
			// as the Russian ones.
			GameObject.Find("UIInfo/Button/Text").GetComponent<Text>().text = "Continue";

			if (reason.Equals("first_game"))
			{
				says.Add(new Say(katya, "People say you have lots of stories from your adolescence"));
				says.Add(new Say(goltaf, "Hell yeah! Want to hear one of them?"));
				says.Add(new Say(katya, "Sure"));
				says.Add(new Say(goltaf, "Remember this problem with the gangsters, lots of years ago?"));
				says.Add(new Say(goltaf, "And about a great hero, who cleared up our lands from this crap?"));
				says.Add(new Say(katya, "Nah"));
				says.Add(new Say(katya, "Let me guess…that was you?"));
				says.Add(new Say(goltaf, "Well, not really"));
				says.Add(new Say(goltaf, "But, sure, I had the central role in this story"));
				says.Add(new Say(katya, "No doubts"));
				says.Add(new Say(goltaf, "A young man arrived, and I was like"));
				says.Add(new Say(goltaf, "Hey pup! Come here!"));
			}
			else if (reason.Equals("castle"))
			{
				says.Add(new Say(katya, "Bullshit!"));
				says.Add(new Say(goltaf, "What’s wrong?!"));
				says.Add(new Say(katya, "The gangsters conquered your castle? That’s your story?"));
				says.Add(new Say(goltaf, "You don’t understand anything in tactics!"));
				says.Add(new Say(goltaf, "Well, I’ve messed up some details.."));
				says.Add(new Say(katya, "Destroying the castle, it’s not a DETAIL!"));
				says.Add(new Say(goltaf, "OK, what did I start my story from?"));
				says.Add(new Say(katya, "From calling the king’s partial a pup"));
				says.Add(new Say(goltaf, "Ah, yeah"));
			}
			else if (reason.Equals("new_game"))
			{
				says.Add(new Say(katya, "Why are you silent?"));
				says.Add(new Say(goltaf, "I messed up"));
				says.Add(new Say(katya, "It happens, when you make up a story on the way"));
				says.Add(new Say(katya, "Everything in your stories is absolutely the same"));
				says.Add(new Say(goltaf, "Actually, I’m the only one who makes up..."));
				says.Add(new Say(goltaf, "Remembers"));
				says.Add(new Say(katya, "Unfortunately, I don’t have an opportunity to skip your talks"));
				says.Add(new Say(goltaf, "Let me tell you the story from the very beginning"));	
			}
			else if (reason.Equals("enemy_castle"))
			{
				says.Add(new Say(katya, "That was a good story!"));
				says.Add(new Say(goltaf, "Sure!"));
				says.Add(new Say(katya, "Any more stories?"));
				says.Add(new Say(goltaf, "Of course! I have tons of absolutely different stories!"));	
				says.Add(new Say(katya, "Anything with the dragons or sieges?"));
				says.Add(new Say(goltaf, "Are you crazy?!"));
				says.Add(new Say(goltaf, "This doesn’t happen!"));
				says.Add(new Say(katya, "Does magic happen?"));
				says.Add(new Say(goltaf, "Why not?"));
				says.Add(new Say(katya, "I have no idea – it’s you who travels the world"));
				says.Add(new Say(goltaf, "Alright – the next story"));
			}
			if (reason.Equals("mainhero_dead"))
			{
				says.Add(new Say(katya, "How could he die?!"));
				says.Add(new Say(goltaf, "Yeah…Didn’t get it"));
				says.Add(new Say(katya, "What happened next?"));
				says.Add(new Say(goltaf, "Well…they lived a long and happy life"));
				says.Add(new Say(katya, "Who, gangsters and elks?"));
				says.Add(new Say(goltaf, "Don’t make fun of me!"));
				says.Add(new Say(goltaf, "Let me start from the very beginning"));
				// Unlike the Russian version, the English mainhero_dead exchange ends on a line
				// from goltaf rather than katya.
				says.Add(new Say(goltaf, "So…"));
			}

			if (reason.Equals("load_game"))
			{
				says.Add(new Say(goltaf, "So, what did I end up on?"));
				says.Add(new Say(katya, "Well, the hero was walking all around, he didn't know what to do"));
				says.Add(new Say(goltaf, "Yeah! Exactly! It always happens"));
				says.Add(new Say(goltaf, "So, are you ready to keep listening?"));
				says.Add(new Say(katya, "I have to"));
				says.Add(new Say(goltaf, "So, he understood he didn't have enough money again..."));
			}
		}

		// The list order is the speaking order; dialog walks it from first to last.
		return says;
	}
}
