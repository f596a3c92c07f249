using UnityEngine;
using Xunit;

// The hero: controls, damage and hearts, death and revive,
// enemies hit and hitting. Hero HP 200, a heart 40, thorns 20, a revive 100 diamonds (new player 200).
public class HeroTests : TestBase
{
    Vector3 P { get { return s.hero.transform.position; } }

    static void Press(KeyCode k) { Input.SetKey(k, true); Run(0.04f); Input.SetKey(k, false); }

    void Walk(float axis, float seconds) { s.touch.m_joystick.axisX.axisValue = axis; Run(seconds); s.touch.m_joystick.axisX.axisValue = 0; }

    internal static void Thorn(SceneBuilder b, string name, float x, bool steady = false)
    {
        SceneBuilder.Add<ThornControl>(SceneBuilder.Item(b.level, name, x, 0.5f, 0.6f, 1)).isContinue = steady;
    }

    static void Enemy(SceneBuilder b, float x, float hp)
    {
        GameObject e = SceneBuilder.Obj("Enemy", b.level, x, 0.51f, 0);
        e.tag = "Enemy"; e.layer = 11;
        CharacterController c = SceneBuilder.Add<CharacterController>(e);
        c.height = 1; c.radius = 0.4f;
        SceneBuilder.Box(e, 1, 1.2f, true);
        SceneBuilder.Add<NearItem>(e);
        MyEnemy m = SceneBuilder.Add<MyEnemy>(e);
        m.hp = m.hpMax = hp;
    }

    // The joystick runs right and left and lights its arrow; Space and J jump from the
    // ground only; F attacks an enemy in reach.
    [Fact]
    public void JoystickAndKeysMoveJumpAndAttack()
    {
        Level(b => Enemy(b, -8, 3));
        s.touch.m_joystick.axisX.axisValue = 1;
        Run(0.5f);
        Assert.InRange(P.x, 3, 4.5f);
        Assert.Equal(1, s.hero.dir);
        Assert.True(s.touch.rightArrayLight.gameObject.activeSelf);
        Assert.False(s.touch.leftArrayLight.gameObject.activeSelf);
        s.touch.m_joystick.axisX.axisValue = -1;
        Run(0.25f);
        Assert.InRange(P.x, 1.5f, 3);
        Assert.Equal(-1, s.hero.dir);
        Assert.True(s.touch.leftArrayLight.gameObject.activeSelf);
        Walk(0, 0.1f);
        Assert.False(s.touch.leftArrayLight.gameObject.activeSelf || s.touch.rightArrayLight.gameObject.activeSelf);
        float x = P.x;
        Run(0.2f);
        Assert.Equal(x, P.x);

        foreach (KeyCode k in new[] { KeyCode.Space, KeyCode.J })
        {
            Press(k);
            Run(0.1f);
            Press(k); // in the air: no second jump
            float top = 0;
            RunUntil(() => { top = Mathf.Max(top, P.y); return s.hero.m_controller.isGrounded; }, 2);
            Assert.InRange(top, 4, 4.8f);
        }

        s.hero.transform.position = new Vector3(-6.5f, 1.01f, 0);
        Press(KeyCode.F);
        Assert.Equal(2, SceneBuilder.Find("Enemy").GetComponent<MyEnemy>().hp);
    }

    // Each thorn takes 20 and the hearts follow (the fifth empties at 160); with
    // isSupperProp nothing is taken.
    [Fact]
    public void TrapsLowerHpAndHeartsUnlessInvincible()
    {
        Level(b => { Thorn(b, "T1", 3); Thorn(b, "T2", 5); Thorn(b, "T3", 7); });
        BearHpUIController hearts = s.gameUI.bearHpObj.GetComponent<BearHpUIController>();
        Assert.Same(hearts.m_fullHeart, hearts.m_hearts[4].sprite);
        Walk(1, 0.3f);
        Assert.Equal(180, Run_.bearCurHP);
        Assert.Same(hearts.m_fullHeart, hearts.m_hearts[4].sprite);
        Walk(1, 0.25f);
        Assert.Equal(160, Run_.bearCurHP);
        Assert.Same(hearts.m_emptyHeart, hearts.m_hearts[4].sprite);
        Assert.Same(hearts.m_fullHeart, hearts.m_hearts[3].sprite);
        s.hero.isSupperProp = true;
        Walk(1, 0.5f);
        Assert.True(P.x > 7.5f);
        Assert.Equal(160, Run_.bearCurHP);
    }

    // Dying in steady thorns opens the revive panel and stops time; a revive takes 100
    // diamonds; with too few the buy prompt shows, nothing is granted and no revive is used up;
    // once the revives pass resurgenceCountMax (2) death is game over at once.
    [Fact]
    public void DeathRevivesForDiamondsUntilTheMaximum()
    {
        Level(b => Thorn(b, "Thorns", 2, true));
        GameingUIController ui = s.gameUI;
        GameBean.player_diamond = 100;
        s.touch.m_joystick.axisX.axisValue = 1;
        RunUntil(() => Run_.bearCurHP < 200, 1);
        s.touch.m_joystick.axisX.axisValue = 0;
        for (int i = 0; i < 3; i++)
        {
            RunUntil(() => ui.p_resurgence.activeSelf, 3);
            Assert.Equal(0f, Time.timeScale);
            Assert.False(s.hero.enabled);
            float t = Time.time;
            Run(0.5f);
            Assert.Equal(t, Time.time);
            if (i == 2) break;
            if (i == 1)
            {
                ui.ClickResurgence();
                Assert.True(ui.p_resurgence.activeSelf);
                GameBean.player_diamond = 100; // bought elsewhere
            }
            ui.ClickResurgence();
            Assert.Equal(0, GameBean.player_diamond);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(ui.p_resurgence.activeSelf);
            Assert.True(s.hero.enabled);
            Assert.Equal(200, Run_.bearCurHP);
            Assert.Equal(MyBear.ActionState.Idle, s.hero.state);
        }
        ui.ClickResurgence();
        Assert.Equal("钻石不足，请购买！", PromptOptionInfomationController.Instance.m_promptText.text);
        Assert.Contains(MarketingController.MarketId.diamond2000_6, MarketingController.Instance.buyRequests);
        Assert.Equal(0, GameBean.player_diamond);
        Assert.Equal(0, Run_.bearCurHP);
        Assert.True(ui.p_resurgence.activeSelf && !s.hero.enabled);

        GameBean.player_diamond = 100; // bought elsewhere
        ui.ClickResurgence();
        RunUntil(() => ui.p_gameOver.activeSelf, 3);
        Assert.False(ui.p_resurgence.activeSelf);
        Assert.Equal(ProcessController.UiState.Failed, ProcessController.curUiState);
    }

    // An enemy walked into hurts the hero; each blow takes 1 hp and knocks it away; the last one
    // kills it: counted, it flies off and leaves the level.
    [Fact]
    public void EnemyHurtsOnTouchIsKnockedBackAndDies()
    {
        Level(b => Enemy(b, 3, 2));
        MyEnemy e = SceneBuilder.Find("Enemy").GetComponent<MyEnemy>();
        Walk(1, 0.3f);
        Assert.Equal(199, Run_.bearCurHP);
        Press(KeyCode.F);
        Assert.Equal(1, e.hp);
        float ex = e.transform.position.x;
        Run(0.3f);
        Assert.True(e.transform.position.x > ex + 1);
        RunUntil(() => e.GetComponent<CharacterController>().isGrounded, 1);
        s.hero.transform.position = new Vector3(e.transform.position.x - 1.5f, 1.01f, 0);
        Run(0.3f);
        Press(KeyCode.F);
        Assert.Equal(0, e.hp);
        Assert.True(e.isDieFly);
        Assert.Equal(1, Run_.CurKillEnemyNum);
        Run(0.5f);
        Assert.True(e.transform.position.z < -2);
        Run(2);
        Assert.Null(SceneBuilder.Find("Enemy"));
    }
}
