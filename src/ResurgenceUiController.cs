using UnityEngine;

/// <summary>
/// Empty controller. It has no behaviour.
/// </summary>
public class ResurgenceUiController : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
    }
	
	// Update is called once per frame
	void Update ()
	{
	
    }
}
