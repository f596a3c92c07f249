/*
 * Spins the object about Z at addRotation degrees per second, independent of frame rate.
 */
using UnityEngine;

public class Lift3Control : MonoBehaviour
{
	private float rotations=0;
	public float addRotation=10;
	private void Update()
	{
		rotations+=addRotation*Time.deltaTime;
		transform.rotation=Quaternion.Euler(0,0,rotations);
	}
}
