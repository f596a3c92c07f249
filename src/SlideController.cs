/*
 * EndSlide re-enables this object's collider half a second later. The init methods do nothing.
 */
using UnityEngine;

public class SlideController : MonoBehaviour
{
	public void Initlization(){
	}
	public void IniFunc(){
	}
	public void EndSlide(){
		Invoke("ColliderEnableContr",0.5f);
	}

	void ColliderEnableContr(){
		GetComponent<Collider>().enabled = true;
	}
}
