using UnityEngine;

/// <summary>
/// Rotates the coin around its z axis.
/// </summary>
public class goldItem : MonoBehaviour
{
	// Update is called once per frame
	void Update (){
		if(Time.time%2==0){
			transform.Rotate(0,0,Time.deltaTime*100);
		}
	}
}
