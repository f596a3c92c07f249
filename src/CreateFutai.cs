using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The event mode's platforms (futai), in the order the scene holds them as children.
/// </summary>
public class CreateFutai : MonoBehaviour
{
    public static CreateFutai instance;
    public List<Transform> itemList = new List<Transform>();

    void Awake()
    {
        instance = this;
        itemList.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            itemList.Add(transform.GetChild(i));
        }
    }
}
