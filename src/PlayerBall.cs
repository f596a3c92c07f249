/*
 * Drives a rolling stone ball that the player pushes. Awake tags it Scene_SafeStone, the tag that
 * switches and camera triggers look for. FixedUpdate caps its speed to speedLimit, which is
 * speedMax while the ball is free and speedMax2, tighter on x, while the player overlaps it. While
 * overlapping, the ball is pushed away from the player and the player's pushing flags are
 * refreshed; enemies and breakable scene items it overlaps take 9999 damage.
 */
using UnityEngine;

public class PlayerBall : MonoBehaviour
{
	private Vector3 clampedVelocity = Vector3.zero;
	
	[HideInInspector]
	public int m_attack = 10;
	
	public float force = 10f;
	
	public Vector3 speedMax= new Vector3(15f,20f,0f);
	
	public Vector3 speedMax2= new Vector3(5f,25f,0f);
	
	private Vector3 speedLimit;
	
	private MyBear player;
	
	public void Awake()
	{	
		tag = "Scene_SafeStone";
		speedLimit = speedMax;
		player = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
	}

	public void FixedUpdate()
	{
		// z is never assigned below, so each step also zeroes any z velocity.
		clampedVelocity = Vector3.zero;
		// Clamps each axis to plus or minus speedLimit; with speedMax an x of 18 becomes 15, with
		// speedMax2 it becomes 5.
		if (rigidbody.velocity.x  < -speedLimit.x)
		{
			clampedVelocity.x =  -speedLimit.x;
		}
		else if (rigidbody.velocity.x > speedLimit.x)
		{
			clampedVelocity.x = speedLimit.x;
		}
		else
		{
			clampedVelocity.x = rigidbody.velocity.x;
		}
		
		if (rigidbody.velocity.y  < -speedLimit.y)
		{
			clampedVelocity.y =  -speedLimit.y;
		}
		else if (rigidbody.velocity.y > speedLimit.y)
		{
			clampedVelocity.y =  speedLimit.y;
		}
		else
		{
			clampedVelocity.y = rigidbody.velocity.y;
		}		
		
		rigidbody.velocity = clampedVelocity;
	}
	
	private void Attack()
	{
		player.UnderAttack(m_attack);
	}

	public void OnTriggerStay(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			speedLimit = speedMax2;
			// Pushes away from the player. A player left of the ball gives power 1 and a rightward
			// force, applied on every physics step of overlap.
			int power = (other.transform.position.x < transform.position.x ? 1 : -1);
			rigidbody.AddForce(Vector3.right*force*power);

			logicPlayerState();
		}else if(other.CompareTag("Enemy"))
		{
			other.GetComponent<MyEnemy>().isDieFly = true;
			other.GetComponent<MyActor>().UnderAttack(9999,999f, Vector2.zero, false);
		}else if(other.CompareTag("Scene_Grass"))
		{
			other.GetComponent<Sceneitem>().UnderAttackByBear(9999,999f, Vector2.zero, false);
		}else if(other.CompareTag("Scene_Barell")||other.CompareTag("Box2"))
		{
			other.GetComponent<Sceneitem>().UnderAttackByBear(9999,999f, Vector2.zero, false);
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			setPlayerEnter();
			speedLimit = speedMax2;
		}
	}
	public void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			speedLimit = speedMax;
			setPlayerExit();
		}
	}

	private void setPlayerEnter()
	{
		// The player takes the ball's velocity with x capped to ±10, so a ball moving at 14 gives
		// the player 10.
		if (rigidbody.velocity.x  < -10f)
		{
			player.velocity2 = rigidbody.velocity;
			player.velocity2.x = -10f;
		}
		else if (rigidbody.velocity.x > 10f)
		{
			player.velocity2 = rigidbody.velocity;
			player.velocity2.x = 10f;
		}
		else
		{
			player.velocity2 = rigidbody.velocity;
		}
		
		// PushBall starts only when the player faces the ball from beside it and stands more than
		// 1 unit below its centre; a dir other than ±1 skips this.
		if(player.dir==-1)
		{
			
			if(player.transform.position.x > transform.position.x)
			{
				if(player.transform.position.y < transform.position.y-1)
				{
					player.setPlayerState(MyBear.ActionState.PushBall);
				}
			}
		}else if(player.dir==1)
		{
			if(player.transform.position.x < transform.position.x)
			{
				if(player.transform.position.y < transform.position.y-1)
				{
					player.setPlayerState(MyBear.ActionState.PushBall);
				}
			}
		}
	}
	private void setPlayerExit()
	{
		player.isPushStone = false;
		player.isPushStoneZone = false;
		// A flying player keeps its state on leaving the ball.
		if(player.state != MyBear.ActionState.Fly)
		{
			player.setPlayerState(MyBear.ActionState.Idle);
		}
	}

	private void logicPlayerState()
	{
		if(player.dir==-1)
		{
			
			if(player.transform.position.x > transform.position.x)
			{
				if(player.transform.position.y < transform.position.y-1)
				{
					player.isPushStone = true;
				}else
				{
					player.isPushStone = false;
				}
			}else
			{
				player.isPushStone = false;
			}
		}else if(player.dir==1)
		{
			if(player.transform.position.x < transform.position.x)
			{
				if(player.transform.position.y < transform.position.y-1)
				{
					player.isPushStone = true;
				}else
				{
					player.isPushStone = false;
				}
			}else
			{
				player.isPushStone = false;
			}
		}

		// With the ball at y 5 and the player at 1.5, the gap is 3.5, which is above 3.2, so the
		// zone flag is set.
		if(transform.position.y - player.transform.position.y > 3.2f)
		{
			player.isPushStoneZone = true;
		}
		else
		{
			player.isPushStoneZone = false;
		}
	}
}
