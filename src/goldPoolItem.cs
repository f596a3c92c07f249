/*
 * Returns this object to the spawn pool when an object tagged Player enters its trigger.
 */
using UnityEngine;

public class goldPoolItem : MonoBehaviour
{
	void OnTriggerEnter(Collider other){

		if (other.tag == "Player") {
			BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(gameObject);
		}
	}

	void OnDestroy()
	{
	}
}
