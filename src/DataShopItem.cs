// Shop item (prop) row of GameData; id is also its index in GameBean.player_propNum.
public class DataShopItem
{
    public int id;
    public string name;
    // Price in diamonds
    public int price;
}
