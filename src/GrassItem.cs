/*
 * A breakable grass tuft that answers the player's attack broadcast. Start reads the flap clip,
 * attack distance and hp from shared constants, shows the intact model and subscribes to
 * MyActor.atcEvent. An attack that passes the hp, death, range and facing checks plays the flap
 * and the broken effect and subtracts hp. It then calls Die whatever hp remains, so one valid hit
 * breaks the tuft. Die unsubscribes, swaps to the broken model, drops an item and shows the effect
 * for 0.7 s.
 */
using UnityEngine;
public class GrassItem : Sceneitem
{
	internal ItemSceneController m_itemSceneController;
	
	public GameObject m_grass;
	public GameObject m_grassBroken;
	
	public GameObject m_grassBrokenEffectObj;
	public Animation m_animation;
	public float m_bearAttackDis;
	///草的防御
	public int m_grassHP;
	
	public string m_grassFlapAnimationClip = string.Empty;
	private PlayerState currentPlayerState = PlayerState.PlayerExit;
	
	private void OnEnable()
	{
		if (m_grass != null)
		{
		}
	}
	
	
	private void OnDestroy()
	{
		// Unsubscribing here also covers a tuft destroyed before it broke.
		MyActor.atcEvent-=UnderAttackByBear;
	}
	
	void Start()
	{
		tag = "Scene_Grass";
		// These three objects must be assigned in the inspector; Start uses them without a null
		// check.
		m_grass.SetActive(true);
		m_grassBroken.SetActive(false);
		m_grassBrokenEffectObj.SetActive(false);
		m_animation = GetComponent<Animation>();
		m_grassFlapAnimationClip = BearMainController.s_bearMainController.ConstantValueControllerMemory.GrassFlap;
		
		m_bearAttackDis = BearMainController.s_bearMainController.ConstantValueControllerMemory.attackDis; 
		//草的防御
		m_grassHP = BearMainController.s_bearMainController.ConstantValueControllerMemory.grassHP; 
		m_isDie = false;
		MyActor.atcEvent+=UnderAttackByBear;
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if (other.collider.tag == "Player")
		{
			if(m_animation)
			{
				m_animation.CrossFade(m_grassFlapAnimationClip,0.2f);
			}
		}
	}
	
	public override void UnderAttackByBear(int atkNum,float dis, Vector2 attPower,bool isDir)
	{
		if (m_grassHP <= 0)
		{
			return ;
		}
		if (m_isDie == true)
		{
			return;
		}
		if (m_playerObj == null)
		{
			m_playerObj =  BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj;
		}
		if (m_playerObj == null)
		{
			return;	
		}
		m_myAction = m_playerObj.GetComponent<MyActor>();
		// Hits from farther than dis are ignored.
		if(Vector3.Distance(transform.position, m_playerObj.transform.position) > dis)
		{
			return;
		}
		bearDir =  BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.dir;
		
		// -1 when the player is left of the tuft, e.g. player at x 1 and tuft at x 4.
		int dir = BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position.x < gameObject.transform.position.x ? -1 : 1;
		
		// A directional attack counts only when the player faces the tuft: bearDir 1 from the
		// left, -1 from the right.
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
		grassShake();
		playEffect();
		m_grassHP -= atkNum;
		// Die sets m_isDie, so every later attack stops at the check above.
		Die();
	}
	
	/*草撞击*/
	private void grassShake()
	{
		if (animation)
		{
			m_animation.CrossFade(m_grassFlapAnimationClip, 0.2f);
		}
	}
	
	private void playEffect()
	{
		/*草被打碎的效果*/
		m_grassBrokenEffectObj.SetActive(true);
		
		// Invoke looks up HideEffect by name, so renaming it leaves the effect showing.
		Invoke("HideEffect", 0.7f);
	}
	
	private void HideEffect()
	{
		m_grassBrokenEffectObj.SetActive(false);
	}
	
	
	
	private enum PlayerState
	{
		None = 0,
		PlayerEnter,
		PlayerExit,
	}
	
	private void ChangeState()
	{
		switch (currentPlayerState)
		{
		case PlayerState.None:
			
			break;
		case PlayerState.PlayerEnter:
			grassShake();
			break;
		case PlayerState.PlayerExit:
			grassShake();
			break;
		default:
			break;
		}
	}
	
	/*死亡*/
	private void Die()
	{
		AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_kill_grassClip);
		MyActor.atcEvent-=UnderAttackByBear;
		m_isDie = true;
		
		m_grass.SetActive(false);
		
		m_grassBroken.SetActive(true);
		
		grassShake();
		
		dropItem();
		
		playEffect();
		
		m_playerObj = null;
	}
	private void dropItem()
	{
		
		// The tag set in Start goes with the position to the drop call.
		GameingController.Instance.dropItem(tag, transform.position);
	}
	
}
