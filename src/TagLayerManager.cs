/// <summary>
/// Layer numbers, as named in the engine's layer table (8 Player, 9 Pet, 10 Map, 12 Snow).
/// </summary>
public static class TagLayerManager
{
    public static int Layer_Player = 8;
    public static int Layer_Pet = 9;
    public static int Layer_Map = 10;
    public static int Layer_Snow = 12;
}
