/*
 * Stores four camera timing values and hides its first child object on Awake.
 */
using UnityEngine;

public class LookOrganControl : MonoBehaviour 
{

	public float waitPlayerTimeMax = 1f;

	public float waitOrganTimeMax = 1f;

	public float moveToOrganTimeMax = 1f;

	public float moveBackPlayerTimeMax = 1f;

	private void Awake()
	{
		transform.GetChild(0).gameObject.SetActive(false);
	}

}
