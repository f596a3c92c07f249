/*
 * Works as a lever struck by the player's attacks, which it receives through MyActor.atcEvent. A
 * hit that passes the range and facing checks shows itemOpen and activates every target organ. In
 * Countdown mode Update counts up to countdownTimeMax while the lock is active and the camera is
 * not on an organ, blinking faster as time runs out, then closes. The first open and the first
 * close can each hand the camera to showTarget instead of acting directly.
 */
using UnityEngine;

public class Lock2Control : OrganBase 
{
	public enum Type
	{
		Normal,
		Countdown
	}
	
	public Type myType;
	
	public GameObject itemOpen;

	public GameObject itemClose;

	public GameObject[] target;

	public float countdownTimeMax = 4f;
	
	private float countdownTime=0f;
	
	private int inCount=0;
	
	private int showCount=0;

	private BearCameraController cam;

	public Transform showTarget;
	
	public bool isLook=false;

	private float flashTime=0f;
	
	private int flashCount=0;
	
	private bool isFlash =false;
	
	public void Awake()
	{
		tag = "Organ";
		if(isLook)
		{
			cam = BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory;
		}

		MyActor.atcEvent+=UnderAttack;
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
				// Blinking starts when under 5 seconds remain, which is from the start with the
				// default 4. The toggle period in frames is the remaining time minus flashTime,
				// truncated, plus 10, with a floor of 2. With 3.5 s left and flashTime 0.6, that
				// is 12 frames, and it falls toward 2 as flashTime grows three times faster than
				// real time.
				if(countdownTimeMax-countdownTime < 5f)
				{
					flashTime+=Time.deltaTime*3;
					flashCount++;
					int divisor = (int)(countdownTimeMax-countdownTime - flashTime) + 10;

					if(divisor<2)divisor=2;

					if(flashCount%divisor==0)
					{
						isFlash = !isFlash;
					}
				}
				if(isFlash)
				{
					itemOpen.SetActive(false);
					itemClose.SetActive(true);
				}else
				{
					itemOpen.SetActive(true);
					itemClose.SetActive(false);
				}
				
				countdownTime+=Time.deltaTime;
				if (countdownTime >= countdownTimeMax)
				{
					countdownTime = 0f;
					flashCount = 0;
					isFlash = false;
					flashTime = 0f;
					isActivation = false;
					// Closing runs only when at least one target still reports isActivation;
					// otherwise the lever just stops counting.
					bool anyActive = false;
					for(int i = 0; i < target.Length; i++)
					{
						OrganBase organ = target[i].GetComponent<OrganBase>();
						if (organ.isActivation)
						{
							anyActive = true;
						}
					}
					if(anyActive)
					{
						lookTargetClose();
					}
				}
			}
			break;
		default:
			break;
		}

	}
	
	override public void UnderAttack(int att, float dis, Vector2 attPower, bool isDir)
	{
		// Ignores hits from farther than dis. With isDir the player must face the lock: standing
		// left of it needs dir 1, and standing right needs dir -1.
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

		// A hit while already active calls setActivation on the targets again but leaves
		// countdownTime where it was.
		lookTarget();
	}

	private void lookTarget()
	{
		if(isLook)
		{
			if(showCount==0 && showTarget!=null)
			{
				showCount++;
				itemOpen.SetActive(true);
				itemClose.SetActive(false);
				cam.isOpenOrgan = true;
				MyTools.setCamTarget (cam, showTarget, this);
			}else
			{
				activation();
			}
		}else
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
			}else
			{
				deactivation();
			}
		}else
		{
			deactivation();
		}
	}

	public override void activation()
    {
		itemOpen.SetActive(true);
		itemClose.SetActive(false);
		isActivation = true;
		for (int i = 0; i < target.Length; i++)
		{
			OrganBase organ = target[i].GetComponent<OrganBase>();
			organ.setActivation();
		}
    }
	
    public override void deactivation()
	{
		itemOpen.SetActive(false);
		itemClose.SetActive(true);
		isActivation = false;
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
