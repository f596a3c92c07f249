// Level row of GameData (DATA_Zhang[chapter][level]).
public class DataGuan
{
    // The three challenge ids (DATA_TiaoZhan index)
    public string[] tiaozhanIds;
    public int needScore;
    public int needGem;
    public int needKillEnemyNum;
    // Reward type and number of each challenge (GameDataController.RwardWithTypeID)
    public string[] tzAwardType;
    public string[] tzAwardNum;
    // Reward type of the level, shown beside the score
    public string[] awardType;
    // Time limit in seconds, 0 = none
    public int shoutDownTime;
}
