/*
 * Each frame, every box collider on this object is enabled only while the player's y exceeds this
 * object's y plus half that collider's size.y, e.g. object y 2 and size 1 need player y above 2.5;
 * otherwise it is disabled.
 */
using UnityEngine;
/// <summary>  
/// 地图中物件状态  
/// </summary>  
public class MapItemStateControl : MonoBehaviour
{
    GameObject player;
    BoxCollider[] coll;
    private void Awake()
    {
        player = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.gameObject;
        coll = gameObject.GetComponents<BoxCollider>();

    }
    private void Update()
    {
        ////  当物体比玩家低时，挂载碰撞器  

        for (int i = 0; i < coll.Length; i++)
        {
            if (player.transform.position.y > gameObject.transform.position.y + coll[i].size.y / 2)
            {
                coll[i].enabled = true;
            }
            else
            {
                coll[i].enabled = false;
            }
        }
    }
}
