/*
 * A bomb trap. When the Player enters its trigger while it is not paused, it plays the fuse
 * animation. Once that animation ends, Update calls boom, which damages the player only within
 * attRadius of centerPosition, shows an explosion effect for 1.5 seconds and destroys the bomb.
 */
using UnityEngine;

public class BoomControl:OrganBase
{
	public Animation animation;	
	public Transform centerPosition;
	public float attRadius=2f;
	public int att =20;
	public GameObject effectBoom;
	/// <summary>
	/// 0 is idle, 1 means the fuse animation is playing, 2 means exploded; setting 2 before boom
	/// keeps the explosion from firing twice.
	/// </summary>
	private int state=0;
	private MyBear player;
	private bool isPause=false;
	public void OnDrawGizmos()
	{
		if(centerPosition == null)
		{
			return;
		}

		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(centerPosition.position,attRadius);
	}

	public void Start()
	{
		player = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
		DataOrgan dataItem = GameData.getOrganData("boom_" + GameBean.zhangIndex + "_" + GameBean.guanIndex);
		att = (int)(dataItem.att * GameData.DATA_Gamebase.hpBase);
		ItemSceneController.Instance.OrganList.Add(this);
	}
	public void Update()
	{
		if(state==1&&!animation.isPlaying)
		{
			state=2;
			boom();
		}
	}
	public void OnTriggerEnter(Collider other)
	{
		if(isPause)
			return;
		if(other.CompareTag("Player"))
		{
			PlayerEnter();
		}
	}
	internal void PlayerEnter()
	{
		state=1;
		animation.CrossFade("m4_boom1",0.1f);
	}

	private void boom()
	{
		// The distance check is inclusive, e.g. with radius 2 a player exactly 2.0 away still
		// takes damage.
		if(Vector3.Distance(player.oPointPlayer.position,centerPosition.position)<=attRadius)
		{
			attPlayer();
		}
		GameObject effectBoomTemp= Instantiate(effectBoom) as GameObject;
		effectBoomTemp.transform.position=transform.position+Vector3.up*0.5f;
		Destroy(effectBoomTemp,1.5f);
		Destroy(gameObject);
	}

	private void attPlayer()
	{
		player.UnderAttack(att);
	}
	public override void setPause()
	{
		isPause=true;
	}
	
	public override void setPlay()
	{
		isPause=false;
	}
}
