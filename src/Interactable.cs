using UnityEngine;

public class Interactable : MonoBehaviour
{
    public string type;
    public int lvl;
    public bool down;
    public string nameRU;
    public string nameEN;

    void FixedUpdate()
    {
        // Set by BuildClick before the object is destroyed, so it sinks out of sight.
        if (down)
        {
            transform.Translate(Vector2.down * 3 * Time.deltaTime);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<MainHeroScript>())
        {
            FindObjectOfType<InteractButton>().canInteract(gameObject);
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<MainHeroScript>())
        {
            FindObjectOfType<InteractButton>().cantInteract(gameObject);
        }
    }

    /// <summary>
    /// Foundations open the build menu and buildings their own "UI" + type canvas. Gotlaf and cargo
    /// act at once and open no menu.
    /// </summary>
    public void interacted()
    {
        if (type.Equals("Foundation"))
        {
            GameObject.Find("UIBuilding").GetComponent<Canvas>().enabled = true;
        }
        else if (type.Equals("Gotlaf"))
        {
            FindObjectOfType<QuestScript>().updateQuest("gotlaf");
            FindObjectOfType<QuestScript>().gotlafInteracted();
            FindObjectOfType<InteractButton>().openedFalse();
        }
        else if (type.Equals("Cargo"))
        {
            GetComponent<CargoScript>().getMoney();
            FindObjectOfType<InteractButton>().openedFalse();
        }
        else
        {
            GameObject canvas = GameObject.Find("UI" + type);
            canvas.GetComponent<Canvas>().enabled = true;

            // The upgrade button may have been hidden at level 3 of another building.
            UpgradeButtonClick upgrade = canvas.GetComponentInChildren<UpgradeButtonClick>(true);
            if (upgrade)
            {
                upgrade.gameObject.SetActive(true);
                upgrade.isActive();
            }

            FarmClickScript farmClick = canvas.GetComponentInChildren<FarmClickScript>(true);
            if (farmClick)
            {
                farmClick.farm = gameObject;
            }
        }
    }
}
