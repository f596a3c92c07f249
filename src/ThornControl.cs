/*
 * Spike that damages the player on entering its trigger and, if isContinue is set, again on every
 * physics step the player stays inside. Damage is looked up from the ci_ organ data on each hit.
 */
using UnityEngine;

public class ThornControl : MonoBehaviour {

    public bool isContinue;
    public int m_attack = 10;

    //攻击
    private void Attack()
    {
        DataOrgan data = GameData.getOrganData("ci_" + GameBean.zhangIndex + "_" + GameBean.guanIndex);
        m_attack = (int)(data.att * GameData.DATA_Gamebase.hpBase);
        BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.UnderAttack(m_attack);
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Attack();       //加伤害
        }
    }

    public void OnTriggerStay(Collider other)
    {
        if (isContinue && other.tag == "Player")
        {
            Attack();       //加伤害
        }
    }
}
