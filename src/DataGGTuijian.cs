// Recommended level (过关推荐) row of GameData.
public class DataGGTuijian
{
    public int zhang;
    public int guan;
}
