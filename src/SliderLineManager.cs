/*
 * Caches the SliderLineRayCaseFire on rayCastObject at start and logs when the hero enters its
 * trigger.
 */
using UnityEngine;

public class SliderLineManager : MonoBehaviour
{
	public GameObject rayCastObject;
	internal SliderLineRayCaseFire sliderLineRayCaseFire;
	// Use this for initialization
	void Start () {
		sliderLineRayCaseFire = rayCastObject.GetComponent<SliderLineRayCaseFire>();
	}
	
	private void OnTriggerEnter(Collider other){
		if(other.collider.CompareTag("Player")){
			Debug.Log("Bear is Enter ");
		}
	}
}
