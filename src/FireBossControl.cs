/*
 * A boss-fight fire jet that starts switched off in Awake. setActivation turns on the particles,
 * the damage collider and Boss2View's attBoss flag, and setDeactivation turns them off. While its
 * trigger overlaps, it damages the Player on every physics step and hits an Enemy through fireAtt
 * at most once per waitTimeMax, timed by a counter that Update keeps raising.
 */
using UnityEngine;
using DG.Tweening;

public class FireBossControl : OrganBase
{
	public int m_attack=10;
	public ParticleSystem m_particle;
	public BoxCollider m_boxCollider;
	[HideInInspector]
	public float waitTimeMax=0.3f;
	private float waitTime;

	public Boss2View bv;
	
	public void Start()
	{
		ItemSceneController.Instance.OrganList.Add(this);
	}

	public void Awake()
	{
		InitBase();
		tag="DropOrgan";
		if(GetComponent<Rigidbody>()==null)
		{
			gameObject.AddComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation;
		}
        DataOrgan dataItem = GameData.getOrganData("fire_" + GameBean.zhangIndex + "_" + GameBean.guanIndex);
        m_attack = (int)(dataItem.att * GameData.DATA_Gamebase.hpBase);
        setDeactivation();
	}
	public void Update()
	{
		waitTime+=Time.deltaTime;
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
		if(waitTime>waitTimeMax)
		{
			if(other.tag=="Enemy")
			{
				waitTime=0;
				other.GetComponent<MyEnemy>().fireAtt(m_attack);
			}
		}
		if(other.tag=="Player")
		{
			Attack ();
		}
	}
	public override void setActivation ()
	{
		m_particle.Play();
		m_boxCollider.enabled = true;
		bv.attBoss=true;
	}
	
	public override void setDeactivation ()
	{
		m_particle.Stop();
		m_boxCollider.enabled = false;
		bv.attBoss=false;
	}
	/// <summary>
	/// setPlay turns the jet on and setPause turns it off.
	/// </summary>
	public override void setPlay()
	{
		setActivation();
	}
	public override void setPause()
	{
		setDeactivation();
	}
}
