/*
 * Keeps a list of buildings without duplicates. After each add or remove it recomputes
 * farestHouse, the building with the largest x position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BuildingsPackScript : MonoBehaviour
{
    public List<GameObject> pack;

    public GameObject farestHouse;
    float farX = -100;
    public void addToPack(GameObject house)
    {
        if (!pack.Contains(house))
        {
            pack.Add(house);
        }
        setX();
    }
    public void removeFromPack(GameObject house)
    {
        pack.Remove(house);
        setX();
    }
    private void setX()
    {
        // The scan restarts from -100, so a building at x -100 or lower is never chosen. An empty
        // list leaves the previous farestHouse in place.
        farX =-100;
        foreach (GameObject obj in pack)
        {
            if(farX < obj.transform.position.x)
            {
                farX = obj.transform.position.x;
                farestHouse = obj;
            }
        }
    }
}
