/*
 * Parses the text asset GameData from Resources into static tables in one pass. Each line that is
 * neither empty nor a note is split on tabs and handled by the table named in the last '#' line.
 * Initlization must run before any table is read, including before LocalDataController sizes a new
 * player's data from these lists. Calling it again rebuilds every list, but DATA_Gamebase is
 * replaced only when a Gamebase row is read. Numbers go through int.Parse or invariant-culture
 * float.Parse, so a malformed field throws and stops the load part way.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// Config tables from Resources/GameData: a line "#Name" starts a table, "//" lines are notes,
// fields are tab-separated and lists inside a field are split by '|'.
public static class GameData
{
    public static DataGamebase DATA_Gamebase;
    public static List<DataPetBase> DATA_PetBase;
    public static List<DataShopItem> DATA_ShopItem;
    // Index = challenge id
    public static List<DataTiaoZhan> DATA_TiaoZhan;
    // [chapter][level]
    public static List<List<DataGuan>> DATA_Zhang;
    public static List<DataGGTuijian> Data_GuoguanTuijian;
    private static Dictionary<string, DataOrgan> m_organData;

    public static void Initlization()
    {
        DATA_PetBase = new List<DataPetBase>();
        DATA_ShopItem = new List<DataShopItem>();
        DATA_TiaoZhan = new List<DataTiaoZhan>();
        DATA_Zhang = new List<List<DataGuan>>();
        Data_GuoguanTuijian = new List<DataGGTuijian>();
        m_organData = new Dictionary<string, DataOrgan>();

        // Rows before the first '#' line reach the default case and are logged as an unknown table
        // with an empty name.
        string table = string.Empty;
        foreach (string raw in Resources.Load<TextAsset>("GameData").text.Split('\n'))
        {
            // The '\r' of Windows line ends is stripped so the last field of a row still parses as
            // a number.
            string line = raw.TrimEnd('\r');
            // Lines of only whitespace are skipped, but a line with spaces before "//" is not
            // treated as a note and is parsed as a row.
            if (line.Trim().Length == 0 || line.StartsWith("//"))
            {
                continue;
            }
            if (line.StartsWith("#"))
            {
                table = line.Substring(1).Trim();
                continue;
            }
            string[] f = line.Split('\t');
            switch (table)
            {
                case "Gamebase":
                    // Each Gamebase row overwrites the one before, so only the last row counts.
                    DATA_Gamebase = new DataGamebase { hpBase = int.Parse(f[0]), bearHp = int.Parse(f[1]), resurgenceCountMax = int.Parse(f[2]) };
                    break;
                case "Organ":
                    // A repeated key overwrites the earlier organ, and InvariantCulture makes
                    // "0.5" parse the same in any machine locale.
                    m_organData[f[0]] = new DataOrgan { att = float.Parse(f[1], CultureInfo.InvariantCulture) };
                    break;
                case "TiaoZhan":
                    // Rows in id order
                    DATA_TiaoZhan.Add(new DataTiaoZhan { infor = f[1] });
                    break;
                case "Guan":
                    // Rows of a chapter in level order
                    int zhang = int.Parse(f[0]);
                    // Empty chapters are padded in so any chapter number works. For example, a
                    // first row with chapter 2 gives Count 3, with lists 0 and 1 empty. The level
                    // index is the row's order within its chapter, and f[1] is not read.
                    while (DATA_Zhang.Count <= zhang)
                    {
                        DATA_Zhang.Add(new List<DataGuan>());
                    }
                    DATA_Zhang[zhang].Add(new DataGuan
                    {
                        tiaozhanIds = f[2].Split('|'),
                        needScore = int.Parse(f[3]),
                        needGem = int.Parse(f[4]),
                        needKillEnemyNum = int.Parse(f[5]),
                        tzAwardType = f[6].Split('|'),
                        tzAwardNum = f[7].Split('|'),
                        awardType = f[8].Split('|'),
                        shoutDownTime = int.Parse(f[9])
                    });
                    break;
                case "Pet":
                    // Columns from the fourth on: one per pet level
                    DataPetBase pet = new DataPetBase { zhang = int.Parse(f[1]), guan = int.Parse(f[2]) };
                    // For example, the fields "p", "1", "2", "5|3|10" and "6|3|8" give zhang 1,
                    // guan 2 and two pet levels with skillValues {5,3,10} and {6,3,8}. PetButton
                    // reads [1] of these as the skill time and [2] as the cooldown.
                    for (int i = 3; i < f.Length; i++)
                    {
                        string[] v = f[i].Split('|');
                        int[] values = new int[v.Length];
                        for (int j = 0; j < v.Length; j++)
                        {
                            values[j] = int.Parse(v[j]);
                        }
                        pet.dataPetLv.Add(new DataPet { skillValues = values });
                    }
                    DATA_PetBase.Add(pet);
                    break;
                case "ShopItem":
                    DATA_ShopItem.Add(new DataShopItem { id = int.Parse(f[0]), name = f[1], price = int.Parse(f[2]) });
                    break;
                case "GuoguanTuijian":
                    Data_GuoguanTuijian.Add(new DataGGTuijian { zhang = int.Parse(f[0]), guan = int.Parse(f[1]) });
                    break;
                default:
                    Debug.LogError("GameData: unknown table " + table);
                    break;
            }
        }
    }

    // key like "axe_0_1": organ prefix, chapter, level
    public static DataOrgan getOrganData(string key)
    {
        DataOrgan data;
        if (!m_organData.TryGetValue(key, out data))
        {
            // A missing key is only logged, and TryGetValue leaves data at the default of
            // DataOrgan, which is null if it is a class. That value is what the caller gets.
            Debug.LogError("GameData: no organ data " + key);
        }
        return data;
    }
}
