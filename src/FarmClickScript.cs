/*
 * UI card for a farm. While its grandparent Canvas is enabled, FixedUpdate shows the farm's stored
 * money and labels in the language reported by Game. A click pays the stored amount out at the
 * farm's x, sets it to zero and hides the interaction UI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FarmClickScript : MonoBehaviour, IPointerClickHandler
{

    public GameObject farm;

    public string nameRu;
    public string nameEn;


    private void Start()
    {
        // Only an initial label. FixedUpdate replaces it with nameRu or nameEn whenever a farm is
        // set and the canvas is shown.
        transform.Find("icon/Name").gameObject.GetComponent<Text>().text = "Собрать";
    }

    void FixedUpdate()
    {
        // Nothing updates until farm is assigned, and the text refreshes only while the card's
        // canvas is visible.
        if (farm && transform.parent.transform.parent.gameObject.GetComponent<Canvas>().enabled)
        {
            transform.Find("icon/Cost").gameObject.GetComponent<Text>().text = farm.GetComponent<FarmScript>().money + "";

            if (GameObject.Find("Main Camera").GetComponent<Game>().getLanguage().Equals("ru"))
            {
                transform.Find("icon/Name").gameObject.GetComponent<Text>().text = nameRu;
                transform.Find("icon/Earn").gameObject.GetComponent<Text>().text = "Собрать";
            }
            else
            {
                transform.Find("icon/Name").gameObject.GetComponent<Text>().text = nameEn;
                transform.Find("icon/Earn").gameObject.GetComponent<Text>().text = "Take";
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The money is paid before it is zeroed, so each click pays out the current stored amount
        // once.
        GameObject.Find("UI/Money").gameObject.GetComponent<Money>().changeMoney(farm.GetComponent<FarmScript>().money, farm.transform.position.x);
        farm.GetComponent<FarmScript>().money = 0;
        GameObject.Find("UI/Interact").GetComponent<InteractButton>().hideUI();
    }
}
