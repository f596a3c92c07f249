using UnityEngine;

/// <summary>
/// Rotates the coin around its z axis, every other second.
/// </summary>
public class goldItem : MonoBehaviour
{
	// Update is called once per frame
	void Update (){
		if((int)Time.time%2==0){
			transform.Rotate(0,0,Time.deltaTime*100);
		}
	}
}
