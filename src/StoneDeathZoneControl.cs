/*
 * Starts the linked stone's shake and fall while the player stays in this trigger.
 */
using UnityEngine;

public class StoneDeathZoneControl : MonoBehaviour {

    public StoneControl m_stone;                                //对应的落石

    //玩家进入区域时，落石开始运动
    public void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            m_stone.setActivation();
        }
    }
}
