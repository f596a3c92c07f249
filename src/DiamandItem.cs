/*
 * Returns this object to the spawn pool when something tagged Player touches it.
 */
using UnityEngine;

public class DiamandItem : MonoBehaviour
{
	public void OnTriggerEnter(Collider other)
	{
		if(other.collider.tag == "Player")
		{
			BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(this.gameObject);
		}
	}
}
