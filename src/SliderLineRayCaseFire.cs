/*
 * Carries the hero along a line using a state machine that Update steps each frame. In None it
 * raycasts forward up to 1000 units. A hit on a hero not in RaiseIdle moves moveCube to the hit
 * point and starts the ride. The hero is first eased under the cube, a step skipped when
 * isSupperProp is set. It is then pinned beneath the cube while the cube accelerates toward this
 * object, and released within 0.5 units. After a one-second Wait the ray is armed again.
 * SetHuaGanState sets values on entry, and Run advances each state.
 */
using UnityEngine;

public class SliderLineRayCaseFire : MonoBehaviour {

	public enum actionState
	{
			None,
			Start,
			SetPlayerPos,
			Moveing,
			End,
			Wait
	}

	public GameObject moveCube;

	public float moveSpeed = 0.5f; //移动速度

	public float addSpeed = 0.1f; //移动速度增加率

	private MyBear player;
	private float timer;
	private BoxCollider m_sliderCubeBoxCollider;
	public bool isClimbing = false;
	private bool setClimbing = false;

	private Vector3 fwd;		// This will store the vector that will represent the forward direction each frame
	public RaycastHit hit;		// This will store all the data for what was "hit" by the ray
	public GameObject HitObj;

	private Vector3 sliderTemp;
	private float setPlayerPosTime;
	private float waitTime;

	public actionState curState = actionState.None;

	void Start () {
		isClimbing = false;
		setClimbing = false;
		m_sliderCubeBoxCollider = moveCube.GetComponent<BoxCollider>();
		// Replaces the inspector value. Entering Start later sets it to 0.5 anyway.
		moveSpeed = 1.0f;
	}

	void Update () {
		// The player is resolved lazily, because the game controller may not exist on the first
		// frames.
		if (player == null) {
			if (BearMainController.s_bearMainController.GameingControllerMemory != null) {
				player = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
			}
		}

		if (player == null) {
			Debug.LogError("m_playerController is null!");
			return;
		}
		ReleseProp1();
		Run();
	}

	public void SetHuaGanState(actionState state)
	{
		curState = state;
		switch (curState) {
		case actionState.None:
			break;
		case actionState.Start:
			moveSpeed = 0.5f;
			// Uses the hit that Run's None case filled in this same frame.
			moveCube.transform.position = hit.point;
			player.sliderLineRaycaseFire = this;
			player.setPlayerState(MyBear.ActionState.HuaGan);
			// The offset height*1.5*scale.y/1.5 equals height*scale.y. For example, height 2 at
			// scale 1 puts the target 2 units below the cube.
			sliderTemp.Set(moveCube.transform.position.x,moveCube.transform.position.y-player.m_controller.height*1.5f*player.transform.localScale.y/1.5f,moveCube.transform.position.z);
			break;
		case actionState.SetPlayerPos:
			timer = 0;
			// One second per 10 units. For example, a hero 20 units away gets 2 seconds.
			setPlayerPosTime = Vector3.Distance(player.transform.position,sliderTemp)/10f;
			Debug.Log(setPlayerPosTime);
			break;
		case actionState.Moveing:
			break;
		case actionState.End:
			break;
		case actionState.Wait:
			timer = 0;
			waitTime = 1f;
			break;
		default:
			break;
		}
	}

	private void Run() {
		switch (curState) {
		case actionState.None:
			fwd  = transform.TransformDirection (Vector3.forward);
			if (Physics.Raycast (transform.position, fwd, out hit, 1000f)) {
				HitObj = hit.collider.gameObject;
				if (hit.collider.CompareTag ("Player")) {
					if(hit.collider.GetComponent<MyBear>().state != MyBear.ActionState.RaiseIdle){
					SetHuaGanState (actionState.Start);
					}
				}
			}
			break;
		case actionState.Start:
			if (!player.isSupperProp) {
				SetHuaGanState (actionState.SetPlayerPos);
			} else {
				SetHuaGanState (actionState.Moveing);
			}
			break;
		case actionState.SetPlayerPos:
			timer+=Time.deltaTime;
			if(timer>=setPlayerPosTime){
				SetHuaGanState (actionState.Moveing);
			}
			// Speed is 50*setPlayerPosTime = 5*distance per second, so the hero arrives in about
			// 0.2 s whatever the distance. It then waits out the rest of the timer. At distance 0
			// the timer is 0 and Moveing starts next frame.
			player.transform.position = Vector3.MoveTowards(player.transform.position,sliderTemp ,Time.deltaTime *50*setPlayerPosTime);
			break;
		case actionState.Moveing:
			//吸附
			if(player.isSupperProp){
				sliderTemp.Set(moveCube.transform.position.x,moveCube.transform.position.y-player.m_controller.height*1.5f*player.transform.localScale.y/1.5f,moveCube.transform.position.z);
				player.transform.position = Vector3.MoveTowards(player.transform.position,sliderTemp ,Time.deltaTime *100*setPlayerPosTime);
			}
			// This snap runs every frame regardless of the easing above. The hero ends each frame
			// exactly under the cube, offset by controller height times world x scale.
			sliderTemp.Set(moveCube.transform.position.x,moveCube.transform.position.y-player.m_controller.height*player.transform.lossyScale.x,moveCube.transform.position.z);
			player.transform.position = sliderTemp;

			//判断是否打破
			if(GameingController.Instance.PlayerControllerMemory.m_jumpButtonDown){
				// Leaves the ride, but the rest of this case still runs this frame, including the
				// cube move and end check.
				SetHuaGanState(actionState.None);
			}
			//移动
			moveSpeed+=addSpeed;

			moveCube.transform.position = Vector3.MoveTowards(moveCube.transform.position,this.transform.position ,moveSpeed * Time.deltaTime);

			// May override the None set by a jump this frame, sending the ride to End instead.
			if(Vector3.Distance(moveCube.transform.position,this.transform.position )<0.5f){
				SetHuaGanState(actionState.End);
			}
			break;
		case actionState.End:
			// End lasts a single frame: it switches to Wait and tells the hero the ride is over.
			SetHuaGanState(actionState.Wait);
			player.setPlayerState(MyBear.ActionState.HuaGanEnd);
			break;
		case actionState.Wait:
			timer+=Time.deltaTime;
			if(timer>=waitTime){
				// The cube stays where it stopped until the next Start moves it to a new hit
				// point.
				SetHuaGanState(actionState.None);
			}
			break;
		default:
			break;
		}
	}
	private void ReleseProp1() {
	}
}
