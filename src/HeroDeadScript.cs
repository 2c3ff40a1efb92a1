/*
 * A death panel freezes game time on Start and offers two ways out. Each isRess call relabels the
 * panel in the current language; the first call only records that a resurrection was offered, and
 * the second ends the game. ressurectButtonClicked hides the panel, restores time, shows an ad,
 * moves the hero to x 5 and revives it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HeroDeadScript : MonoBehaviour
{
	private bool isRessurected;

	private void Start()
	{
		// A time scale of 0 freezes physics and timed updates; only the resurrect path shown here
		// sets it back to 1.
		Time.timeScale = 0;
	}

	public void isRess()
	{
		
		if(isRessurected)
		{
			newGameButtonClicked();
		}
		else
		{
			isRessurected = true;
		}
		
		if(GameObject.Find("Main Camera").GetComponent<Game>().getLanguage().Equals("ru"))
		{
			GameObject.Find("PurchaseInfo/HeroDead/Text").GetComponent<Text>().text = "Герой умер";
			GameObject.Find("PurchaseInfo/HeroDead/Ressurect/Text").GetComponent<Text>().text = "Возродить";
			GameObject.Find("PurchaseInfo/HeroDead/NewGame/Text").GetComponent<Text>().text = "Новая игра";
		}
		else
		{
			GameObject.Find("PurchaseInfo/HeroDead/Text").GetComponent<Text>().text = "Hero dead";
			GameObject.Find("PurchaseInfo/HeroDead/Ressurect/Text").GetComponent<Text>().text = "Ressurect";
			GameObject.Find("PurchaseInfo/HeroDead/NewGame/Text").GetComponent<Text>().text = "New Game";
		}
		
	}

	public void ressurectButtonClicked()
	{
		gameObject.SetActive(false);
		Time.timeScale = 1;
		GameObject.Find("Main Camera").GetComponent<AdsScript>().showAds();
		GameObject mainHero = FindObjectOfType<MainHeroScript>().gameObject;
		// The hero keeps its height and only x is reset to 5.
		mainHero.transform.position = new Vector2(5, mainHero.transform.position.y);
		mainHero.GetComponent<HeroScript>().ressurect();
	}
	public void newGameButtonClicked()
	{
		// Passes the same reason string that Chatting.getDialog checks for.
		GameObject.Find("Main Camera").GetComponent<Game>().end("mainhero_dead");
	}
}
