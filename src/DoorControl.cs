/*
 * An animated door tagged Map whose Animator isOpen flag comes from the starting state in Awake,
 * then from setActivation (open) and setDeactivation (closed).
 */
using UnityEngine;

public class DoorControl : OrganBase
{
	public enum State
	{
		open,
		close,
	}
	public Animator anim;
	public State state = State.close;
	
	public void Awake()
	{
		tag="Map";
		switch (state)
		{
		case State.open:
			anim.SetBool("isOpen",true);
			break;
		case State.close:
			break;
		default:
			break;
		}
	}
	public override void setActivation ()
	{
		isActivation = true;
		anim.SetBool("isOpen",true);
	}
	
	public override void setDeactivation ()
	{
		isActivation = false;
		anim.SetBool("isOpen",false);
	}
}
