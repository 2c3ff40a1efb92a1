/*
 * A shop entry shows a building's name and price, recolours the price by whether it can be
 * afforded while its enclosing canvas is shown, and on click spends the cost to place a prefab
 * where the selected interact object stands. Start caches two colours taken from scene sprites and
 * the grandparent object holding the Canvas, and FixedUpdate relies on both. OnPointerClick relies
 * on InteractButton.interactObject already pointing at the object being replaced or built on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BuildClick : MonoBehaviour, IPointerClickHandler
{
	public string buildName = "Ферма";
	public GameObject buildPref;
	public int cost = 50;
	/// <summary>
	/// Remembers the last affordability state so the price text is recoloured only when it flips,
	/// not on every step.
	/// </summary>
	private bool canBuy;
	private bool down;
	private Color colorEnable;
	private Color colorDisable;
	private GameObject parent;
	public string buildNameEn;
	public bool isBuilding = true;

	private void Start()
	{
		transform.Find("icon/Name").gameObject.GetComponent<Text>().text = buildName;
		transform.Find("icon/Cost").gameObject.GetComponent<Text>().text = cost + " Монет";
		
		colorEnable = GameObject.Find("colors/pink/Icon/name").GetComponent<SpriteRenderer>().color;
		colorDisable = GameObject.Find("colors/pink/Icon/back1").GetComponent<SpriteRenderer>().color;
		
		transform.Find("icon/Cost").gameObject.GetComponent<Text>().color = colorDisable;

		// The entry's grandparent must carry a Canvas, because FixedUpdate reads its enabled flag
		// every step.
		parent = transform.transform.parent.transform.parent.gameObject;
		Debug.Log("opened");
	}

	private void FixedUpdate()
	{
		if(parent.GetComponent<Canvas>().enabled)
		{
			// With cost 50, the price turns colorEnable once Money.canBuy(50) becomes true and
			// turns back to colorDisable when it becomes false again.
			if(!canBuy && GameObject.Find("UI/Money").GetComponent<Money>().canBuy(cost))
			{
				transform.Find("icon/Cost").gameObject.GetComponent<Text>().color = colorEnable;
				canBuy = true;
			}
			else if(canBuy && !GameObject.Find("UI/Money").GetComponent<Money>().canBuy(cost))
			{
				transform.Find("icon/Cost").gameObject.GetComponent<Text>().color = colorDisable;
				canBuy = false;
			}
			
			// Both texts are rewritten each step so a language change shows without reopening the
			// panel; only "ru" picks Russian, any other value picks English.
			if(GameObject.Find("Main Camera").GetComponent<Game>().getLanguage().Equals("ru"))
			{
				transform.Find("icon/Name").gameObject.GetComponent<Text>().text = buildName;
				transform.Find("icon/Cost").gameObject.GetComponent<Text>().text = cost + " Монет";
			}
			else
			{
				transform.Find("icon/Name").gameObject.GetComponent<Text>().text = buildNameEn;
				transform.Find("icon/Cost").gameObject.GetComponent<Text>().text = cost + " Coins";
			}
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if(GameObject.Find("UI/Money").gameObject.GetComponent<Money>().canBuy(cost))
		{
			GameObject updatedObject = GameObject.Find("UI/Interact").gameObject.GetComponent<InteractButton>().interactObject;
			// Only x is kept; the new object is always placed at y 0 and z 0.
			float objectPosition = updatedObject.transform.position.x;
			
			if(isBuilding)
			{
				// The replaced object is marked down and removed 3 seconds later, while its
				// successor is created at once.
				updatedObject.GetComponent<Interactable>().down = true;
				Destroy(updatedObject, 3f);
			}
			
			GameObject newBuild = Instantiate(buildPref, new Vector3(objectPosition, 0f, 0f), Quaternion.identity);
			
			if(isBuilding)
			{
				// Only building entries call build(), so their prefab must carry a BuildingScript;
				// other prefabs are just instantiated.
				newBuild.GetComponent<BuildingScript>().build();
			}
			
			// The cost is charged as a negative change, together with the x position of the
			// purchase.
			GameObject.Find("UI/Money").gameObject.GetComponent<Money>().changeMoney(-1 * cost, objectPosition);
			
			GameObject.Find("UI/Interact").GetComponent<InteractButton>().hideUI();
		}
	}
}
