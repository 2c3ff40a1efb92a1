/*
 * Shows the name, and the level where there is one, of NPCs, buildings and mobs the hero's trigger
 * touches in the UIInfo text, in Russian or English per Game.getLanguage. The text clears five
 * seconds after the last update.
 */
using UnityEngine;
using UnityEngine.UI;

public class WhatSeeMainHeroScript : MonoBehaviour
{
    private Text info;
    private float textTime;
    private Game game;
    // Start is called before the first frame update
    void Start()
    {
        info = GameObject.Find("UIInfo/TextInfo").gameObject.GetComponent<Text>();
        info.text = string.Empty;
        game = GameObject.Find("Main Camera").GetComponent<Game>();
    }

    void FixedUpdate()
    {
        // Looks Game up again if it was missing or destroyed.
        if (!game)
        {
            game = GameObject.Find("Main Camera").GetComponent<Game>();
        }
        // Only clears non-empty text, and setText restarts the five-second window.
        if ((!info.text.Equals(string.Empty)) && (textTime+5 < Time.time))
        {
            info.text = string.Empty;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<NPCScript>())
        {
            if (game.getLanguage().Equals("ru"))
            {
                setText(collision.gameObject.GetComponent<NPCScript>().personName);
            }
            else
            {
                setText(collision.gameObject.GetComponent<NPCScript>().personNameEN);
            }
        }
        // Objects of type Gotlaf are skipped. When one object carries several of these components,
        // each later branch overwrites the text, so PersonMobScript wins over Interactable, which
        // wins over NPCScript.
        if (collision.gameObject.GetComponent<Interactable>() && (!collision.gameObject.GetComponent<Interactable>().type.Equals("Gotlaf")))
        {
            Interactable interact = collision.gameObject.GetComponent<Interactable>();
            string text = string.Empty;
            if (game.getLanguage().Equals("ru"))
            {
                text = interact.nameRU;
                // Level 0 leaves the level line out; level 2 in English appends a newline, a space
                // and "2 lvl".
                if(interact.lvl != 0)
                {
                    text = text + "\n " + interact.lvl + " уровень";
                }
            }
            else
            {
                text = interact.nameEN;
                if (interact.lvl != 0)
                {
                    text = text + "\n " + interact.lvl + " lvl";
                }
            }
            setText(text);
        }
        if (collision.gameObject.GetComponent<PersonMobScript>())
        {
            PersonMobScript pm = collision.gameObject.GetComponent<PersonMobScript>();
            if (game.getLanguage().Equals("ru"))
            {
                setText(pm.personName + "\n" + pm.lvl + " уровень");
            }
            else
            {
                setText(pm.personNameEN + "\n" + pm.lvl + " lvl");
            }
        }
    }
    /// <summary>
    /// Stamps the time with the text so FixedUpdate can expire it.
    /// </summary>
    void setText(string text)
    {
        textTime = Time.time;
        info.text = text;
    }
}
