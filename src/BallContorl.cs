/*
 * A spawned ball that damages the Player on collision and destroys itself destoryTime seconds
 * after setDestroy; DoorballControl sets both fields before calling it.
 */
using UnityEngine;

public class BallContorl : MonoBehaviour
{
	[HideInInspector]
	public int m_attack=10;
	[HideInInspector]
	public float destoryTime=10;

	
	public void Awake ()
	{
		tag = "SnowBall";
		gameObject.layer = TagLayerManager.Layer_Snow;
	}
	private void Attack()
	{
		BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.UnderAttack(m_attack);
	}	
	public void OnCollisionEnter(Collision collision)
	{
		if(collision.collider.CompareTag("Player")){
			Attack();
		}
	}
	public void setDestroy()
	{
		Destroy(gameObject,destoryTime);
	}
}
