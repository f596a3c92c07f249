/*
 * A trigger zone that switches the hero's terrain mode. A zone with start set copies its map type,
 * drift speeds and own x position onto the hero on entry. For PiaoLuo it also begins a drift
 * unless the hero is already drifting. A zone with start cleared ends a PiaoLuo drift and resets
 * the hero to Normal. HuaPo zones reset the hero to Normal when it leaves.
 */
using UnityEngine;

public class MapTypeControl : MonoBehaviour
{

	public MyBear.MapType mapType;
	private MyBear player;
	public bool start = true;
	public float piaoluoSpeed = -20f;
	public float piaoluofuSpeed = 10f;
	public float piaoluoXSpeed=15f;
	public void Awake(){
		// Fetched in Awake, so GameingController.Instance and its player must already exist when
		// this zone wakes.
		player = GameingController.Instance.PlayerControllerMemory.transform.GetComponent<MyBear>();
        
	}
	public void OnTriggerEnter(Collider other){
		if(other.CompareTag("Player")){
			if(start){
				player.mapType = mapType;
				player.piaoluoSpeed =piaoluoSpeed;
				player.piaoluofuSpeed = piaoluofuSpeed;
				player.xPos = transform.position.x;
				player.piaoluoXSpeed = piaoluoXSpeed;
				switch(player.mapType){
				case MyBear.MapType.PiaoLuo:
					if(player.state!=MyBear.ActionState.Piao && player.state!=MyBear.ActionState.PiaoFu){
						// Velocity is saved before jumpBedOnGround, so the direction check uses
						// the speed from before that call.
						Vector3 temp = player.velocity3;
						player.jumpBedOnGround();
						// With dir 1, rightward motion gives velocity2.x = 10 and leftward gives
						// -10. Zero horizontal motion leaves velocity2.x untouched.
						if(temp.x>0){
						player.velocity2.x=player.dir*10;
						}else if(temp.x<0){
							player.velocity2.x=-player.dir*10;
						}
						player.setPlayerState(MyBear.ActionState.PiaoStart);
					}
					break;
				}
			}else{
					// Switches on the hero's current mode, not on this zone's mapType.
					switch(player.mapType){
				case MyBear.MapType.PiaoLuo:
						player.piaoluoEnd(player.jiangluosan2.transform);
						player.setPlayerState(MyBear.ActionState.JumpDown);
						break;
					}
				// Set after the switch so the PiaoLuo case still sees the old mode.
				player.mapType = MyBear.MapType.Normal;
			}
		}
	}
	public void OnTriggerExit(Collider other){
		if(mapType==MyBear.MapType.HuaPo){
			if(other.CompareTag("Player")){
				player.mapType = MyBear.MapType.Normal;
			}
		}
	}
}
