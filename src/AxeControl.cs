/*
 * Drives an axe trap. Awake loads its damage from level data, freezes the Animator and sets a
 * DOTween delay that restores the speed, so the swing starts waitTime seconds after spawning. A
 * trigger hit on the Player deals the damage. setActivation and setDeactivation flip the
 * Animator's open flag, setPause and setPlay freeze and resume it, and Drop swaps to the falling
 * model for the Axe type.
 */
using UnityEngine;
using DG.Tweening;

public class AxeControl : OrganBase
{
	public int m_attack=10;
	public Animator m_animator;
	public float waitTime;
	private float tempSpeed;
	public float dropAnimSpeed;

    public MeshRenderer m_originMesh;
    public SkinnedMeshRenderer m_dropModelMesh;
    public Animator m_dropAnimator;
    public Animation m_anim;
	
	public void Start()
	{
		InitBase ();
		ItemSceneController.Instance.OrganList.Add(this);
	}
	
	public void Awake()
	{
		tag="DropOrgan";
        DataOrgan dataItem = GameData.getOrganData("axe_" + GameBean.zhangIndex + "_" + GameBean.guanIndex);
        // Damage is the table's att scaled by hpBase, with the fraction dropped, e.g. att 0.5 and
        // hpBase 100 give 50.
        m_attack = (int)(dataItem.att * GameData.DATA_Gamebase.hpBase);
        // The Inspector speed is saved before zeroing so that setPlay can restore it after the
        // delay or after setPause.
        tempSpeed = m_animator.speed;
        m_animator.speed = 0;
        Sequence mSequence = DOTween.Sequence();
        mSequence.SetDelay(waitTime).OnComplete(setPlay);
        mSequence.Play();
        m_anim["m2_AxeDie"].speed = 0.4f;
        m_anim.gameObject.SetActive(false);
	}
	private void Attack()
	{
		BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.UnderAttack(m_attack);
	}
	public void OnTriggerEnter(Collider other)
	{
		if(other.tag=="Player")
		{
			Attack ();
		}
	}
	public override void setActivation ()
	{
		isActivation = true;
		m_animator.SetBool("open",true);
	}
	
	public override void setDeactivation ()
	{
		isActivation = false;
		m_animator.SetBool("open",false);
	}
	public override void setPlay()
	{
		m_animator.speed = tempSpeed;
	}
	public override void setPause()
	{
		m_animator.speed = 0.0f;
	}
	public override void Drop ()
    {
        base.Drop();
        switch (m_curType)
        {
            case OrganType.Dici:
                break;
            case OrganType.Axe:
                m_originMesh.enabled = false;
                m_dropModelMesh.enabled = true;
                m_anim.gameObject.SetActive(true);
                break;
            case OrganType.Fir:
                break;
            default:
                break;
        }
	}
}
