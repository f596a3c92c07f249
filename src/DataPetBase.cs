using System.Collections.Generic;

// Pet row of GameData: the level that wins it and its data per pet level.
public class DataPetBase
{
    public int zhang;
    public int guan;
    public List<DataPet> dataPetLv = new List<DataPet>();
}
