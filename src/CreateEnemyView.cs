/*
 * Scripts a boss-room entrance as a state machine stepped in Update. A player entering the trigger
 * starts state 0, which holds player control for waitTimeMax and then pans the camera to the first
 * door. Once that pan ends, the doors are deactivated and the camera turns to this object's first
 * child; after that move the sibling CreateEnemyControl is activated. State 6 waits for that group
 * to finish and then reactivates the doors. Leaving the trigger jumps to state 7 and hands the
 * camera back to the player.
 */
using UnityEngine;

public class CreateEnemyView : MonoBehaviour {

	public Transform[] door;

	private float waitTime;
	public float waitTimeMax = 1.5f;
	
	private CreateEnemyControl bos;

	private BearCameraController cam;

	/// <summary>
	/// -1 is idle until the player enters; states 2 and 3 do nothing and 8 is the end.
	/// </summary>
	private int state = -1;

	public void Awake()
	{
		cam = BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory;
	}

	public void Update()
	{
		switch (state) {
			
		case 0:
			// Control is reasserted every frame of the wait and released only when the wait ends.
			BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.isScriptControl = true;
			BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.scriptState = 0;
			waitTime += Time.deltaTime;
			if(waitTime >= waitTimeMax)
			{
				cam.target = door[0];
				waitTime = 0;
				state = 1;
				BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.isScriptControl = false;
			}
			break;
		case 1:
			if(cam.getMoveFinish())
			{
				state = 4;
				for(int i = 0; i < door.Length; i++)
				{
					OrganBase organ = door[i].GetComponent<OrganBase>();
					organ.setDeactivation();
				}
			}
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			waitTime += Time.deltaTime;
			if(waitTime >= waitTimeMax)
			{
				cam.target = transform.GetChild(0);
				cam.lookBossWar();
				waitTime = 0;
				state = 5;
			}
			break;
		case 5:
			if(cam.getMoveFinish())
			{
				state = 6;

				// Fetched here rather than in Awake, so state 6 relies on state 5 having run.
				bos = transform.GetComponent<CreateEnemyControl>();
				bos.setActivation();
				BearCameraController.isCamLookOrgan = false;
				GameingUIController.Instance.setMaskUI(false);
			}
			break;
		case 6:
			if(bos.isFinish())
			{
				for(int i = 0; i < door.Length; i++)
				{
					OrganBase organ = door[i].GetComponent<OrganBase>();
					organ.setActivation();
				}
				state = 8;
			}
			break;
		case 7:
			waitTime += Time.deltaTime;
			if(waitTime >= waitTimeMax)
			{
				cam.lookState = 1;
				cam.isBossWar = false;
				waitTime = 0;
				state = 8;
			}
			break;
		}
	}
	
	public void OnTriggerEnter(Collider other)
	{
		// Only the first entry starts the sequence; after an exit the state is 7 or 8, so entering
		// again does nothing.
		if (state == -1 && other.CompareTag ("Player"))
		{
			state = 0;
			
			GameingUIController.Instance.setMaskUI(true);
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if (other.CompareTag ("Player")) {
			// Leaving before the spawns start also undoes what state 5 would have released.
			if (state <= 5)
			{
				BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.isScriptControl = false;
				BearCameraController.isCamLookOrgan = false;
				GameingUIController.Instance.setMaskUI(false);
			}
			state = 7;
			cam.isBossWar = false;
			cam.target = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.transform;
		}
	}


}
