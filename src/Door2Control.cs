/*
 * Opens and closes a two-leaf door built from HingeJoints. A closed leaf has its motor on and its
 * BoxCollider enabled; an open leaf has both off. Awake sets the starting state from initOpen, and
 * setActivation and setDeactivation invert it, so activation closes a door that started open and
 * opens one that started closed.
 */
using UnityEngine;

public class Door2Control : OrganBase
{
	public HingeJoint leftItem;
	public HingeJoint rightItem;
	public bool initOpen=false;

	
	public void Awake() 
	{
		if (initOpen) {
			// Open: with the motors off the hinges swing freely, and with the colliders disabled
			// the player can pass.
			leftItem.useMotor = false;
			rightItem.useMotor = false;
			leftItem.gameObject.GetComponent<BoxCollider>().enabled=false;
			rightItem.gameObject.GetComponent<BoxCollider>().enabled=false;
		} else {
			leftItem.useMotor = true;
			rightItem.useMotor = true;
			leftItem.gameObject.GetComponent<BoxCollider>().enabled = true;
			rightItem.gameObject.GetComponent<BoxCollider>().enabled = true;
		}
	}

	public override void setActivation ()
	{
		if (initOpen) {
			leftItem.useMotor = true;
			rightItem.useMotor = true;
			leftItem.gameObject.GetComponent<BoxCollider>().enabled = true;
			rightItem.gameObject.GetComponent<BoxCollider>().enabled = true;
		} else {
			leftItem.useMotor = false;
			rightItem.useMotor = false;
			leftItem.gameObject.GetComponent<BoxCollider>().enabled=false;
			rightItem.gameObject.GetComponent<BoxCollider>().enabled=false;
		}
	}
	
	public override void setDeactivation ()
	{
		if (initOpen) {
			leftItem.useMotor = false;
			rightItem.useMotor = false;
			leftItem.gameObject.GetComponent<BoxCollider>().enabled=false;
			rightItem.gameObject.GetComponent<BoxCollider>().enabled=false;
			
		} else {
			leftItem.useMotor = true;
			rightItem.useMotor = true;
			
			leftItem.gameObject.GetComponent<BoxCollider>().enabled = true;
			rightItem.gameObject.GetComponent<BoxCollider>().enabled = true;
		}
	}
}
