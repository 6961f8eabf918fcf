/*
 * Holds an inspector-filled object array and lets callers fetch an entry by index or name, toggle
 * one, or show only the first N.
 */
using UnityEngine;

public class ChildRedirector : MonoBehaviour {
    public string Identifier;

    public GameObject[] ObjectMap = new GameObject[5];

    public GameObject GetObject(int ID)
    {
        return ObjectMap[ID];
    }
    /// <summary>
    /// Returns the first entry whose name matches, or null when none does.
    /// </summary>
    public GameObject GetObject(string _name)
    {
        foreach (GameObject va in ObjectMap)
        {
            if (va.name == _name)
            {
                return va;
            }
        }
        return null;
    }
    public void SetObjectActive(int ID,bool _bool)
    {
        ObjectMap[ID].SetActive(_bool);
    }
    /// <summary>
    /// Entries below amount are activated and the rest deactivated, so 0 hides all and any amount
    /// at or above the length shows all.
    /// </summary>
    public void SetNumActive(int amount)
    {
        for(int i=0;i < ObjectMap.Length;i++)
        {
            if (i < amount)
            {
                ObjectMap[i].SetActive(true);
            }
            else
            {
                ObjectMap[i].SetActive(false);
            }
        }
    }
}
