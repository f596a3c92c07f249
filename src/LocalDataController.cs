/*
 * Saves and restores the player's progress held in the static GameBean fields as one text value
 * under the PlayerPrefs key GameBean. LoadLocalBean always rebuilds new-player values first, with
 * array and list sizes taken from GameData, then copies in what the save holds.
 * GameData.Initlization must therefore have run first, and a save made with other table sizes
 * still loads into the current shape. SaveLocalBean writes every field each time, and
 * PlayerPrefs.Save flushes the value to storage at once.
 */
using System.Collections.Generic;
using UnityEngine;

// Keeps GameBean in PlayerPrefs as one string of "name=value" lines; arrays are ','-separated,
// the levels of a chapter '|'-separated.
public class LocalDataController
{
    private const string SaveKey = "GameBean";

    public void SaveLocalBean()
    {
        string zhangState = string.Empty;
        string guanState = string.Empty;
        for (int i = 0; i < GameBean.beanZhang.Count; i++)
        {
            // For example, chapters with states 0 and -1, holding levels {0,-1} and {-1}, give
            // zhangState "0,-1" and guanState "0|-1,-1".
            zhangState += (i > 0 ? "," : "") + GameBean.beanZhang[i].state;
            // The ',' goes before every chapter after the first, even one with no levels, so
            // chapter i always sits in the i-th ','-part of guanState.
            guanState += i > 0 ? "," : "";
            for (int j = 0; j < GameBean.beanZhang[i].guan.Count; j++)
            {
                guanState += (j > 0 ? "|" : "") + GameBean.beanZhang[i].guan[j].state;
            }
        }
        // The names here must match those LoadLocalBean reads, because a name missing from the
        // save makes the dictionary lookup there throw.
        string save = "zhangIndex=" + GameBean.zhangIndex
            + "\nguanIndex=" + GameBean.guanIndex
            + "\nplayer_selectPlayerID=" + GameBean.player_selectPlayerID
            + "\nplayer_selectPetID=" + GameBean.player_selectPetID
            + "\nplayer_diamond=" + GameBean.player_diamond
            + "\nplayer_gold=" + GameBean.player_gold
            + "\nplayer_score=" + GameBean.player_score
            + "\nplayer_isBuyBear3=" + GameBean.player_isBuyBear3
            + "\nplayer_Lv=" + string.Join(",", GameBean.player_Lv)
            + "\nplayer_petLv=" + string.Join(",", GameBean.player_petLv)
            + "\nplayer_propNum=" + string.Join(",", GameBean.player_propNum)
            + "\nawardBoxState=" + string.Join(",", GameBean.awardBoxState)
            + "\nzhangState=" + zhangState
            + "\nguanState=" + guanState;
        PlayerPrefs.SetString(SaveKey, save);
        PlayerPrefs.Save();
    }

    // New-player values first (shaped by GameData), then the save over them when there is one.
    public void LoadLocalBean()
    {
        SetNewPlayerBean();
        if (!PlayerPrefs.HasKey(SaveKey))
        {
            return;
        }
        Dictionary<string, string> save = new Dictionary<string, string>();
        foreach (string line in PlayerPrefs.GetString(SaveKey).Split('\n'))
        {
            int eq = line.IndexOf('=');
            // eq > 0 drops lines with no '=' or an empty name. Only the first '=' splits, so a
            // value may itself contain '='.
            if (eq > 0)
            {
                // A repeated name keeps its last value.
                save[line.Substring(0, eq)] = line.Substring(eq + 1);
            }
        }
        // Every name is read with the indexer, so a save lacking one throws KeyNotFoundException.
        // A non-number throws from int.Parse. Either way the throw comes after some new-player
        // values have already been overwritten.
        GameBean.zhangIndex = int.Parse(save["zhangIndex"]);
        GameBean.guanIndex = int.Parse(save["guanIndex"]);
        GameBean.player_selectPlayerID = int.Parse(save["player_selectPlayerID"]);
        GameBean.player_selectPetID = int.Parse(save["player_selectPetID"]);
        GameBean.player_diamond = int.Parse(save["player_diamond"]);
        GameBean.player_gold = int.Parse(save["player_gold"]);
        GameBean.player_score = int.Parse(save["player_score"]);
        GameBean.player_isBuyBear3 = int.Parse(save["player_isBuyBear3"]);
        // ReadInts fills the arrays SetNewPlayerBean just made, so a save can change their values
        // but never their lengths.
        ReadInts(save["player_Lv"], GameBean.player_Lv);
        ReadInts(save["player_petLv"], GameBean.player_petLv);
        ReadInts(save["player_propNum"], GameBean.player_propNum);
        ReadInts(save["awardBoxState"], GameBean.awardBoxState);
        string[] zhangState = save["zhangState"].Split(',');
        string[] guanState = save["guanState"].Split(',');
        // Only chapters present in both GameData and the save are read. Extra saved chapters are
        // ignored, and missing ones keep their new-player states. guanState[i] relies on guanState
        // having as many ','-parts as zhangState, which SaveLocalBean always writes.
        for (int i = 0; i < GameBean.beanZhang.Count && i < zhangState.Length; i++)
        {
            GameBean.beanZhang[i].state = int.Parse(zhangState[i]);
            string[] guan = guanState[i].Split('|');
            for (int j = 0; j < GameBean.beanZhang[i].guan.Count && j < guan.Length; j++)
            {
                GameBean.beanZhang[i].guan[j].state = int.Parse(guan[j]);
            }
        }
    }

    // Chapter 0 level 0 open, the rest locked; heroes 0 and 1 owned, 2 and 3 to buy.
    private void SetNewPlayerBean()
    {
        GameBean.zhangIndex = 0;
        GameBean.guanIndex = 0;
        GameBean.player_selectPlayerID = 0;
        GameBean.player_selectPetID = 0;
        GameBean.player_diamond = 200;
        GameBean.player_gold = 0;
        GameBean.player_score = 0;
        GameBean.player_isBuyBear3 = 0;
        GameBean.player_Lv = new int[] { 0, 0, -1, -1 };
        GameBean.player_petLv = new int[GameData.DATA_PetBase.Count];
        GameBean.player_propNum = new int[GameData.DATA_ShopItem.Count];
        // This needs at least two ShopItem rows; with fewer, these lines throw
        // IndexOutOfRangeException.
        GameBean.player_propNum[0] = 2;
        GameBean.player_propNum[1] = 2;
        // There are 12 box entries per chapter in GameData, so 3 chapters give 36.
        GameBean.awardBoxState = new int[GameData.DATA_Zhang.Count * 12];
        GameBean.beanZhang = new List<BeanZhang>();
        for (int i = 0; i < GameData.DATA_Zhang.Count; i++)
        {
            BeanZhang zhang = new BeanZhang { state = i == 0 ? 0 : -1 };
            for (int j = 0; j < GameData.DATA_Zhang[i].Count; j++)
            {
                zhang.guan.Add(new BeanGuan { state = i == 0 && j == 0 ? 0 : -1 });
            }
            GameBean.beanZhang.Add(zhang);
        }
    }

    private void ReadInts(string text, int[] target)
    {
        string[] v = text.Split(',');
        // The loop reads only as many values as both the array and the text hold. Extra saved
        // values are dropped, and missing ones leave the new-player values. An empty saved list
        // splits into one empty part, which makes int.Parse throw unless the array is also empty.
        for (int i = 0; i < target.Length && i < v.Length; i++)
        {
            target[i] = int.Parse(v[i]);
        }
    }
}
