/*
 * Shrinks the object to 80% scale on press and restores full scale on release.
 */
using UnityEngine;

public class ButtonScaleItem : MonoBehaviour
{
	private void OnMouseEnter ()
	{
	}

	public void down()
	{
		transform.localScale = new Vector3(0.8f,0.8f,0.8f);
	}

	public void up()
	{
		transform.localScale = new Vector3(1.0f,1.0f,1.0f);
	}
}
