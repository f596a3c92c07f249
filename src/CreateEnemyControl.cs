/*
 * Drives a group of child organs under tar. Awake caches each child and its OrganBase, and
 * activation switches every one on. Update then calls act on each, every frame, until every child
 * object has been destroyed, which ends the group's activation; setActivation will not restart a
 * finished group.
 */
using UnityEngine;

public class CreateEnemyControl : OrganBase {
	
	public Transform tar;
	[HideInInspector]
	public GameObject[] target;
	private OrganBase[] organs;
	
	public void Awake()
	{
		target = new GameObject[tar.childCount];
		organs = new OrganBase[target.Length];
		for (int i = 0; i < organs.Length; i++) {
			target[i] = tar.GetChild(i).gameObject;

			OrganBase organ = target[i].GetComponent<OrganBase>();
			organs[i] = organ;
		}
	}
	

	
	public bool isFinish()
	{
		bool finish = true;
		for (int i = 0; i < target.Length; i++) {
			// Unity compares destroyed objects equal to null, so a destroyed child counts as done.
			if(target[i] != null)
			{
				finish = false;
			}
		}

		return finish;
	}
	
	void Update()
	{
		if (isActivation) {
			if (isFinish ()) {
				isActivation = false;
				return;
			}
			for (int i = 0; i < organs.Length; i++) {
				organs[i].act();
			}
		}
	}
	
	public override void activation ()
	{
		for (int i = 0; i < organs.Length; i++) {
			organs[i].setActivation();
		}
		isActivation = true;
	}
	
	public override void setActivation ()
	{
		if (isFinish ()) {
			return;
		}
		activation ();
	}
	
}
