// Challenge row of GameData; its index is the challenge id (0 pass, 1 score, 2 coins, 3 kills, 4 boss).
public class DataTiaoZhan
{
    // Text, "X" is replaced by current/needed
    public string infor;
}
