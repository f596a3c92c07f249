/*
 * Holds only a gravity setting (default 120) and a private tempG field.
 */
using UnityEngine;

public class SlopeControl : MonoBehaviour
{
	
	private float tempG=0;
	public float gravity = 120f;
}
