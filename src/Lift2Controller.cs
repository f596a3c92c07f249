/*
 * A one-way falling lift. When the Player enters its trigger, the player becomes its child, and on
 * the next frame Update starts the fall: the player is detached, and after waitDownTimeMax the
 * lift slides to y -40 over downTime. On arrival it shrinks to zero scale, returns to its start
 * point, grows back after waitResetTimeMax and re-enables both colliders. While enabled it listens
 * to GameingController's scene initialization event, which reruns the setup.
 */
using UnityEngine;
using DG.Tweening;
public class Lift2Controller : OrganBase
{
	internal GameingController m_gameingController;
	public enum LiftType
	{
		auto,
		organ,
	}
	
	public GameObject player;
	private bool isBack=false;
	private bool isActivationLift=false;
	public BoxCollider liftBox;
	public BoxCollider liftBox2;
	private bool isNew=false;
	private Vector3 _scale=Vector3.one;
	public Ease actions=Ease.InOutQuad;
	public float downTime=3f;
	private Vector3 initOpoint=Vector3.zero;
	public float waitDownTimeMax=0.5f;
	public float waitResetTimeMax=0.5f;
	#region 初始化
	void OnEnable()
	{
		GameingController.delegateIniSceneObjectEvent += Initlization;
	}
	
	//取消监听
	void OnDisable()
	{
		//一定要取消监听  否则切换场景之时 会存在调用空方法的错误
		GameingController.delegateIniSceneObjectEvent -= Initlization;
	}
	
	void OnDestroy()
	{
		//一定要取消监听  否则切换场景之时 会存在调用空方法的错误
		GameingController.delegateIniSceneObjectEvent -= Initlization;
		liftBox=null;
	}

	private void Start()
	{
		// Captured once here, so the regrow in actionReset returns to the scale the lift had at
		// Start.
		_scale=transform.localScale;
		IniFunc();
	}
	public void Initlization(GameingController gameingController)
	{
		m_gameingController = gameingController;
		IniFunc();
	}
	#endregion


	public void IniFunc()
	{
		player=BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.gameObject;
		liftBox=gameObject.GetComponent<BoxCollider>();
		// The start point the lift jumps back to after each fall.
		initOpoint=transform.position;
	}
	private void Update()
	{
		if(player==null){
			return;
		}
		if(isActivation)
		{
			isActivation=false;
			actionDown();
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player")){
			// isActivation is reused as a one-shot request that Update consumes.
			isActivation=true;
			player.transform.parent=gameObject.transform;
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			liftBox2.enabled=false;
			player.transform.parent=BearMainController.s_bearMainController.InitObjParent.transform;
		}
	}
	
	private void actionDown()
	{
		player.transform.parent=BearMainController.s_bearMainController.InitObjParent.transform;
		Sequence mSequence = DOTween.Sequence();
		mSequence.SetDelay(waitDownTimeMax).Append(transform.DOMoveY(-40f,downTime,false).SetEase(actions).OnComplete(actionReset));
		mSequence.Play();
	}
	private void actionReset()
	{
		// liftBox stays off until resetFinish, so the lift cannot be triggered again while hidden
		// or regrowing.
		liftBox.enabled=false;
		transform.localScale=Vector3.zero;
		transform.position=initOpoint;
		Sequence mSequence = DOTween.Sequence();
		mSequence.SetDelay(waitResetTimeMax).Append(transform.DOScale(_scale,0.5f).SetEase(Ease.Linear).OnComplete(resetFinish));
		mSequence.Play();
	}
	private void resetFinish()
	{
		liftBox2.enabled=true;
		liftBox.enabled=true;
	}
}
