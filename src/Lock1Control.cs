/*
 * Acts as a pressure switch. The player, Box1 boxes, snowballs and Scene_SafeStone balls entering
 * its trigger are tracked in onSwitch and press the item plate down, after which every target
 * organ is activated. Release depends on myType: Normal stays on, Out switches off as soon as the
 * switch is empty, and Countdown switches off after the switch has been empty for countdownTimeMax
 * seconds. Release raises the plate and then deactivates the targets, with an optional one-time
 * camera pan to showTarget on the first press and the first release.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class Lock1Control : OrganBase
{
	public enum Type
	{
		Normal,
		Countdown,
		Out
	}

    public Type myType;
	
	public Transform item;

    public GameObject[] target;

	private List<GameObject> onSwitch = new List<GameObject>();

    /// <summary>
    /// Reset only on expiry, so stepping back on pauses the countdown and stepping off resumes it
    /// from what was left. With 4 s and 2.5 s spent empty, a step on and off leaves 1.5 s.
    /// </summary>
    private float countdownTime=4f;

    public float countdownTimeMax = 4f;

	/// <summary>
	/// Counts camera pans: 0 before the first press, 1 after the opening pan and 2 after the
	/// closing pan. From then on, presses and releases go straight to the targets.
	/// </summary>
	private int showCount;

	private BearCameraController cam;

	public Transform showTarget;

	public bool isLook=false;
	
	public void Awake()
	{
		countdownTime = countdownTimeMax;
		if(isLook)
		{
			cam = BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory;
		}
	}

    public void Update()
    {
        // An object destroyed while on the switch never leaves its trigger.
        onSwitch.RemoveAll(o => o == null);
        switch (myType)
        {
            case Type.Normal:
                break;
            case Type.Countdown:
                if (isActivation && onSwitch.Count <= 0 && !BearCameraController.isCamLookOrgan)
                {
                    countdownTime -= Time.deltaTime;
                    if (countdownTime <= 0f)
                    {
                        countdownTime = countdownTimeMax;
                        isActivation = false;
                        item.DOLocalMoveY(0, 0.2f).OnComplete(lookTargetClose);
                    }
                }
                break;
            case Type.Out:
                if (isActivation && onSwitch.Count <= 0)
                {
                    isActivation = false;
                    item.DOLocalMoveY(0, 0.2f).OnComplete(lookTargetClose);
                }
                break;
            default:
                break;
        }

		// Drops at most one entry per frame: one for a repeated Player tag, or a Box1 whose BoxAI
		// hp has reached zero, which would otherwise keep the switch held.
		bool playerSeen = false;
		for(int i=0;i<onSwitch.Count;i++)
		{
			if("Player" == onSwitch[i].tag)
			{
				if(playerSeen)
				{
					onSwitch.Remove(onSwitch[i]);
					break;
				}
				playerSeen = true;
			}
			if("Box1" == onSwitch[i].tag && onSwitch[i].GetComponent<BoxAI>().m_hp <= 0)
			{
				onSwitch.Remove(onSwitch[i]);
				break;
			}
		}
    }
    public void OnTriggerEnter(Collider other)
    {
		if(other.tag == "Player" || other.tag =="Box1" || other.tag == "SnowBall" || other.tag =="Scene_SafeStone")
        {
            onSwitch.Add(other.gameObject);
            // Every qualifying entry replays the press and calls activation again, so the targets
            // get setActivation once for each object that steps on.
            item.DOLocalMoveY(-0.17f, 0.2f).OnComplete(lookTarget);
        }
    }

	public void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player" || other.tag =="Box1" || other.tag == "SnowBall" || other.tag =="Scene_SafeStone")
		{
			onSwitch.Remove(other.gameObject);
		}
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
		for (int i = 0; i < target.Length; i++)
		{
			OrganBase organ = target[i].GetComponent<OrganBase>();
			organ.setActivation();
		}
		isActivation = true;
    }
	
    public override void deactivation()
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
