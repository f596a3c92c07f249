/*
 * While the Player stays inside this zone, it is reparented to the scene's InitObjParent every
 * physics step and isDiantiOut is set; the flag clears when the player leaves.
 */
using UnityEngine;

public class DianTiOut : MonoBehaviour {
	[HideInInspector]
	public GameObject player;

    private MyBear myPlayer;
	public void Awake()
	{
		player = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.gameObject;
        myPlayer = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
	}

	public void OnTriggerStay(Collider other)
	{
		if(other.CompareTag("Player")){
            // Undoes parenting such as Lift2Controller's, so the player stops moving with the
            // lift.
            player.transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
            myPlayer.isDiantiOut = true;
		}
	}
	
	public void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("Player")){
            myPlayer.isDiantiOut = false;
		}
	}
}
