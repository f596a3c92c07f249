using UnityEngine;

/// <summary>
/// Base of the hero and the enemies: hp, facing, hit stun, and the hero's attack broadcast.
/// </summary>
public class MyActor : MonoBehaviour
{
	public delegate void AtcEventHandler(int att, float dis, Vector2 attPower, bool isDir);
	// The hero's attack; switches, levers and breakables listen (OrganBase / Sceneitem signature).
	public static event AtcEventHandler atcEvent;

	public float hp = 3;
	public float hpMax = 3;
	// 1 faces right, -1 left
	public int dir = 1;
	// Hit stun left (MyEnemy.move holds the own x speed while it runs)
	public float buffTime;
	// Seconds a knocked-off body flies before it leaves the level
	public float dieFlyTime = 2f;

	protected static void RaiseAtcEvent(int att, float dis, Vector2 attPower, bool isDir)
	{
		if (atcEvent != null)
		{
			atcEvent(att, dis, attPower, isDir);
		}
	}

	/// <summary>
	/// A blow from the hero (or what the hero sets going). Ignored beyond dis from the hero, and
	/// with isDir unless the hero faces this actor. A blow with push knocks a dead enemy off.
	/// </summary>
	public virtual void UnderAttack(int att, float dis, Vector2 attPower, bool isDir)
	{
		if (hp <= 0)
		{
			return;
		}
		MyBear bear = GameingController.Instance.PlayerControllerMemory;
		Vector3 p = bear.transform.position;
		if (Vector3.Distance(transform.position, p) > dis)
		{
			return;
		}
		// side: away from the hero
		int side = p.x < transform.position.x ? 1 : -1;
		if (isDir && side != bear.dir)
		{
			return;
		}
		hp -= att;
		MyEnemy enemy = this as MyEnemy;
		if (enemy == null)
		{
			return;
		}
		enemy.setAttDir(side, attPower);
		enemy.buffTime = enemy.enmeyUnAttSpeed;
		if (hp > 0)
		{
			return;
		}
		hp = 0;
		GameingCacheController.Instance.AddKillEnemy(enemy.CurEnemyType == enemyType.Boss);
		if (attPower != Vector2.zero)
		{
			enemy.isDieFly = true;
		}
		dir = side;
		Destroy(gameObject, enemy.isDieFly ? dieFlyTime : 0f);
	}
}
