/*
 * Moves a platform back and forth between A_Position and B_Position with DOTween. Each leg lasts
 * liftTime after a liftDelayTime pause, because moveToB and moveToA chain to each other on
 * completion. In auto mode the loop starts from Start or Initlization. In organ mode it waits for
 * setActivation, which starts it only once, and setDeactivation pauses the tweens on this
 * transform.
 */
using UnityEngine;
using DG.Tweening;

public class FireBoxLiftControl : OrganBase
{
	internal GameingController m_gameingController;
	public enum LiftType
	{
		auto,
		organ,
	}

    public LiftType liftType;
	public float liftTime=5;
	public float liftDelayTime=1;
	public Ease actions=Ease.InOutQuad;

	public OrganBase[] items;
	public Vector3 A_Position;
	public Vector3 B_Position;
	private bool isBack=false;
	private bool isActivationLift=false;
	private void Start()
	{
		IniFunc();
	}
	public void Initlization(GameingController gameingController)
	{
		m_gameingController = gameingController;
		IniFunc();
	}
	public void IniFunc()
	{
		switch (liftType)
		{
		case LiftType.auto:
			isActivationLift=true;
			moveToB();
			break;
		case LiftType.organ:
			isActivationLift=false;
			break;
		default:
			break;
		}
	}
	private void moveToB()
	{
		transform.DOMove(B_Position,liftTime,false).SetEase(actions).OnComplete(moveToA).SetDelay(liftDelayTime);
	}
	private void moveToA()
	{
		transform.DOMove(A_Position,liftTime,false).SetEase(actions).OnComplete(moveToB).SetDelay(liftDelayTime);
	}

	public override void setActivation ()
	{
		if(!isActivationLift)
		{
			isActivationLift=true;
			moveToA();
		}
	}
	
	public override void setDeactivation ()
	{
		DOTween.Pause(transform);
		isActivationLift=false;
	}
}
