/*
 * Checks in-game UI against shared static state (GameBean, Run_) and singletons after building a
 * level with Level or ProgressTests.StartAt. The tests cover the item and pet buttons with their
 * cooldowns and the shop fallback, the sound toggle, event-mode floors with revive and ranking,
 * and the award box. Time only advances through Run, SceneBuilder.Run or RunUntil.
 */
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
            // The single effect object lets the test see PetSkill hide it.
            b.cam.m_bearEffectPlay.petSkill = new[] { SceneBuilder.Obj("petSkillEffect", b.cam.gameObject) };
            // With the panel hidden at the start, it can only be shown by the empty item 2 later.
            b.ui.GetComponent<CombatShop>().m_shopPanel.SetActive(false); // saved hidden
        });
        GameObject prop0 = s.touch.protbtnList[0];
        PropButton pb = prop0.GetComponent<PropButton>();
        s.touch.SelectSkill(prop0);
        // This is the second click within the cooldown, so the count drops from 2 to 1, not to 0.
        s.touch.SelectSkill(prop0); // cooling down: nothing used
        Assert.Equal(1, GameBean.player_propNum[0]);
        Assert.Equal("1", pb.propNumText.text);
        Assert.Equal(pb.m_darkColor, pb.m_image.color);
        Assert.True(s.hero.isSupperProp);
        // 5.1 s is past both the item's effect and the button's cooldown.
        Run(5.1f);
        Assert.Equal(pb.m_lightColor, pb.m_image.color);
        Assert.False(s.hero.isSupperProp);
        // This spends the last item 0 (1 to 0). The shop stays shut because an item was still
        // there to use.
        s.touch.SelectSkill(prop0);
        Assert.Equal(0, GameBean.player_propNum[0]);
        Assert.False(CombatShop.Instance.m_shopPanel.activeSelf);
        Run_.bearCurHP = 100;
        s.touch.SelectSkill(s.touch.protbtnList[1]);
        // The heart raises HP from 100 to 140.
        Assert.Equal(140, Run_.bearCurHP);
        // With none of item 2, the click opens the shop instead of using it.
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
        // This brings the pet to 29 s after release, so its 5 s skill and the shield are over but
        // the 30 s cooldown is not.
        SceneBuilder.Run(29f, 0.1f);
        Assert.False(s.hero.isReleseing || s.hero.isSupperProp2);
        s.touch.PetSkill(); // cooling down: not released again
        Assert.True(effect.activeSelf);
        // Another 1.1 s brings it to 30.1 s, ending the cooldown.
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
        // A single call turns both music and sound off, mutes the background source and swaps the
        // icon.
        s.gameUI.SetAudioSound();
        Assert.False(a.m_isMusic);
        Assert.False(a.m_isSound);
        Assert.True(a.m_backGroundAudioSource.mute);
        Assert.Same(s.gameUI.closeSound, icon.sprite);
        // While sound is off, a clip request must not start the bear source.
        a.PlayBearSound(a.m_ui_starHitClip, false);
        Assert.False(a.m_bearAudioSource.isPlaying);
        s.gameUI.SetAudioSound();
        Assert.True(a.m_isMusic);
        Assert.True(a.m_isSound);
        Assert.False(a.m_backGroundAudioSource.mute);
        Assert.Same(s.gameUI.openSound, icon.sprite);
    }

    // Event mode: four platforms a step (6, 2.5) apart from (8, 2), steady thorns at x 3 that kill
    // the hero. Each new floor climbed counts and scores one, and the tower grows to keep two
    // platforms above the highest one reached, where the revive puts the hero.
    [Fact]
    public void EventModeFloorsReviveOnPlatformUploadAndRank()
    {
        // Event mode is set before Level so the level builds with the event UI.
        UIActivity.isPlayZBS = true;
        Level(b =>
        {
            GameObject futai = SceneBuilder.Obj("Futai", b.level);
            SceneBuilder.Add<CreateFutai>(futai);
            // The platforms sit at (8, 2), (14, 4.5), (20, 7) and (26, 9.5).
            for (int i = 0; i < 4; i++) SceneBuilder.Box(SceneBuilder.Obj("futai" + i, futai, 8 + 6 * i, 2 + 2.5f * i), 3, 0.5f, false);
            SceneBuilder.Add<ThornControl>(SceneBuilder.Item(b.level, "Thorn", 3, 1, 1, 1)).isContinue = true;
        });
        GameingUIController ui = s.gameUI;
        Assert.False(ui.m_sorce.gameObject.activeSelf);
        Assert.False(ui.m_gold.gameObject.activeSelf);
        Assert.True(ui.t_cengNum.gameObject.activeSelf);
        Assert.Equal("0", ui.t_cengNum.text);
        System.Collections.Generic.List<Transform> tower = CreateFutai.instance.itemList;
        // Platform 0 is visited twice, so only three new floors count.
        foreach (int i in new[] { 0, 1, 0, 2 })
        {
            s.hero.transform.position = tower[i].position + Vector3.up * 1.5f;
            Run(0.3f);
        }
        Assert.Equal("3", ui.t_cengNum.text);
        Assert.Equal(3, ui.zbs_scores);
        // Index 2 is the highest reached, so two more above it makes 5. Index 4 is (8 + 6·4, 2 +
        // 2.5·4) = (32, 12).
        Assert.Equal(5, tower.Count);
        Assert.Equal(new Vector3(32, 12, 0), tower[4].position);
        Assert.NotNull(tower[4].GetComponent<BoxCollider>());

        s.hero.transform.position = new Vector3(3, 1.01f, 0);
        RunUntil(() => ui.p_resurgence_huodong.activeSelf);
        Assert.False(ui.p_resurgence.activeSelf);
        // The event revive panel leaves time running rather than pausing.
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("3", ui.t_scoresNum.text);
        ui.ClickResurgence();
        Assert.False(ui.p_resurgence_huodong.activeSelf);
        Assert.Equal(Run_.bearMaxHP, Run_.bearCurHP);
        // The revive places the hero 1.5 above tower[2], the highest floor reached.
        Assert.Equal(tower[2].position + Vector3.up * 1.5f, s.hero.transform.position);

        // A rival score of 50 is recorded before game over uploads the player's 3, so the player
        // ranks 2.
        MySeverData.Instance().http_getNewScore("50", "other player");
        ui.GameOver();
        Assert.Contains(3, MySeverData.s_scores);
        ui.openTiaozhanEnd();
        Assert.True(ui.p_tiaozhan.activeSelf);
        Assert.Equal("2", ui.t_mRank.text);
        Assert.Equal("50", ui.t_scores_1.text);
    }

    // The box's slot is chapter * 12 + level: 14 for 1-2.
    [Fact]
    public void AwardBoxClickMarksTakenGrantsRewardsAndCloses()
    {
        // Chapter 1, level 2 gives slot 1·12 + 2 = 14.
        s = ProgressTests.StartAt(1, 2, b => SceneBuilder.Add<AwardBoxUI>(SceneBuilder.Obj("AwardBox", b.ui)));
        AwardBoxUI box = s.ui.GetComponentInChildren<AwardBoxUI>();
        box.click();
        Assert.Equal(1, GameBean.awardBoxState[14]);
        Assert.Equal(100, GameBean.player_gold);
        Assert.Equal(210, GameBean.player_diamond);
        Assert.False(box.gameObject.activeSelf);
    }
}
