using UnityEngine;

/// <summary>
/// Pit: drops the player, deals damage on the 30th frame inside it (or when the wait ends, if that
/// comes first), then returns a surviving player to the checkpoint.
/// </summary>
public class HoleControl : MonoBehaviour {

	private BearCameraController cam;
	private MyBear player;

	private bool isDownHole;

	private float waitTime;
	private float waitTimeMax = 1f;

	private int count;

	private int att;
	
	public void Awake()
	{
		DataOrgan data = GameData.getOrganData ("hole_" + GameBean.zhangIndex + "_" + GameBean.guanIndex);

		player = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;

		// Damage is the organ's att scaled by the base hp for this chapter and level.
		att = (int)(data.att * GameData.DATA_Gamebase.hpBase);

		cam = BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory;
	}

	private void Update()
	{

		// In JumpJump mode the pit follows 11 below the camera, and count 29 with a full wait
		// makes a fall hit and resolve on the next frame.
		if (player.mapType == MyBear.MapType.JumpJump) {
			transform.position = new Vector3(transform.position.x, cam.transform.position.y - 11f, 0);
			waitTime = waitTimeMax;
			count = 29;
		}

		if (isDownHole) {
			waitTime += Time.deltaTime;
			count ++;
			player.transform.Translate(Vector3.down * Time.deltaTime * 20);
			// Counts frames, not time; below 30 frames a second the hit lands as the wait ends.
			if(count == 30 || (count < 30 && waitTime >= waitTimeMax))
			{
				GameingController.Instance.PlayerControllerMemory.dieType = 1;
				player.UnderAttack(att);

			}
			if(waitTime >= waitTimeMax)
			{
				waitTime = 0;
				count = 0;
				isDownHole = false;

				GameingUIController.Instance.setMaskUI(false);
				ItemSceneController.Instance.refreshItem();

				// Only a player still alive is moved back; at 0 hp it is left where it fell.
				if(BearMainController.s_bearMainController.BearGameCacheControllerMemory.gameDataMemory.bearCurHP > 0)
				{
					player.transform.position = GameingCacheController.checkpoint;
					if(!cam.isBossWar)
					{
						cam.target = player.transform;
					}
					// Sets isSuper on the player after moving it back; it survived, so a later death
					// is not the pit's.
					player.isSuper = true;
					player.dieType = 0;
					player.DropBox();
				}
			}
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("Player")) {
			
			// During a boss fight the camera keeps its target.
			if(!cam.isBossWar)
			{
				cam.target = null;
			}
			player.DropBox();
			isDownHole = true;
			
			GameingUIController.Instance.setMaskUI(true);
		} else if (other.CompareTag ("Box1")) {
			// Objects tagged Box1 falling in are brought back through their BoxAI.
			other.gameObject.GetComponent<BoxAI>().Resurrection();
		}
	}
}
