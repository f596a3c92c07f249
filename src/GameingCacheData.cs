// The record of one run (one level play).
public class GameingCacheData
{
    public int CurScore;
    public int NeedScore;
    // Coins picked up (challenge 2)
    public int CurGem;
    public int NeedGem;
    public int CurKillEnemyNum;
    public int NeedKillEnemyNum;
    public bool isKillBoss;
    public float bearCurHP;
    public float bearMaxHP;
    public int resurgenceCount;
    public int resurgenceCountMax;
    // The level's challenge ids (DATA_TiaoZhan index)
    public string[] TiaozhanIdInts;
}
