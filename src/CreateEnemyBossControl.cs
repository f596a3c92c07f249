/*
 * Spawns copies of one chosen enemy prefab at this object's position while a boss fight is on and
 * the boss's hp percent lies in a set band. Each frame that the band check passes, two timers
 * advance. A spawn needs the start delay passed, the cooldown passed and fewer children than
 * enemyNumMax; spawned enemies are parented here, so the child count is the live-enemy count.
 */
using UnityEngine;

public class CreateEnemyBossControl : MonoBehaviour {
	public float startWaitTimeMax;
	private float startWaitTime;

	public GameObject[] enemys;
	public int enemyID;
	public MyEnemy myBoss;
	[Range(0,100)]
	public float bossHpMin;
	[Range(0,100)]
	public float bossHpMax;
	public float createTimeMax = 0;
	private float createTime;
	public int enemyNumMax = 2;
	
	public void Awake()
	{
		// An out-of-range index falls back to the first prefab; e.g. enemyID 5 with three prefabs
		// becomes 0.
		if (enemyID > enemys.Length - 1) {
			enemyID = 0;
		}
		// Starting the cooldown full lets the first spawn come as soon as the start delay ends.
		createTime = createTimeMax;
	}
	public void Update()
	{
		if (isStart ()) {
			createTime += Time.deltaTime;
			startWaitTime += Time.deltaTime;
			if(startWaitTime > startWaitTimeMax && transform.childCount < enemyNumMax 
				&& createTime > createTimeMax)
			{
				createTime = 0f;
				create();
			}
		}
	}
	private bool isStart()
	{
		float percent = myBoss.hp / myBoss.hpMax * 100;

		// The band excludes bossHpMin and includes bossHpMax.
		if (percent > bossHpMin && percent <= bossHpMax 
		    && myBoss.isFightBoss) {
			return true;
		}

		return false;
	}
	private void create()
	{
		GameObject enemy = Instantiate(enemys[enemyID]) as GameObject;
		enemy.transform.position = transform.position;
		MyEffect.myEffect.show_PetTransfer(transform.position);
		enemy.transform.SetParent (transform);
	}
}
