// Base values of the game (table Gamebase of GameData).
public class DataGamebase
{
    // One heart of hero HP; organ damage is att * hpBase
    public int hpBase;
    // Hero HP at the start of a level
    public int bearHp;
    // Revives allowed in one level
    public int resurgenceCountMax;
}
