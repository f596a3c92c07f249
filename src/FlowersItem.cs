/*
 * A breakable scene flower that reacts to the player's attack broadcast. Start tags it and
 * subscribes to MyActor.atcEvent. Each attack is checked against hp, death, range and facing
 * before hp is subtracted. playEffect shows the broken effect, hides the mesh and drops an item.
 * HideEffect then calls Die 0.7 s later, which unsubscribes and destroys the object.
 */
using UnityEngine;

public class FlowersItem : Sceneitem {

	// Use this for initialization
	void Start () {
		tag = "Scene_Grass";
		MyActor.atcEvent+=UnderAttackByBear;
	}

	private void OnDestroy()
	{
		// A flower destroyed with its level no longer answers attacks.
		MyActor.atcEvent-=UnderAttackByBear;
	}
	
	public override void UnderAttackByBear(int atkNum,float dis, Vector2 attPower,bool isDir)
	{
		if (m_hp <= 0)
		{
			return ;
		}
		if (m_isDie == true)
		{
			return;
		}
		if (m_playerObj == null)
		{
			// The player object is looked up lazily and cleared again in Die.
			m_playerObj =  BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj;
		}
		if (m_playerObj == null)
		{
			return;	
		}
		
		m_myAction = m_playerObj.GetComponent<MyActor>();
		// An attack farther than dis from the player is ignored.
		if(Vector3.Distance(transform.position, m_playerObj.transform.position) > dis)
		{
			return;
		}
		bearDir =  BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.dir;
		
		// -1 when the player stands left of the flower; e.g. player at x 2 and flower at x 5 gives
		// -1.
		int dir = BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position.x < gameObject.transform.position.x ? -1 : 1;
		
		// A directional attack counts only if the player faces the flower: bearDir must be 1 when
		// attacking from the left and -1 from the right. Otherwise the hit is dropped before any
		// hp is lost.
		if (isDir == true)
		{
			if(dir == -1)
			{
				if (bearDir == 1)
				{
					
				}
				else
				{
					return;
					
				}
			}
			else
			{
				if (bearDir == -1)
				{
					
				}
				else
				{
					return;
					
				}
			}
		}
		Shake();
		m_hp -= atkNum;
		// The effect, the drop and Die follow only the hit that takes the last hp.
		if (m_hp <= 0)
		{
			playEffect();
		}
	}
	
	/*草撞击*/
	public void Shake()
	{
	}
	
	public void playEffect()
	{
		/*草被打碎的效果*/
		if (brokenEffect)
		{
			brokenEffect.gameObject.SetActive(true);
		}
		
		/*采用骨骼动画*/
		if (m_skinnedMesReader)
		{
			m_skinnedMesReader.gameObject.SetActive(false);
		}

		if (m_meshRender)
		{
			m_meshRender.enabled = false;
		}
		
		/*掉落物品*/
		DropItem();
		
		// Invoke finds HideEffect by name, so renaming that method stops the delayed Die.
		Invoke("HideEffect", 0.7f);
	}
	
	private void HideEffect()
	{
		if (brokenEffect)
		{
			brokenEffect.gameObject.SetActive(false);
		}
		if (m_skinnedMesReader)
		{
			m_skinnedMesReader.gameObject.SetActive(false);
		}
		Die();
	}
	
	/*死亡*/
	public void Die()
	{
		MyActor.atcEvent-=UnderAttackByBear;
		
		// Destroy takes effect at the end of the frame, so the lines after it still run on this
		// object.
		Destroy(gameObject);
		
		m_isDie = true;
		
		gameObject.SetActive(false);
			
		if (brokenEffect)
		{
			brokenEffect.gameObject.SetActive(true);
		}
		
		Shake();
		m_playerObj = null;
		
	}
	
	public void DropItem()
	{
		
		// The tag set in Start is passed with the position to the drop call.
		GameingController.Instance.dropItem(tag, transform.position);

	}
	
	private void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			if(m_anim != null)
			{
				m_anim.CrossFade("gongjicao", 0.1f);
			}
		}
	}
}
