using UnityEngine;
using DG.Tweening;

/// <summary>
/// 猛虎坑
/// </summary>
public class Sunkens : OrganBase
{

    internal GameingController m_gameingController;
    protected SunkensThorn m_sunkensTorn;

    public GameObject m_thorn;

    protected int m_attack = 10;

    internal SunkensThorn SunkensTornMemory
    {
        get { return m_sunkensTorn; }
        set { m_sunkensTorn = value; }
    }
    /// <summary>
    /// IniFun also runs from Start, so it executes twice when this method is used; the thorn
    /// restarts its one tween loop each time.
    /// </summary>
    public void Initlization(GameingController gameingController)
    {
        m_gameingController = gameingController;
        IniFun();
    }
    void Start()
    {
        IniFun();
    }
    public void IniFun()
    {
        tag = "DropOrgan";
        //整个竖向物品
        if (GetComponent<Rigidbody>() == null)
        {
            gameObject.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }

        DataOrgan data = GameData.getOrganData("dici_" + GameBean.zhangIndex + "_" + GameBean.guanIndex);
        m_attack = (int)(data.att * GameData.DATA_Gamebase.hpBase);

        // This overwrites the controller passed to Initlization with the global instance.
        m_gameingController = BearMainController.s_bearMainController.GameingControllerMemory;
        m_sunkensTorn = m_thorn.GetComponent<SunkensThorn>();
        m_sunkensTorn.Initlization(this);
    }

    /// <summary>
    /// Thorns route damage through here so that one level-data value applies to the pit.
    /// </summary>
    public void Attack()
    {
        m_gameingController.PlayerControllerMemory.UnderAttack(m_attack);
    }
}
