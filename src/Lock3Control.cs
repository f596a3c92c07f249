/*
 * Works as a lever struck by the player's attacks and is registered with ItemSceneController's
 * OrganList in Start. A hit that passes the range and facing checks swings item to -40 degrees and
 * then switches the targets. In Countdown mode the lever swings back to 23 degrees after
 * countdownTimeMax seconds active outside an organ camera view, then switches them back. The first
 * open and the first close can each pan the camera to showTarget instead of acting.
 */
using UnityEngine;
using DG.Tweening;

public class Lock3Control : OrganBase
{
	public enum Type
	{
		Normal,
		Countdown
	}
	
	public Type myType;
	
	public Transform item;
	
	public GameObject[] target;

	public float countdownTimeMax = 4f;
	
	/// <summary>
	/// Reset to countdownTimeMax in Awake and on expiry; later hits while active neither restart
	/// nor extend it.
	/// </summary>
	private float countdownTime = 4f;
	
	private float actionTime = 0.2f;
	
	private int showCount;
	
	private BearCameraController cam;
	
	public Transform showTarget;
	
	public bool isLook=false;

	/// <summary>
	/// When true, a hit turns the targets off and the reset turns them back on.
	/// </summary>
	public bool isCloseOrgan = false;
	
	public void Awake()
	{	
		tag = "Organ";
		countdownTime = countdownTimeMax;
		if(isLook)
		{
			cam = BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory;
		}

		MyActor.atcEvent+=UnderAttack;
	}

	private void Start()
	{	
		ItemSceneController.Instance.OrganList.Add (this);
	}

	public void Update()
	{
		switch (myType)
		{
		case Type.Normal:
			break;
		case Type.Countdown:
			if (isActivation && !BearCameraController.isCamLookOrgan)
			{
				countdownTime -= Time.deltaTime;
				if (countdownTime <= 0f)
				{
					countdownTime = countdownTimeMax;
					isActivation = false;
					item.DOLocalRotate(new Vector3(0f, 0f, 23f), actionTime).OnComplete(lookTargetClose);
				}
			}
			break;
		default:
			break;
		}
	}
	
	override public void UnderAttack(int att, float dis, Vector2 attPower, bool isDir)
	{
		// Ignores hits from farther than dis. With isDir, a player left of the lever must face
		// right (dir 1), and one right of it must face left (dir -1).
		if (Vector3.Distance(transform.position, BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.transform.position) > dis)
		{
			return;
		}
		
		int playerDir = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.dir;
		int organDir = (BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position.x < gameObject.transform.position.x ? -1 : 1);
		if(isDir)
		{
			if (organDir == -1)
			{
				if (playerDir == 1)
				{
					
				}else{
					return;
				}
			}else
			{
				if(playerDir == -1)
				{
					
				}else{
					return;
				}
				
			}
		}

		item.DOLocalRotate(new Vector3(0f, 0f, -40f), actionTime).OnComplete(lookTarget);
	}
	
	private void lookTarget()
	{
	    if(isLook)
	    {
	        if(showCount==0 && showTarget!=null)
	        {
	            showCount++;
	            cam.isOpenOrgan = true;
	            MyTools.setCamTarget (cam, showTarget, this);
	        }
	        else
	        {
	            activation();
	        }
	    }
	    else
	    {
	        activation();
	    }
	}
	
	private void lookTargetClose()
	{
	    if(isLook)
	    {
	        if(showCount==1 && showTarget!=null)
	        {
	            showCount++;
	            cam.isOpenOrgan = false;
	            MyTools.setCamTarget (cam, showTarget, this);
	        }	
	        else
	        {
	            deactivation();
	        }
	    }
	    else
	    {
	        deactivation();
	    }
	}
	
	public override void activation()
	{     
	    if(isCloseOrgan)
	    {
	        deactivateTargets();
	    }
	    else
	    {
	        activateTargets();
	    }
	    // The lever is active whichever call reached the targets; the countdown clears it.
	    isActivation = true;
	}
	
	/// <summary>
	/// Leaves isActivation alone; Update clears it before the return swing that leads here.
	/// </summary>
	public override void deactivation()
	{
	    if(isCloseOrgan)
	    {
	        activateTargets();
	    }
	    else
	    {
	        deactivateTargets();
	    }
	}

	private void activateTargets()
	{
		for (int i = 0; i < target.Length; i++)
		{
			OrganBase organ = target[i].GetComponent<OrganBase>();
			organ.setActivation();
		}
	}

	private void deactivateTargets()
	{
	    for (int i = 0; i < target.Length; i++)
	    {
	        OrganBase organ = target[i].GetComponent<OrganBase>();
	        organ.setDeactivation();
	    }
	}

    private void OnDestroy()
    {
	    MyActor.atcEvent-=UnderAttack;
    }
}
