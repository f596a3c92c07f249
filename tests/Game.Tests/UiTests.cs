using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests : TestBase
{
    // New player: 2 of items 0 and 1, none of item 2; pet 0 skill lasts 5 s, cools down 30 s. Item 0
    // (the super prop), item 2 (the shield) and the pet skill last their time; item 1 gives a heart.
    [Fact]
    public void ItemButtonUsesOneAndCoolsDownShopWhenNonePetSkillReleases()
    {
        Level(b =>
        {
            b.cam.m_bearEffectPlay.petSkill = new[] { SceneBuilder.Obj("petSkillEffect", b.cam.gameObject) };
            b.ui.GetComponent<CombatShop>().m_shopPanel.SetActive(false); // saved hidden
        });
        GameObject prop0 = s.touch.protbtnList[0];
        PropButton pb = prop0.GetComponent<PropButton>();
        s.touch.SelectSkill(prop0);
        s.touch.SelectSkill(prop0); // cooling down: nothing used
        Assert.Equal(1, GameBean.player_propNum[0]);
        Assert.Equal("1", pb.propNumText.text);
        Assert.Equal(pb.m_darkColor, pb.m_image.color);
        Assert.True(s.hero.isSupperProp);
        Run(5.1f);
        Assert.Equal(pb.m_lightColor, pb.m_image.color);
        Assert.False(s.hero.isSupperProp);
        s.touch.SelectSkill(prop0);
        Assert.Equal(0, GameBean.player_propNum[0]);
        Assert.False(CombatShop.Instance.m_shopPanel.activeSelf);
        Run_.bearCurHP = 100;
        s.touch.SelectSkill(s.touch.protbtnList[1]);
        Assert.Equal(140, Run_.bearCurHP);
        s.touch.SelectSkill(s.touch.protbtnList[2]);
        Assert.True(CombatShop.Instance.m_shopPanel.activeSelf);
        GameBean.player_propNum[2] = 1; // bought
        s.touch.SelectSkill(s.touch.protbtnList[2]);
        Assert.True(s.hero.isSupperProp2);

        PetButton pet = s.touch.petSkillBtn.GetComponent<PetButton>();
        GameObject effect = s.cam.m_bearEffectPlay.petSkill[0];
        s.touch.PetSkill();
        Assert.False(effect.activeSelf);
        Assert.Equal(pet.m_darkColor, pet.m_image.color);
        Assert.True(s.hero.isReleseing);
        effect.SetActive(true);
        SceneBuilder.Run(29f, 0.1f);
        Assert.False(s.hero.isReleseing || s.hero.isSupperProp2);
        s.touch.PetSkill(); // cooling down: not released again
        Assert.True(effect.activeSelf);
        Run(1.1f);
        Assert.Equal(pet.m_lightColor, pet.m_image.color);
        s.touch.PetSkill();
        Assert.False(effect.activeSelf);
    }

    [Fact]
    public void SoundButtonSwitchesMusicAndSoundOffAndBack()
    {
        Level();
        AudioController a = AudioController.Instance;
        Image icon = s.gameUI.SoundButton.GetComponent<Image>();
        Assert.Same(s.gameUI.openSound, icon.sprite);
        s.gameUI.SetAudioSound();
        Assert.False(a.m_isMusic);
        Assert.False(a.m_isSound);
        Assert.True(a.m_backGroundAudioSource.mute);
        Assert.Same(s.gameUI.closeSound, icon.sprite);
        a.PlayBearSound(a.m_ui_starHitClip, false);
        Assert.False(a.m_bearAudioSource.isPlaying);
        s.gameUI.SetAudioSound();
        Assert.True(a.m_isMusic);
        Assert.True(a.m_isSound);
        Assert.False(a.m_backGroundAudioSource.mute);
        Assert.Same(s.gameUI.openSound, icon.sprite);
    }

    // Event mode: four platforms at x 40..70 (y 3), steady thorns at x 3 that kill the hero.
    [Fact]
    public void EventModeFloorsReviveOnPlatformUploadAndRank()
    {
        UIActivity.isPlayZBS = true;
        Level(b =>
        {
            GameObject futai = SceneBuilder.Obj("Futai", b.level);
            SceneBuilder.Add<CreateFutai>(futai);
            for (int i = 0; i < 4; i++) SceneBuilder.Obj("futai" + i, futai, 40 + 10 * i, 3);
            SceneBuilder.Add<ThornControl>(SceneBuilder.Item(b.level, "Thorn", 3, 1, 1, 1)).isContinue = true;
        });
        GameingUIController ui = s.gameUI;
        Assert.False(ui.m_sorce.gameObject.activeSelf);
        Assert.False(ui.m_gold.gameObject.activeSelf);
        Assert.True(ui.t_cengNum.gameObject.activeSelf);
        Assert.Equal("0", ui.t_cengNum.text);
        ui.addScores(10);
        ui.addScores(25);
        Assert.Equal(35, ui.zbs_scores);

        s.touch.m_joystick.axisX.axisValue = 1;
        RunUntil(() => ui.p_resurgence_huodong.activeSelf);
        s.touch.m_joystick.axisX.axisValue = 0;
        Assert.False(ui.p_resurgence.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        ui.ClickResurgence();
        Assert.False(ui.p_resurgence_huodong.activeSelf);
        Assert.Equal(Run_.bearMaxHP, Run_.bearCurHP);
        Assert.Equal(new Vector3(50, 4.5f, 0), s.hero.transform.position);

        MySeverData.Instance().http_getNewScore("50", "other player");
        ui.GameOver();
        Assert.Contains(35, MySeverData.s_scores);
        ui.openTiaozhanEnd();
        Assert.True(ui.p_tiaozhan.activeSelf);
        Assert.Equal("2", ui.t_mRank.text);
        Assert.Equal("50", ui.t_scores_1.text);
    }

    // The box's slot is chapter * 12 + level: 14 for 1-2.
    [Fact]
    public void AwardBoxClickMarksTakenGrantsRewardsAndCloses()
    {
        s = ProgressTests.StartAt(1, 2, b => SceneBuilder.Add<AwardBoxUI>(SceneBuilder.Obj("AwardBox", b.ui)));
        AwardBoxUI box = s.ui.GetComponentInChildren<AwardBoxUI>();
        box.click();
        Assert.Equal(1, GameBean.awardBoxState[14]);
        Assert.Equal(100, GameBean.player_gold);
        Assert.Equal(210, GameBean.player_diamond);
        Assert.False(box.gameObject.activeSelf);
    }
}
