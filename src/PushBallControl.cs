/*
 * One-shot trigger that pushes the assigned ball with power when the hero enters, then removes
 * itself.
 */
using UnityEngine;

public class PushBallControl : MonoBehaviour
{
	public GameObject ball;
	public Vector3 power = Vector3.zero;
	public void OnTriggerEnter(Collider other){
		if(other.CompareTag("Player")){
			if(ball){
				ball.rigidbody.AddForce(power);
				Destroy(this.gameObject);
			}
		}
	}
}
