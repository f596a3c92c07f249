/*
 * When a Scene_SafeStone ball enters its trigger, the camera follows the ball and the player is
 * held under script control. After leaveTime seconds the camera returns to the player and control
 * is released.
 */
using UnityEngine;

public class LookStoneballControl : MonoBehaviour 
{
	public float leaveTime = 2f;

	private MyBear player;

	private BearCameraController cam;

	private int state = 0;

	private Transform stoneTranf;

	public void Awake()
	{
		player = GameingController.Instance.PlayerControllerMemory.transform.GetComponent<MyBear>();
		cam = BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory;

	}

	public void Update()
	{
		if(state == 1)
		{
			// leaveTime is never restored, so a later ball entering releases control on the next
			// frame.
			leaveTime-=Time.deltaTime;
			if(leaveTime<0)
			{
				state = 2;
				cam.isLookStoneBall = false;
				if(cam.target == stoneTranf)
				{
					cam.target = player.transform;
				}
				cam.resetSmoothing();
				player.isScriptControl = false;
				player.scriptState = 0;
			}
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Scene_SafeStone"))
		{
			cam.isLookStoneBall = true;
			stoneTranf = other.transform;
			cam.target = stoneTranf;
			cam.setSmoothing(10);
			cam.initLookOrgan();
			
			player.isScriptControl = true;
			player.scriptState = -1;
			state = 1;
		}
	}

}
