using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The event mode's platforms (futai), from the bottom in the order the scene holds them as
/// children. While ItemSceneController.isFollow holds, it counts the floors the hero reaches and
/// builds the tower on as he climbs, keeping two platforms above the highest one reached.
/// </summary>
public class CreateFutai : MonoBehaviour
{
    public static CreateFutai instance;
    public List<Transform> itemList = new List<Transform>();
    // The highest platform reached (-1: none yet)
    private int m_topIndex = -1;

    void Awake()
    {
        instance = this;
        itemList.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            itemList.Add(transform.GetChild(i));
        }
    }

    void Update()
    {
        if (!ItemSceneController.Instance.isFollow) return;
        CharacterController bear = GameingController.Instance.PlayerControllerMemory.m_controller;
        RaycastHit hit;
        if (!bear.isGrounded || !Physics.Raycast(bear.transform.position, Vector3.down, out hit, bear.height)) return;
        int index = itemList.IndexOf(hit.collider.transform);
        if (index <= m_topIndex) return;
        // A new floor: its number from the bottom, one point of the event score
        m_topIndex = index;
        GameingUIController.Instance.t_cengNum.text = (index + 1).ToString();
        GameingUIController.Instance.addScores(1);
        while (itemList.Count < index + 3)
        {
            // A copy of the last platform, one step (between the last two) further
            Transform last = itemList[itemList.Count - 1];
            Vector3 step = last.position - itemList[itemList.Count - 2].position;
            GameObject item = (GameObject)Instantiate(last.gameObject, last.position + step, last.rotation);
            item.transform.parent = transform;
            itemList.Add(item.transform);
        }
    }
}
