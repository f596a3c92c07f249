/*
 * Opens a gate once its targets are gone. While state is activation, Update checks each frame
 * whether every target entry is null, counting destroyed objects, then sets state to open and the
 * isOpen animator flag.
 */
using UnityEngine;

public class LockEnemyControl : MonoBehaviour
{
	public enum State
	{
		deactivation,
		activation,
		open
	}

	public GameObject[] target;

	public Animator anim;
	
	public State state = State.deactivation;
	
	public void Update()
	{
		switch (state)
		{
		case State.deactivation:
			break;
		case State.activation:
			if (target != null)
			{
				// An empty array counts as all gone and opens at once.
				bool allGone = true;
				for (int i = 0; i < target.Length; i++)
				{
					if (target[i] != null)
					{
						allGone = false;
						break;
					}
				}
				
				if (allGone)
				{
					state = State.open;
					anim.SetBool("isOpen", true);
				}
			}else{
				Debug.LogError("target=null");
			}
			break;
		case State.open:
			break;
		default:
			break;
		}
	}
}
