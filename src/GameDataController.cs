using UnityEngine;
using UnityEngine.UI;

// Grants rewards to GameBean and owns the local save.
public class GameDataController : MonoBehaviour
{
    public static GameDataController s_gameDataController;

    public LocalDataController localDataController;
    // Reward panel and its text, shown when a reward is granted with isShow
    public GameObject m_rewardPanel;
    public Text m_rewardText;

    void Awake()
    {
        s_gameDataController = this;
    }

    // GameData must be loaded first: the new-player values follow its tables.
    public void Initlization()
    {
        localDataController = new LocalDataController();
        localDataController.LoadLocalBean();
    }

    // Reward types: 0 gold, 1 diamonds, 2.. shop item (type - 2) in GameBean.player_propNum
    public void RwardWithTypeID(int type, int num, bool isShow)
    {
        if (type == 0)
        {
            GameBean.player_gold += num;
        }
        else if (type == 1)
        {
            GameBean.player_diamond += num;
        }
        else
        {
            GameBean.player_propNum[type - 2] += num;
        }
        string text = RewardName(type) + " X" + num;
        Debug.Log("奖励 " + text);
        if (isShow)
        {
            ShowRewardPanel(text);
        }
    }

    public void showReward(int[] types, int[] nums, bool isShow)
    {
        string text = string.Empty;
        for (int i = 0; i < types.Length; i++)
        {
            RwardWithTypeID(types[i], nums[i], false);
            text += (i > 0 ? "  " : "") + RewardName(types[i]) + " X" + nums[i];
        }
        if (isShow)
        {
            ShowRewardPanel(text);
        }
    }

    private string RewardName(int type)
    {
        return type == 0 ? "金币" : type == 1 ? "钻石" : GameData.DATA_ShopItem[type - 2].name;
    }

    private void ShowRewardPanel(string text)
    {
        if (m_rewardPanel)
        {
            m_rewardPanel.SetActive(true);
        }
        if (m_rewardText)
        {
            m_rewardText.text = text;
        }
    }
}
