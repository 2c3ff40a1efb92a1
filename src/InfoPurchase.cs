/*
 * Shows a description panel for purchasable items: showInfo fills the Text inside InfoPanel with
 * the string getText returns for an index and reveals the panel, and closeInfo hides it again.
 * Start must run first, because it caches the panel and hides it; before that infoPanel is null.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoPurchase : MonoBehaviour {

	GameObject infoPanel;

	// Use this for initialization
	void Start () {
		// InfoPanel is found as a child of this object and hidden, so it appears only after
		// showInfo.
		infoPanel = transform.Find ("InfoPanel").gameObject;
		infoPanel.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void showInfo(int i){
		Debug.Log (infoPanel);
		infoPanel.transform.Find ("Text").GetComponent<Text> ().text = getText (i);
		infoPanel.SetActive (true);
	}
	public void closeInfo(){
		infoPanel.SetActive (false);
	}

	public string getText(int i){
		// Stays empty for any index outside 0 to 14, so showInfo then opens the panel with blank
		// text.
		string a = string.Empty;
		// The language comes from the Game component on the object named Main Camera; only "ru"
		// gives the Russian texts, and any other value gives the English ones.
		if (GameObject.Find("Main Camera").GetComponent<Game>().getLanguage().Equals("ru")) {
			// Each index stands for the same item in both switches, so a new entry needs a
			// matching case in each language.
			switch (i) {
			case 0:
				a="Накапливает монеты. Продает птичек.";
				break;
			case 1:
				a="Позволяет создавать лучниц.";
				break;
			case 2:
				a="Позволяет создавать воинов.";
				break;
			case 3:
				a="Позволяет создавать лекарей и чародеев.";
				break;
			case 4:
				a="Стреляет точно, но медленно.";
				break;
			case 5:
				a="Стреляет быстро, но не точно.";
				break;
			case 6:
				a="2 уровень: открывает Скорострела;\n3 уровень: Производимые персонажи получают 2й уровень.";
				break;
			case 7:
				a="Хорош в атаке.";
				break;
			case 8:
				a="Хорош в защите.";
				break;
			case 9:
				a="2 уровень: открывает Защитника;\n3 уровень: Производимые персонажи получают 2й уровень.";
				break;
			case 10:
				a="Воскрешает павших союзников.";
				break;
			case 11:
				a="Атакующий маг.";
				break;
			case 12:
				a="2 уровень: открывает Чародея;\n3 уровень: Производимые персонажи получают 2й уровень.";
				break;
			case 13:
				a="Птичка защищает вас от одного попадания.";
				break;
			case 14:
				a="Увеличивает максимум монет, хранимых на ферме. Увеличивает скорость получения монет.";
				break;
			}
		} else {
			switch (i) {
			case 0:
				a="Saving coins. Sells the birds.";
				break;
			case 1:
				a="Allows to create the archers.";
				break;
			case 2:
				a="Allows to create the warriors.";
				break;
			case 3:
				a="Allows to create healers and wizards.";
				break;
			case 4:
				a="Shots strictly, but slowly.";
				break;
			case 5:
				a="Shots fast, but not strictly.";
				break;
			case 6:
				a="Level 2: opens the Rapid-fire;\n Level 3: The characters get the second level.";
				break;
			case 7:
				a="Good at attacking.";
				break;
			case 8:
				a="Good at protection.";
				break;
			case 9:
				a="Level 2: opens the Defender ;\n Level 3: The characters get the second level.";
				break;
			case 10:
				a="Resurrects the fallen allies.";
				break;
			case 11:
				a="Attacking magician.";
				break;
			case 12:
				a="Level 2: opens the Wizard;\n Level 3: The characters get the second level.";
				break;
			case 13:
				a="Bird protects you from the one shot.";
				break;
			case 14:
				a="Gets the maximum of coins saved on the farm. Increases the speed of getting the coins.";
				break;
			}
		}
		return a;
	}
}
