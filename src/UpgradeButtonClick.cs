/*
 * Drives an upgrade button for the building chosen through InteractButton: it shows the cost,
 * colors it by whether Money can cover it, and charges the player and upgrades the building on
 * click. isActive loads the current building's cost and hides the button at level 3. FixedUpdate
 * only refreshes while the grandparent Canvas is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class UpgradeButtonClick : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Tracks the color last applied, so the cost color changes only on a transition between
    /// affordable and not.
    /// </summary>
    private bool canBuy = false;
    private Color colorEnable;
    private Color colorDisable;
    public int cost = 50;
    private Money money;
    private GameObject parent;
    // Start is called before the first frame update
    void Start()
    {
        // Starts with the Russian labels; FixedUpdate swaps them by language once the panel is
        // shown.
        transform.Find("icon/Name").gameObject.GetComponent<Text>().text = "Улучшить";
        transform.Find("icon/Cost").gameObject.GetComponent<Text>().text = cost+" Монет";
        colorEnable = GameObject.Find("colors/pink/Icon/name").GetComponent<SpriteRenderer>().color;
        colorDisable= GameObject.Find("colors/pink/Icon/back1").GetComponent<SpriteRenderer>().color;
        transform.Find("icon/Cost").gameObject.GetComponent<Text>().color = colorDisable;
        // Grandparent object whose Canvas toggles visibility of the whole panel.
        parent = transform.parent.transform.parent.gameObject;
        money = FindObjectOfType<Money>();
    }

    void FixedUpdate()
    {
        if (parent.GetComponent<Canvas>().enabled)
        {
            if (money.canBuy(cost)&&canBuy == false)
            {
                transform.Find("icon/Cost").gameObject.GetComponent<Text>().color = colorEnable;
                canBuy = true;
            }
            else
            {
                if (!money.canBuy(cost) && canBuy == true)
                {
                    transform.Find("icon/Cost").gameObject.GetComponent<Text>().color = colorDisable;
                    canBuy = false;
                }
            }
            // Labels are rewritten every tick for the current language, which also replaces the
            // Russian-only cost text set by isActive and OnPointerClick.
            if (GameObject.Find("Main Camera").GetComponent<Game>().getLanguage().Equals("ru"))
            {
                transform.Find("icon/Name").gameObject.GetComponent<Text>().text = "Улучшить";
                transform.Find("icon/Cost").gameObject.GetComponent<Text>().text = cost + " Монет";
            }
            else
            {
                transform.Find("icon/Name").gameObject.GetComponent<Text>().text = "Upgrade";
                transform.Find("icon/Cost").gameObject.GetComponent<Text>().text = cost + " Coins";
            }
        }
        
    }

    public void isActive()
    {
        int lvl = GameObject.Find("UI/Interact").GetComponent<InteractButton>().interactObject.GetComponent<Interactable>().lvl;
        if (lvl == 3)
        {
            gameObject.SetActive(false);
        }
        // The building's BuildingScript supplies the price that is shown and charged.
        cost = GameObject.Find("UI/Interact").gameObject.GetComponent<InteractButton>().interactObject.GetComponent<BuildingScript>().cost;
        transform.Find("icon/Cost").gameObject.GetComponent<Text>().text = cost + " Монет";
      
        // For any type other than Farm, sibling "2" is hidden at level 1 and shown above it; for
        // Farm it is left unchanged.
        if (!GameObject.Find("UI/Interact").GetComponent<InteractButton>().interactObject.GetComponent<Interactable>().type.Equals("Farm"))
        {
            if (lvl == 1)
            {
                gameObject.transform.parent.Find("2").gameObject.SetActive(false);
            }
            else
            {
                if (lvl > 1)
                {
                    gameObject.transform.parent.Find("2").gameObject.SetActive(true);

                }
            }

        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (FindObjectOfType<Money>().canBuy(cost))
        {
            GameObject building = GameObject.Find("UI/Interact").gameObject.GetComponent<InteractButton>().interactObject;
            if (building && building.GetComponent<BuildingScript>())
            {
                // Money is deducted first, passing the button's x position. upgrade then returns
                // the next price, with -1 meaning no further upgrade, which deactivates the
                // button.
                FindObjectOfType<Money>().changeMoney(-1*cost,gameObject.transform.position.x);
                cost = building.GetComponent<BuildingScript>().upgrade();
                transform.Find("icon/Cost").gameObject.GetComponent<Text>().text = cost + " Монет";
                if (cost == -1)
                {
                    gameObject.SetActive(false);
                }  
            }

        }
    }
}
