/*
 * Re-enables its own BoxCollider whenever the hero leaves its trigger, logging the exit.
 */
using UnityEngine;

public class TengWanItem : MonoBehaviour
{
	private BoxCollider m_boxCollider;
	public int ID;
	// Use this for initialization
	void Start () {
		m_boxCollider = GetComponent<BoxCollider>();
	}
	
	void OnTriggerExit(Collider other){
		if(other.CompareTag("Player")){
			Debug.Log("bear is Exit"+this.name);
			m_boxCollider.enabled = true;
		}
	}
}
