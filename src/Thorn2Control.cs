/*
 * Falling thorn piece of a Thorn2Group. While the player overlaps it, each physics step deals
 * damage that is recomputed from the ci2_ organ data on every hit. The first Map contact while the
 * group is falling (state 0) marks the group landed (state 1), disables the group's item box and
 * makes this rigidbody kinematic. OnTriggerEnter and OnTriggerStay both check for this, so either
 * one can land it.
 */
using UnityEngine;

public class Thorn2Control : MonoBehaviour {

    public Thorn2Group group;
    public int m_attack = 10;
    private DataOrgan data;

    public void Awake()
    {
        tag = "DropOrgan";
        //整个竖向物品
        if (GetComponent<Rigidbody>() == null)
        {
            gameObject.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }
        data = GameData.getOrganData("ci2_" + GameBean.zhangIndex + "_" + GameBean.guanIndex);
    }

    //攻击
    private void Attack()
    {
        m_attack = (int)(data.att * GameData.DATA_Gamebase.hpBase);
        BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.UnderAttack(m_attack);
    }

    public void OnTriggerEnter(Collider other)
    {
        if (group.state == 0 && other.tag == "Map")
        {
            group.state = 1;
            group.itemBox.enabled = false;
            rigidbody.isKinematic = true;
        }
    }

    //碰撞释放状态
    public void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            Attack();       //加伤害
        }
        if (group.state == 0 && other.tag == "Map")
        {
            group.state = 1;
            group.itemBox.enabled = false;
            rigidbody.isKinematic = true;
        }
    }
}
