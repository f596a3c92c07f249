using System.Collections.Generic;

// The player's progress and holdings; LocalDataController saves and loads it.
public static class GameBean
{
    // Chapter and level being played
    public static int zhangIndex;
    public static int guanIndex;
    public static int player_selectPlayerID;
    public static int player_selectPetID;
    public static int player_diamond;
    public static int player_gold;
    // Score of all won levels
    public static int player_score;
    public static int player_isBuyBear3;
    // Hero levels, -1 = not owned
    public static int[] player_Lv;
    public static int[] player_petLv;
    // Count of each shop item
    public static int[] player_propNum;
    // Award box slot chapter*12+level, 1 = taken
    public static int[] awardBoxState;
    public static List<BeanZhang> beanZhang;
}
