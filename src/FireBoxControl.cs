/*
 * A fire trap that ignites after a delay. Awake loads its damage and calls setActivation, which
 * stops the particles and disables the damage collider. It then schedules setDeactivation after
 * waitTime to light the fire. From then on the Player takes damage on every physics step inside
 * the trigger; setPause puts the fire out and setPlay relights it.
 */
using UnityEngine;
using DG.Tweening;

public class FireBoxControl : OrganBase
{
	public int m_attack=10;
	public ParticleSystem m_particle;
	public BoxCollider m_boxCollider;
	public float waitTime;
	
	public void Start()
	{
		ItemSceneController.Instance.OrganList.Add(this);
	}

	public void Awake()
	{
		InitBase();
		tag="DropOrgan";
		// A Rigidbody is added only when missing, frozen on X, Z and rotation so it can move only
		// vertically.
		if(GetComponent<Rigidbody>()==null)
		{
			gameObject.AddComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation;
		}
        DataOrgan dataItem = GameData.getOrganData("fire_" + GameBean.zhangIndex + "_" + GameBean.guanIndex);
        m_attack = (int)(dataItem.att * GameData.DATA_Gamebase.hpBase);

        setActivation();
        Sequence mSequence = DOTween.Sequence();
        mSequence.SetDelay(waitTime).OnComplete(playAction);
        mSequence.Play();
        
	}
	private void playAction()
	{
		setDeactivation();
	}

	private void Attack()
	{
		BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.UnderAttack(m_attack);
	}	
	public void OnTriggerStay(Collider other)
	{
		if(other.tag=="Player")
		{
			Attack ();
		}
	}
	public override void setActivation ()
	{
		m_particle.Stop();
		m_boxCollider.enabled = false;
	}
	
	public override void setDeactivation ()
	{
		m_particle.Play();
		m_boxCollider.enabled = true;
	}
	public override void setPlay()
	{
		setDeactivation();
	}
	public override void setPause()
	{
		setActivation();
	}
}
