// Rank of an enemy (MyEnemy.CurEnemyType); a Boss kill counts as the boss.
public enum enemyType
{
	Ordinary,
	Elite,
	Boss
}
