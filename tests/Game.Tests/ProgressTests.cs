using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests : TestBase
{
    // Starts chapter zhang, level guan, as the level list sets them (after the save is read).
    internal static SceneBuilder StartAt(int zhang, int guan, Action<SceneBuilder> items = null)
    {
        SceneBuilder b = SceneBuilder.Build(items);
        b.root.SetActive(true);
        GameBean.zhangIndex = zhang; GameBean.guanIndex = guan;
        return b.Start().Play();
    }

    // Two coins (50 points each, they hop and land near x 10) on the way; with an end point the
    // hero walks into it.
    static void Coins(SceneBuilder b, bool end)
    {
        for (int i = 0; i < 2; i++) SceneBuilder.Add<GoldAI2>(SceneBuilder.Item(b.level, "Coin" + i, 10 + i, 1, 0.6f, 0.6f));
        if (end) b.root.GetComponent<GameingController>().m_passLevelPoint = SceneBuilder.Obj("End", b.root, 20, 1).transform;
    }

    void Win(int guan = 0, Action<SceneBuilder> more = null)
    {
        s = StartAt(0, guan, b => { Coins(b, true); if (more != null) more(b); });
        s.touch.m_joystick.axisX.axisValue = 1;
        RunUntil(() => ProcessController.curUiState == ProcessController.UiState.Succeed);
        s.touch.m_joystick.axisX.axisValue = 0;
    }

    // Level 0-0 goals: 100 points (reached), 2 coins (reached), 1 kill (not); pet 0 gives +20%.
    [Theory, InlineData(false), InlineData(true)]
    public void WinShowsStarsGrantsRewardsOnceCountsScoreWithPetBonus(bool skip)
    {
        Win();
        GameingUIController ui = s.gameUI;
        Assert.True(ui.m_succeedPanel.activeSelf);
        Assert.Equal(new[] { true, true, false }, ui.succeedStar.Select(i => i.sprite == ui.m_fullStar));
        Assert.Equal("0", ui.succeedDesc[4].text);
        Run(2f);
        int shown = int.Parse(ui.succeedDesc[4].text);
        Assert.InRange(shown, 1, 99);
        if (skip)
        {
            Assert.True(ui.I_clickRunNumEnd.gameObject.activeSelf);
            ui.RunNumEnd();
        }
        else
        {
            RunUntil(() => ui.succeedDesc[4].text == "100", 3);
            Assert.False(LuckyDrawUiController.Instance.isOpen);
        }
        RunUntil(() => LuckyDrawUiController.Instance.isOpen, 5);
        Run(3f);
        Assert.Equal("120", ui.succeedDesc[4].text);
        Assert.Contains("20", ui.m_petPlus.text);
        // Rewards 100 gold and 10 diamonds once (the kill goal's item is not given), and the 2 coins
        Assert.Equal(102, GameBean.player_gold);
        Assert.Equal(210, GameBean.player_diamond);
        Assert.Equal(2, GameBean.player_propNum[0]);
    }

    // A win on 0-0 opens 0-1; on the chapter's last level 0-2 (1 star: end point only) chapter 1.
    [Theory, InlineData(0, 2, 0, 1), InlineData(2, 1, 1, 0)]
    public void BackToLobbyAfterWinKeepsStarsUnlocksNextAndSaves(int guan, int stars, int nextZhang, int nextGuan)
    {
        Win(guan);
        Run(1.6f);
        s.gameUI.BackLobbyButtonClick();
        Run(0.2f);
        for (int start = 0; ; start++)
        {
            Assert.Equal(stars, GameBean.beanZhang[0].guan[guan].state);
            Assert.Equal(0, GameBean.beanZhang[nextZhang].state);
            Assert.Equal(0, GameBean.beanZhang[nextZhang].guan[nextGuan].state);
            Assert.Equal(nextZhang, GameBean.zhangIndex);
            Assert.Equal(nextGuan, GameBean.guanIndex);
            if (start == 1) break;
            // A new start reads the save back and plays the opened level
            EngineHost.Reset();
            s = SceneBuilder.Build().Start();
            Assert.Equal(GameData.DATA_Zhang[nextZhang][nextGuan].needScore, Run_.NeedScore);
        }
    }

    // With a third coin: level 0-1 starts with its stars hidden, and they play again as its goals
    // (150 points, 3 coins) are reached; its win counts the score up from 0 again.
    [Fact]
    public void ContinueAfterWinStartsNextLevel()
    {
        Win(0, b => SceneBuilder.Add<GoldAI2>(SceneBuilder.Item(b.level, "Coin2", 12, 1, 0.6f, 0.6f)));
        Run(3f);
        s.gameUI.ContinueNextLevelButtonClick();
        s.Play();
        Assert.Equal(1, GameBean.guanIndex);
        Assert.Equal(150, Run_.NeedScore);
        Assert.Equal(0, Run_.CurScore);
        Assert.False(s.gameUI.m_succeedPanel.activeSelf);
        Assert.Equal(ProcessController.UiState.Gaming, ProcessController.curUiState);
        Assert.InRange(s.hero.transform.position.x, -0.5f, 0.5f);
        Assert.Equal(3, BearMainController.s_bearMainController.InitObjParent.GetComponentsInChildren<GoldAI2>().Length);
        GameObject[] stars = s.gameUI.tianzhanTitlStarSkeAnim;
        Assert.All(stars, star => Assert.False(star.GetComponent<MeshRenderer>().enabled));

        s.touch.m_joystick.axisX.axisValue = 1;
        RunUntil(() => ProcessController.curUiState == ProcessController.UiState.Succeed);
        s.touch.m_joystick.axisX.axisValue = 0;
        Assert.True(stars[1].GetComponent<MeshRenderer>().enabled && stars[2].GetComponent<MeshRenderer>().enabled);
        Run(2f);
        Assert.InRange(int.Parse(s.gameUI.succeedDesc[4].text), 1, 149);
    }

    [Fact]
    public void ChallengeTextsShowNumbersInColourAndTargetPanelSlides()
    {
        Level(b => Coins(b, false));
        UnityEngine.UI.Text[] info = s.gameUI.m_info;
        Assert.Equal("获得<color=#CD2626>0/100分</color>", info[0].text);
        s.touch.m_joystick.axisX.axisValue = 1;
        RunUntil(() => Run_.CurGem == 2);
        s.touch.m_joystick.axisX.axisValue = 0;
        Assert.Equal("获得<color=#66CD00>100/100分</color>", info[0].text);
        Assert.Equal("获得<color=#66CD00>2/2金币</color>", info[1].text);
        Assert.Equal("击杀<color=#CD2626>0/1个敌人</color>", info[2].text);

        Transform panel = s.gameUI.m_infoPanel.transform;
        s.touch.targetTipBtn();
        s.touch.targetTipBtn(); // ignored while it slides
        Run(0.6f);
        Assert.Equal(-8, panel.localPosition.x, 2);
        Swipe(100, 500); // left to right: nothing
        Assert.Equal(-8, panel.localPosition.x, 2);
        Swipe(500, 100);
        Assert.Equal(-150, panel.localPosition.x, 2);
        s.touch.targetTipBtn();
        Run(0.6f);
        Assert.Equal(-8, panel.localPosition.x, 2);
    }

    void Swipe(float fromX, float toX)
    {
        Input.mousePosition = new Vector3(fromX, 300, 0);
        s.touch.dragBegin();
        Input.mousePosition = new Vector3(toX, 300, 0);
        s.touch.dragEnd();
        Run(0.6f);
    }
}
