/*
 * Poison flower hazard that stays still for waitTime after Awake, then plays its particles and
 * animations with its collider on. While the collider is on, it damages the player on every
 * physics step the player stays inside. Awake stops everything and schedules playAction with a
 * DOTween delay. stopAct freezes the flower for cdTimeMax seconds before Update starts it again.
 * setActivation stops the flower and setDeactivation starts it, and setPause and setPlay call them
 * in that order.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Poison flower hazard. The collider is off while the flower is stopped and on while it plays.
/// </summary>
public class PoisonControl : OrganBase
{
    public Animation m_animationGroup;                      //毒花整体的动画
    public Animation m_animation;                           //毒花组的动画
    public ParticleSystem m_particle;                       //粒子特效
    public BoxCollider m_boxCollider;                       //碰撞器
    public int m_attack = 10;                               //伤害值

    public float waitTime;                                  //开始时，毒花的等待时间
    private float cdTime;                                   //毒花的时间计时
    public float cdTimeMax = 2.0f;                          //毒花的执行时间
    private bool isCd = false;                              //是否正在执行中

    public void Start()
    {
        // Registration happens in Start, after Awake has already stopped the flower and scheduled
        // its first play.
        ItemSceneController.Instance.OrganList.Add(this);
    }

    public void Awake()
    {
        tag = "DropOrgan";
        //整个竖向物品
        if (GetComponent<Rigidbody>() == null)
        {
            gameObject.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }

        //单个小物品
        if (transform.parent.GetComponent<Rigidbody>() == null)
        {
            // Awake needs a parent transform. The parent's frozen rigidbody is what Drop later
            // unfreezes.
            transform.parent.gameObject.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }

        DataOrgan data = GameData.getOrganData("poison_" + GameBean.zhangIndex + "_" + GameBean.guanIndex);
        // Damage is the data's att scaled by hpBase and truncated, e.g. att 0.25 with hpBase 90
        // gives 22.
        m_attack = (int)(data.att * GameData.DATA_Gamebase.hpBase);

        setActivation();

        Sequence mySequence = DOTween.Sequence();
        // playAction turns the flower on after waitTime seconds. waitTime is read here in Awake,
        // so later changes don't move the first start.
        mySequence.SetDelay(waitTime).OnComplete(playAction);
        mySequence.Play();
    }
    public void Update()
    {
        // Cooldown set by stopAct: after cdTimeMax seconds (2 by default) the flower plays again
        // and the timer resets.
        if (isCd)
        {
            cdTime += Time.deltaTime;
            if (cdTime > cdTimeMax)
            {
                cdTime = 0;
                isCd = false;
                setDeactivation();
            }
        }
    }

    //动画播放完后的处理
    private void playAction()
    {
        setDeactivation();
    }

    //攻击
    private void Attack()
    {
        BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.UnderAttack(m_attack);
    }

    //碰撞释放状态
    public void OnTriggerStay(Collider other)
    {
        // OnTriggerStay fires on each physics step while the player overlaps, so damage repeats at
        // that rate.
        if (other.tag == "Player")
        {
            Attack();       //加伤害
        }
    }

    //关闭恢复原样
    public override void setActivation()
    {
        m_particle.Stop();
        m_animation.Stop();
        m_animationGroup.Stop();
        m_boxCollider.enabled = false;
    }

    //释放碰撞状态
    public override void setDeactivation()
    {
        m_particle.Play();
        m_animation.Play();
        m_animationGroup.Play();
        m_boxCollider.enabled = true;
    }
    //暂停时，不恢复运动
    public override void setPlay()
    {
        setDeactivation();
    }
    //暂停时关闭运动
    public override void setPause()
    {
        setActivation();
    }

    //停止继续执行动画
    public void stopAct()
    {
        isCd = true;
        setActivation();
    }



    public override void Drop()
    {
        // Disables the parent's BoxCollider and lets its rigidbody fall under gravity before the
        // base drop logic runs.
        transform.parent.GetComponent<BoxCollider>().enabled = false;
        transform.parent.rigidbody.useGravity = true;
        transform.parent.rigidbody.isKinematic = false;
        transform.parent.rigidbody.constraints = RigidbodyConstraints.None;
        base.Drop();
    }
}
