/*
 * Carries the player and the penguin along with this object. A Player-tagged collider entering its
 * trigger parents both under it, and leaving returns both to the scene's InitObjParent. The
 * object's world rotation is forced to zero every frame, and the player reference is fetched again
 * whenever it is null.
 */
using UnityEngine;

public class Lift3ItemControl : MonoBehaviour 
{
	[HideInInspector]
	public GameObject player;

	public void Awake()
	{
		player = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.gameObject;
	}
	
	private void Update()
	{
		transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		if (player == null)
		{
			player = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.gameObject;
		}
	}
	
	public void OnTriggerEnter(Collider other)
	{
		// Logs every collider that enters, whatever its tag.
		Debug.Log(other.tag);
		if (other.CompareTag("Player"))
		{
			player.transform.parent = gameObject.transform;
			BearMainController.s_bearMainController.GameingControllerMemory.PenguinControllerMemory.transform.parent = gameObject.transform;
		}
	}
	
	public void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			player.transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
			BearMainController.s_bearMainController.GameingControllerMemory.PenguinControllerMemory.transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
		}
	}
}
