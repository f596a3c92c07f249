/*
 * Moves a platform back and forth between A_Position and B_Position with DOTween and carries the
 * player and penguin while they stand on it. IniFunc picks the starting mode: an auto lift starts
 * moving at once, and an organ lift waits for setActivation, which the lock classes call on their
 * targets. Each leg's completion callback starts the opposite leg, so the lift cycles until its
 * tween is killed. Triggers attach the riders, and Update detaches them once the player drops
 * below the platform's top.
 */
using UnityEngine;
using DG.Tweening;

public class LiftController : OrganBase 
{
	internal GameingController m_gameingController;

	public LiftType liftType;

	[HideInInspector]
	public GameObject player;

	public float liftTime = 5f;

	public float liftDelayTime = 1f;

	public Ease actions = Ease.OutCubic;

	public Vector3 A_Position = new Vector3(0f, 0f, 0f);

	public Vector3 B_Position = new Vector3(0f, 0f, 0f);

	private BoxCollider liftBox;

	private BoxCollider liftBox2;

	public Animator handL;

	public Animator handR;

	private MyBear myPlayer;

	public bool isSkillStop;

	private bool isIn;

	private bool isActivationLift;

	/// <summary>
	/// True while the current or last leg heads to A; setPlay reads it to resume in the same
	/// direction.
	/// </summary>
	private bool isA = false;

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
		player = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.gameObject;
		myPlayer = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
		if (player != null)
		{
			// Needs at least two BoxColliders on this object; with fewer, the index throws.
			liftBox = gameObject.GetComponents<BoxCollider>()[0];
			liftBox2 = gameObject.GetComponents<BoxCollider>()[1];
			switch (liftType)
			{
			case LiftType.auto:
				setActivation();
				break;
			case LiftType.organ:
				setDeactivation();
				break;
			default:
				break;
			}
		}
		if(isSkillStop)
		{
			ItemSceneController.Instance.OrganList.Add (this);
		}
	}
	
	private void Update()
	{
		if (player == null)
		{
			return;
		}
		// The colliders are live only while the player is above the platform's top, which is the
		// centre plus half the first box's local height. A lift at y 2 with size.y 1 needs the
		// player above 2.5, so the player can pass up through it from below.
		if (player.transform.position.y > gameObject.transform.position.y + liftBox.size.y / 2f)
		{
			liftBox.enabled = true;
			liftBox2.enabled = true;
		}
		else
		{
			liftBox.enabled = false;
			liftBox2.enabled = false;
			// isIn is set only by OnTriggerEnter, so riders are detached here once per boarding.
			if (isIn)
			{
				isIn = false;
				player.transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
				BearMainController.s_bearMainController.GameingControllerMemory.PenguinControllerMemory.transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
			}
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			isIn = true;
			player.transform.parent = gameObject.transform;
			BearMainController.s_bearMainController.GameingControllerMemory.PenguinControllerMemory.transform.parent = gameObject.transform;
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			player.transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
			BearMainController.s_bearMainController.GameingControllerMemory.PenguinControllerMemory.transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
		}
	}

	public void OnTriggerStay(Collider other)
	{
		// Re-attaches the player on each physics step of overlap, unless the player's isDiantiOut
		// flag is set.
		if (!myPlayer.isDiantiOut && other.CompareTag("Player"))
		{
			player.transform.parent = gameObject.transform;
		}
	}

	private void moveToB()
	{
		isA = false;
		// The delay runs before each leg, so a full cycle takes 2 × (liftTime + liftDelayTime),
		// which is 12 seconds with the defaults.
		this.transform.DOMove(B_Position,liftTime).SetEase(actions).OnComplete(moveToA).SetDelay(liftDelayTime);
	}

	private void moveToA()
	{
		isA = true;
		this.transform.DOMove(A_Position,liftTime).SetEase(actions).OnComplete(moveToB).SetDelay(liftDelayTime);
	}

	public override void setActivation()
	{
		// Stops repeated calls from several switches from restarting the cycle; each activation
		// begins with a leg toward A.
		if (!isActivationLift)
		{
			isActivationLift = true;
			moveToA();
			// handR is used without its own check, so it must be set whenever handL is.
			if (handL != null)
			{
				handL.SetBool("unlock", true);
				handR.SetBool("unlock", true);
			}
		}
	}

	public override void setDeactivation()
	{
		// Kills the tween, so activating again starts a fresh moveToA rather than resuming.
		DOTween.Kill (transform);
		isActivationLift = false;
		if (handL != null)
		{
			handL.SetBool("unlock", false);
			handR.SetBool("unlock", false);
		}
	}

	public override void setPlay ()
	{
		// A fresh tween toward the paused leg's end starts from the current position, with the
		// full liftTime and delay.
		if(isSkillStop && !isActivationLift)
		{
			isActivationLift = true;

			if(isA)
			{
				moveToA();
			}else{
				moveToB();
			}
			if (handL != null)
			{
				handL.SetBool("unlock", true);
				handR.SetBool("unlock", true);
			}
		}
	}

	public override void setPause()
	{
		if(isSkillStop)
		{
			setDeactivation ();
			DOTween.Kill (transform,false);
		}
	}
	
	public enum LiftType
	{
		auto,
		organ
	}
}
