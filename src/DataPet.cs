// One pet level: skillValues[0] = score bonus in percent, [1] = skill seconds, [2] = skill cooldown seconds.
public class DataPet
{
    public int[] skillValues;
}
