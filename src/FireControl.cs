/*
 * A fire trap that stays off for waitTime seconds after spawning and then burns, damaging the
 * Player on every physics step inside its trigger. Awake loads the damage, puts the fire out and
 * schedules playAction through a DOTween delay. setPause and setPlay reuse the same pair, and Drop
 * ends with the fire out.
 */
using UnityEngine;
using DG.Tweening;

public class FireControl : OrganBase
{
	public int m_attack=10;
	public Animation m_animation;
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
		if(GetComponent<Rigidbody>()==null)
		{
			gameObject.AddComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation;
		}
        DataOrgan dataItem = GameData.getOrganData("fire_" + GameBean.zhangIndex + "_" + GameBean.guanIndex);
        // For example, att 0.2 with hpBase 50 gives 10; the cast drops any fraction.
        m_attack = (int)(dataItem.att * GameData.DATA_Gamebase.hpBase);
        // setActivation here stops fire, animation and collider; setDeactivation restarts all three.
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
		m_animation.Stop();
		m_boxCollider.enabled = false;
	}
	
	public override void setDeactivation ()
	{
		m_particle.Play();
		m_animation.Play();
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
	/// <summary>
	/// The fire is put out after the base drop, which disables the collider so the falling fire
	/// stops dealing damage.
	/// </summary>
	public override void Drop ()
	{
		base.Drop ();

		setPause ();
	}
}
