// Organ (trap) row of GameData, key like "axe_0_1" (prefix_chapter_level).
public class DataOrgan
{
    // Damage factor, times DATA_Gamebase.hpBase
    public float att;
}
