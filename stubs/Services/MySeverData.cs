// Stand-in for the event leaderboard's server client: scores are kept in memory, no network.
using System.Collections.Generic;

public class MySeverData
{
    public static string uds_myRank = "0";
    public static string uds_currentScore = "0";
    // Every score sent in this run (tests may clear it).
    public static readonly List<int> s_scores = new List<int>();
    static MySeverData s_instance;

    public static MySeverData Instance()
    {
        if (s_instance == null) s_instance = new MySeverData();
        return s_instance;
    }

    // Keeps the score; the best kept score and the sent score's rank among them come back.
    public void http_getNewScore(string score, string sign)
    {
        int value;
        int.TryParse(score, out value);
        s_scores.Add(value);
        int best = value, rank = 1;
        foreach (int s in s_scores)
        {
            if (s > best) best = s;
            if (s > value) rank++;
        }
        uds_currentScore = best.ToString();
        uds_myRank = rank.ToString();
    }
}
