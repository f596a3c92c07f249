using UnityEngine;

/// <summary>
/// The hero: runs with moveX, jumps, attacks, takes damage into the run cache, and follows the
/// modes that zones and devices set on it (slope, jump bed, drift, push, zip line, holds).
/// </summary>
public class MyBear : MyActor
{
	public enum ActionState
	{
		Idle,
		CG,
		Fly,
		JumpDown,
		Jump2_1,
		Hua,
		HuaGan,
		HuaGanEnd,
		PiaoStart,
		Piao,
		PiaoFu,
		PushBall,
		RaiseIdle
	}

	public enum MapType
	{
		Normal,
		HuaPo,
		JumpJump,
		PiaoLuo
	}

	public float speed = 8f;
	public float pushSpeed = 4f;
	public float jumpSpeed = 22f;
	public int jumpCountMax = 1;
	public float gravity = 65f;
	public int attack = 1;
	public Vector2 attPower = new Vector2(6f, 12f);
	public float attackTime = 0.3f;
	public string attackClip = "Attack";
	// CG holds the hero while the level fades in
	public float cgTime = 1.2f;
	// isSuper (set after a pit) wears off after this
	public float superTime = 2f;

	public ActionState state = ActionState.Idle;
	public MapType mapType = MapType.Normal;
	public CharacterController m_controller;
	public GameingCacheController gameCache;
	public SliderLineRayCaseFire sliderLineRaycaseFire;
	public Transform oPointPlayer;
	// Parachute of the drift
	public GameObject jiangluosan2;

	[HideInInspector]
	public float moveX;
	[HideInInspector]
	public float xPos;
	public float piaoluoSpeed = -20f;
	public float piaoluofuSpeed = 10f;
	public float piaoluoXSpeed = 15f;
	// Slide / push / drift push; kept on the ground only while sliding
	[HideInInspector]
	public Vector2 velocity2;
	// Jump bed launch; its x carries the hero until it lands
	[HideInInspector]
	public Vector2 velocity3;
	[HideInInspector]
	public Vector2 m_velocity;
	[HideInInspector]
	public int dieType;
	[HideInInspector]
	public int scriptState;
	[HideInInspector]
	public int jumpCount;
	// Input is ignored while set (scripted camera, slopes, beds)
	[HideInInspector]
	public bool isScriptControl;
	[HideInInspector]
	public bool isClimb;
	[HideInInspector]
	public bool isDiantiOut;
	[HideInInspector]
	public bool isHua;
	[HideInInspector]
	public bool isJump;
	[HideInInspector]
	public bool isJumpBed;
	[HideInInspector]
	public bool isPushStone;
	[HideInInspector]
	public bool isPushStoneZone;
	[HideInInspector]
	public bool isReleseing;
	[HideInInspector]
	public bool isSuper;
	[HideInInspector]
	public bool isSupperProp;
	[HideInInspector]
	public bool isSupperProp2;
	// Off once the level is won
	[HideInInspector]
	public bool m_isController = true;
	[HideInInspector]
	public bool m_jumpButtonDown;
	[HideInInspector]
	public bool m_leftMoveBtnUp;
	[HideInInspector]
	public bool m_rightMoveBtnUp;

	private Animation m_animation;
	private float m_cgTimer;
	private float m_superTimer;
	private float m_attackTimer;
	// Vine or ring held, or the pole cube that carries the hero
	private Transform m_hold;
	private Transform m_pole;
	private float m_holdTime;

	void Awake()
	{
		m_controller = GetComponent<CharacterController>();
		m_animation = GetComponent<Animation>();
		if (oPointPlayer == null)
		{
			oPointPlayer = transform;
		}
		ResetMotion();
	}

	// Called by GameingController at level start: the hero at the level's birth place.
	public void Initlization(GameingController gameingController)
	{
		gameCache = GameingCacheController.Instance;
		if (ItemSceneController.Instance != null && ItemSceneController.Instance.birthOfPlace != null)
		{
			transform.position = ItemSceneController.Instance.birthOfPlace.transform.position;
		}
		GameingCacheController.checkpoint = transform.position;
		ResetMotion();
		dieType = 0;
		m_isController = true;
		enabled = true;
	}

	void OnEnable()
	{
		// Revived after dying in a pit: back to the checkpoint.
		if (dieType == 1)
		{
			dieType = 0;
			transform.position = GameingCacheController.checkpoint;
			BearCameraController cam = GameingController.Instance.CameraControllerMemory;
			if (!cam.isBossWar)
			{
				cam.target = transform;
			}
		}
		m_velocity = Vector2.zero;
	}

	void Update()
	{
		float dt = Time.deltaTime;
		if (isSuper)
		{
			m_superTimer += dt;
			if (m_superTimer >= superTime)
			{
				isSuper = false;
				m_superTimer = 0;
			}
		}
		m_attackTimer -= dt;
		switch (state)
		{
		case ActionState.CG:
			m_cgTimer -= dt;
			if (m_cgTimer <= 0)
			{
				setPlayerState(ActionState.Idle);
			}
			return;
		case ActionState.HuaGan:
			// The zip line moves the hero; it lets go when the line drops it.
			if (sliderLineRaycaseFire == null || sliderLineRaycaseFire.curState != SliderLineRayCaseFire.actionState.None)
			{
				return;
			}
			setPlayerState(ActionState.JumpDown);
			break;
		case ActionState.RaiseIdle:
			if (m_pole != null)
			{
				// The pole carries the hero as its child until it hands it back.
				if (transform.parent == m_pole)
				{
					return;
				}
				Release(ActionState.JumpDown);
				break;
			}
			if (m_hold != null)
			{
				Vector3 p = m_hold.position;
				p.y -= m_controller.height * transform.lossyScale.y;
				p.z = transform.position.z;
				transform.position = p;
			}
			return;
		case ActionState.PiaoStart:
			setPlayerState(ActionState.Piao);
			break;
		}

		bool input = m_isController && !isScriptControl;
		float x = input ? moveX : 0f;
		bool slide = isHua || mapType == MapType.HuaPo;
		if (x != 0 && !slide)
		{
			setDir(x > 0 ? 1 : -1);
		}
		float y;
		if (state == ActionState.Piao || state == ActionState.PiaoFu)
		{
			// Drift: down at piaoluoSpeed, up at piaoluofuSpeed while jump is held.
			ActionState s = input && m_jumpButtonDown ? ActionState.PiaoFu : ActionState.Piao;
			if (s != state)
			{
				setPlayerState(s);
			}
			m_velocity.y = s == ActionState.PiaoFu ? piaoluofuSpeed : piaoluoSpeed;
			m_velocity.x = x * piaoluoXSpeed + velocity2.x;
			y = m_velocity.y;
		}
		else
		{
			m_velocity.y -= gravity * dt;
			if (slide)
			{
				m_velocity.x = velocity2.x;
				y = m_velocity.y + velocity2.y;
			}
			else
			{
				m_velocity.x = x * (isPushStone ? pushSpeed : speed) + velocity2.x + velocity3.x;
				y = m_velocity.y;
			}
		}
		m_controller.Move(new Vector3(m_velocity.x, y, 0) * dt);

		if (m_controller.isGrounded)
		{
			m_velocity.y = -gravity * dt;
			jumpCount = 0;
			if (!slide)
			{
				velocity2 = Vector2.zero;
			}
			if (isJumpBed)
			{
				// JumpJump keeps bouncing with the bed's launch.
				if (mapType == MapType.JumpJump && velocity3.y > 0)
				{
					m_velocity.y = velocity3.y;
					setPlayerState(ActionState.Jump2_1);
					return;
				}
			}
			// Landing ends a bed's flight; a jump that kept a bed's or slope's control gives it back.
			jumpBedOnGround();
			if (state == ActionState.Fly || state == ActionState.JumpDown || state == ActionState.Jump2_1 || state == ActionState.HuaGanEnd)
			{
				setPlayerState(isHua ? ActionState.Hua : ActionState.Idle);
			}
		}
		else if (jumpCount == 0 && !isJumpBed)
		{
			// Walked off an edge: the ground jump is spent.
			jumpCount = 1;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (!enabled || m_hold != null || Time.time < m_holdTime)
		{
			return;
		}
		if (state == ActionState.CG || state == ActionState.HuaGan || state == ActionState.RaiseIdle)
		{
			return;
		}
		HuaGanAI pole = other.GetComponent<HuaGanAI>();
		if (pole != null)
		{
			m_pole = pole.moveCube.transform;
			Hold(m_pole);
			return;
		}
		// Vines (tagged by TengWanController) and rings are caught in the air.
		if (!m_controller.isGrounded && (other.CompareTag("Scene_Tengman") || IsRing(other.gameObject)))
		{
			isClimb = true;
			Hold(other.transform);
		}
	}

	private bool IsRing(GameObject obj)
	{
		ItemSceneController isc = ItemSceneController.Instance;
		return isc != null && isc.DiaohuanControllerMemory != null && System.Array.IndexOf(isc.DiaohuanControllerMemory.m_diaohuanGameobj, obj) >= 0;
	}

	private void Hold(Transform t)
	{
		m_hold = t;
		m_velocity = Vector2.zero;
		setPlayerState(ActionState.RaiseIdle);
	}

	private void Release(ActionState next)
	{
		m_holdTime = Time.time + 0.3f;
		m_velocity = Vector2.zero;
		setPlayerState(next);
	}

	public void setDir(int dir)
	{
		if (dir == 0)
		{
			return;
		}
		this.dir = dir;
		transform.eulerAngles = new Vector3(0, dir > 0 ? 0 : 180, 0);
	}

	public void setPlayerState(ActionState state)
	{
		this.state = state;
		if (state != ActionState.RaiseIdle)
		{
			m_hold = m_pole = null;
			isClimb = false;
		}
		switch (state)
		{
		case ActionState.CG:
			m_cgTimer = cgTime;
			m_velocity = Vector2.zero;
			break;
		case ActionState.HuaGan:
			// The press that reached the line does not drop the hero at once.
			m_jumpButtonDown = false;
			m_velocity = Vector2.zero;
			break;
		case ActionState.PiaoStart:
			m_velocity = Vector2.zero;
			if (jiangluosan2)
			{
				jiangluosan2.SetActive(true);
			}
			break;
		}
		PlayAnim(state.ToString());
	}

	private void PlayAnim(string clip)
	{
		if (m_animation != null && m_animation[clip] != null)
		{
			m_animation.CrossFade(clip);
		}
	}

	public void JumpButtonDown()
	{
		if (!enabled)
		{
			return;
		}
		m_jumpButtonDown = true;
		if (!m_isController || isScriptControl)
		{
			return;
		}
		if (isClimb)
		{
			Release(ActionState.Fly);
			m_velocity.y = jumpSpeed;
			jumpCount = 1;
			return;
		}
		switch (state)
		{
		case ActionState.CG:
		case ActionState.HuaGan:
		case ActionState.RaiseIdle:
		case ActionState.PiaoStart:
		case ActionState.Piao:
		case ActionState.PiaoFu:
			return;
		}
		if (jumpCount >= jumpCountMax)
		{
			return;
		}
		jumpCount++;
		isJump = true;
		m_velocity.y = jumpSpeed;
		setPlayerState(ActionState.Fly);
	}

	public void JumpButtonUp()
	{
		m_jumpButtonDown = false;
	}

	public void Attack()
	{
		if (!enabled || !m_isController || isScriptControl)
		{
			return;
		}
		// On a vine or ring the attack button climbs down.
		if (isClimb)
		{
			Release(ActionState.JumpDown);
			return;
		}
		if (m_attackTimer > 0 || state == ActionState.CG || state == ActionState.HuaGan || state == ActionState.RaiseIdle)
		{
			return;
		}
		m_attackTimer = attackTime;
		PlayAnim(attackClip);
		// The reach is the designer constant that the grass reads too
		float attackDis = BearMainController.s_bearMainController.ConstantValueControllerMemory.attackDis;
		RaiseAtcEvent(attack, attackDis, attPower, true);
		if (ItemSceneController.Instance != null)
		{
			foreach (GameObject obj in ItemSceneController.Instance.getEnemysInScreen())
			{
				MyActor actor = obj.GetComponent<MyActor>();
				if (actor != null)
				{
					actor.UnderAttack(attack, attackDis, attPower, true);
				}
			}
		}
	}

	// The button is let go: the attack pose gives way to the state's own animation.
	public void AttackEnd()
	{
		PlayAnim(state.ToString());
	}

	public void UnderAttack(int att)
	{
		if (!enabled || isSuper || isSupperProp)
		{
			return;
		}
		GameingCacheData data = GameingCacheController.Instance.gameDataMemory;
		data.bearCurHP = Mathf.Max(0, data.bearCurHP - att);
		GameingUIController.Instance.UpdateHp();
		if (data.bearCurHP <= 0)
		{
			// Dead: no input until ClickResurgence enables the hero again.
			enabled = false;
			GameingUIController.Instance.OpenGameOverUI(0);
		}
	}

	// Ends a jump bed flight (landing, or a drift taking over).
	public void jumpBedOnGround()
	{
		isJumpBed = false;
		velocity3 = Vector2.zero;
		// A bed that took control gives it back when its jump ends.
		if (isJump)
		{
			isJump = false;
			if (!isHua)
			{
				isScriptControl = false;
				scriptState = 0;
			}
		}
	}

	public void piaoluoEnd(Transform parachute)
	{
		parachute.gameObject.SetActive(false);
		velocity2 = Vector2.zero;
		m_velocity = Vector2.zero;
	}

	// Lets go of a carried box (a Box1 child).
	public void DropBox()
	{
		for (int i = transform.childCount - 1; i >= 0; i--)
		{
			Transform child = transform.GetChild(i);
			if (child.CompareTag("Box1"))
			{
				child.parent = transform.parent;
			}
		}
	}

	// After game over: a plain standing hero, out of the player's hands until the next start.
	public void Rest()
	{
		ResetMotion();
		m_isController = false;
		setPlayerState(ActionState.Idle);
	}

	private void ResetMotion()
	{
		m_velocity = velocity2 = velocity3 = Vector2.zero;
		mapType = MapType.Normal;
		isHua = isJump = isJumpBed = isPushStone = isPushStoneZone = isClimb = isSuper = false;
		isSupperProp = isSupperProp2 = isReleseing = false;
		isScriptControl = m_jumpButtonDown = false;
		scriptState = 0;
		jumpCount = 0;
		m_hold = m_pole = null;
		if (jiangluosan2)
		{
			jiangluosan2.SetActive(false);
		}
	}
}
