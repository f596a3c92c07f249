/*
 * Once the boss hp percent falls to bossHpPercent or below, or at once when no boss is set, and
 * after a start delay, spawns the items in array order, one per cooldown, at this position under
 * the scene item container. It destroys itself after the last one.
 */
using UnityEngine;

public class CreateItem : MonoBehaviour {

	public MyEnemy myBoss;
	[Range(0,100)]
	public int bossHpPercent;
	public float startWaitTimeMax;
	private float startWaitTime;

	public float cdTimeMax = .3f;
	private float cdTime;

	public GameObject[] items;
	private int index;

	public void Update()
	{
		if(isStart())
		{
			startWaitTime += Time.deltaTime;
			if(startWaitTime > startWaitTimeMax)
			{
				cdTime += Time.deltaTime;
				if(cdTime > cdTimeMax)
				{
					cdTime = 0f;
					createItem();
				}
			}
		}
	}
	
	private bool isStart()
	{
		if (myBoss == null) {
			return true;
		}

		float percent = myBoss.hp / myBoss.hpMax * 100;

		if (percent <= bossHpPercent) {
			return true;
		}
		return false;
	}

	private void createItem()
	{
		// E.g. three items with cdTimeMax 0.3 come out about 0.3 s apart, and the third call also
		// destroys this object; an empty array destroys it on the first call.
		if (index < items.Length) {
			GameObject item = Instantiate(items [index]) as GameObject;
			item.transform.position = transform.position;
			// Keeps only the text before the first comma of the clone's name.
			item.name = item.name.Split(',')[0];
			item.transform.SetParent(ItemSceneController.Instance.transform);

			index++;
		}
		if(index > items.Length - 1){
			Destroy(gameObject);
		}
	}


}
