using UnityEngine;

// The run cache: the current level's record, its challenge checks and the respawn point.
public class GameingCacheController : MonoBehaviour
{
    public static GameingCacheController Instance;
    // Where HoleControl puts the hero back; set to the hero's position by Initlization, the hero
    // or the level may move it on.
    public static Vector3 checkpoint;

    // Set when the hero reaches the level's end point
    public bool isPassLevel;
    private bool m_isGameEnd;
    private GameingCacheData m_gameData;

    public GameingCacheData gameDataMemory
    {
        get { return m_gameData; }
    }

    void Awake()
    {
        Instance = this;
    }

    // At each level start: a new record for GameBean.zhangIndex / guanIndex.
    public void Initlization()
    {
        DataGuan guan = GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex];
        m_gameData = new GameingCacheData();
        m_gameData.NeedScore = guan.needScore;
        m_gameData.NeedGem = guan.needGem;
        m_gameData.NeedKillEnemyNum = guan.needKillEnemyNum;
        m_gameData.TiaozhanIdInts = guan.tiaozhanIds;
        m_gameData.bearMaxHP = GameData.DATA_Gamebase.bearHp;
        m_gameData.bearCurHP = m_gameData.bearMaxHP;
        m_gameData.resurgenceCountMax = GameData.DATA_Gamebase.resurgenceCountMax;
        isPassLevel = false;
        m_isGameEnd = false;
        if (GameingController.Instance && GameingController.Instance.PlayerControllerMemory)
        {
            checkpoint = GameingController.Instance.PlayerControllerMemory.transform.position;
        }
    }

    public bool PassLevelReched()
    {
        return isPassLevel;
    }

    public bool ScoreReched()
    {
        return m_gameData.CurScore >= m_gameData.NeedScore;
    }

    public bool GemReched()
    {
        return m_gameData.CurGem >= m_gameData.NeedGem;
    }

    public bool KillEnemyNumReched()
    {
        return m_gameData.CurKillEnemyNum >= m_gameData.NeedKillEnemyNum;
    }

    public bool KillBossReched()
    {
        return m_gameData.isKillBoss;
    }

    // One coin picked up
    public void AddGold()
    {
        m_gameData.CurGem++;
    }

    public void UpdateScore(int score)
    {
        m_gameData.CurScore += score;
        RefreshUI();
    }

    // An enemy died; a boss also reaches challenge 4
    public void AddKillEnemy(bool isBoss)
    {
        m_gameData.CurKillEnemyNum++;
        if (isBoss)
        {
            m_gameData.isKillBoss = true;
        }
        RefreshUI();
    }

    // The run's coins and score go to the player, once per run; the record stays readable.
    public void GameEnd()
    {
        if (m_isGameEnd)
        {
            return;
        }
        m_isGameEnd = true;
        GameBean.player_gold += m_gameData.CurGem;
        GameBean.player_score += m_gameData.CurScore;
    }

    // Score text and challenge lines of the HUD
    private void RefreshUI()
    {
        if (GameingUIController.Instance)
        {
            GameingUIController.Instance.UpdateIconInfo();
        }
    }
}
