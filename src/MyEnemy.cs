/*
 * Base for enemy actors moved by a CharacterController. Each frame a living enemy falls under
 * gravity and moves by its own velocity plus the knockback in velocity2, while a dead one follows
 * a separate flight path if isDieFly is set. Touching the Player deals att damage and turns the
 * player relative to the enemy, unless a player super or releasing flag is set. It also shows and
 * hides a red-dot marker, placed higher above bosses.
 */
using UnityEngine;
public class MyEnemy : MyActor
{
	[HideInInspector]
	public int att=1;
	[Space(10)]
	public enemyType CurEnemyType;
	[Space(10)]
	public GameObject bear5Hongdian;
	[HideInInspector]
	public bool isFightBoss = false;
	[HideInInspector]
	public bool isScript = false;
	protected MyBear m_playerController;
	[HideInInspector]
	public Vector2 velocity=Vector2.zero;
	[HideInInspector]
	public Vector2 velocity2=Vector2.zero;
	public Vector3 dieSpeed=new Vector3(5,20,-10);

	public float gravity=65;
	public float enmeyUnAttSpeed = 2;
	public float m_timer;

	public Vector3 m_attackBackWithBox;
	public float m_attackBackWithExitTime;
	protected CharacterController controller;
	[HideInInspector]
	public bool isDieFly = false;
	protected Vector3 tempMove=Vector3.zero;
	
	/// <summary>
	/// Knockback from a hit: playerDir 1 keeps attPower as is, and -1 mirrors its x, e.g. (4,8)
	/// becomes (-4,8); any other value leaves both velocities unchanged.
	/// </summary>
	public void setAttDir(int playerDir, Vector2 attPower)
	{
		if (playerDir == 1)
		{
			velocity.y = attPower.y;
			velocity2 = attPower;
		}
		else if(playerDir==-1)
		{
			velocity.y = attPower.y;
			velocity2 = attPower;
			velocity2.x = -velocity2.x;
		}
		else
		{
		}
	}
	public void move()
	{
		velocity.y -= gravity*Time.deltaTime;
		// While buffTime runs, the enemy's own horizontal speed is zeroed, but the knockback in
		// velocity2 still applies.
		if (buffTime > 0)
		{
			buffTime -= Time.deltaTime;
			velocity.x = 0;
			if (buffTime <= 0)
			{
			}
		}
		
		tempMove.Set(velocity.x+velocity2.x,velocity.y,0);
		if (hp > 0)
		{
			controller.Move (tempMove *Time.deltaTime);
		}
		// On the ground, the fall speed resets to one frame of gravity, which keeps the controller
		// pressed down, and the knockback ends.
		if (controller.isGrounded) {
			velocity.y=-gravity*Time.deltaTime;
			velocity2=Vector2.zero;
		}
	}
	protected void attPlayerb()
	{
		if(m_playerController.isSupperProp||m_playerController.isSupperProp2||m_playerController.isReleseing)
			return;

		// A player to the left of the enemy gets direction 1, otherwise -1.
		if (m_playerController.transform.position.x< gameObject.transform.position.x)
			m_playerController.setDir (1);
		else
			m_playerController.setDir (-1);
		
		m_playerController.UnderAttack (att);
		
	}
	public void dieMove()
	{
		if(isDieFly)
		{
			dieSpeed.y-=gravity*Time.deltaTime;
			tempMove.Set(dieSpeed.x*dir,dieSpeed.y,dieSpeed.z);
			controller.Move (tempMove *Time.deltaTime);
			if(controller.isGrounded){
				// Once landed, forward speed falls by 10 per second, e.g. 5 reaches zero after
				// half a second.
				if(dieSpeed.x>0)
				{
					dieSpeed.x-=10f*Time.deltaTime;
				}
				else
				{
					dieSpeed.x=0.0f;
				}
			}
		}
	}
	public virtual void fireAtt(int att)
	{
	}
	void Start()
	{
		controller = GetComponent<CharacterController>();
		m_playerController = GameingController.Instance.PlayerControllerMemory;
	}
	void Update()
	{
		// A boss fights while the camera frames its arena (CreateEnemyView's lookBossWar).
		if (CurEnemyType == enemyType.Boss)
		{
			isFightBoss = hp > 0 && GameingController.Instance.CameraControllerMemory.isBossWar;
		}
		if (hp > 0)
		{
			move();
		}
		else
		{
			dieMove();
		}
	}
	void OnTriggerEnter(Collider other)
	{
		if (hp > 0 && other.CompareTag("Player"))
		{
			attPlayerb();
		}
	}
	public void showHongdian()
	{
		if(bear5Hongdian)
		{
			bear5Hongdian.SetActive(true);
			switch(CurEnemyType)
			{
			case enemyType.Ordinary:
				bear5Hongdian.transform.position=new Vector3(transform.position.x,transform.position.y+0.5f,bear5Hongdian.transform.position.z);
				break;
			case enemyType.Elite:
				bear5Hongdian.transform.position=new Vector3(transform.position.x,transform.position.y+0.5f,bear5Hongdian.transform.position.z);
				break;
			case enemyType.Boss:
				bear5Hongdian.transform.position=new Vector3(transform.position.x,transform.position.y+2f,bear5Hongdian.transform.position.z);
				break;
			default:
				bear5Hongdian.transform.position=new Vector3(transform.position.x,transform.position.y+0.5f,bear5Hongdian.transform.position.z);
				break;
			}
		}
	}
	public void closeHongdian()
	{
		if(bear5Hongdian)
		{
			bear5Hongdian.SetActive(false);
			
		}
	}
}
