/*
 * Tints this object's SpriteRenderer, Image or Text, checked in that order, with the colour of the
 * SpriteRenderer found at "colors/pink/<color>". When the key is "NPC" and changeColor is on, each
 * channel is then shifted by up to ±0.01 so NPCs vary slightly.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorScript : MonoBehaviour
{
    public string color;
    public bool changeColor = true;
    private string mainColor = "pink";
    void Start()
    {
        if (GetComponent<SpriteRenderer>())
        {
            GetComponent<SpriteRenderer>().color =
                GameObject.Find("colors/" + mainColor + "/" + color).GetComponent<SpriteRenderer>().color;
        }
        else if (GetComponent<Image>())
        {
            GetComponent<Image>().color =
                GameObject.Find("colors/" + mainColor + "/" + color).GetComponent<SpriteRenderer>().color;
        }
        else
        {
            GetComponent<Text>().color =
                GameObject.Find("colors/" + mainColor + "/" + color).GetComponent<SpriteRenderer>().color;
        }
        if (color.Equals("NPC") && changeColor)
        {
            // The jitter reads and writes the SpriteRenderer only. The three-argument Color
            // constructor sets alpha to 1.
            Color color = GetComponent<SpriteRenderer>().color;
            float dispersion = 0.01f;
            color = new Color(color.r + Random.Range(-1f*dispersion, dispersion), 
                color.g + Random.Range(-1f * dispersion, dispersion), 
                color.b + Random.Range(-1f * dispersion, dispersion));
            GetComponent<SpriteRenderer>().color = color;
        }
        
    }

}
