using UnityEngine;
using Xunit;

// Traps, each met by the hero in a started level. Organ damage is the level's
// GameData att times hpBase 40 (hero HP 200): axe, fire, hole, thorns 20, bomb 40, poison 10.
public class TrapTests : TestBase
{
    float Hp { get { return Run_.bearCurHP; } }


    void Place(float x, float y = 1.01f) { s.hero.transform.position = new Vector3(x, y, 0); }

    // The axe is frozen until waitTime, then one hit per entry, none while staying.
    [Fact]
    public void AxeStartsAfterWaitAndHitsOncePerEntry()
    {
        Level(b =>
        {
            GameObject axe = SceneBuilder.Item(b.level, "Axe", 6, 1, 1, 2);
            AxeControl a = SceneBuilder.Add<AxeControl>(axe);
            a.m_animator = SceneBuilder.Add<Animator>(axe);
            a.m_anim = SceneBuilder.Add<Animation>(SceneBuilder.Obj("AxeDie", axe));
            a.waitTime = 4;
        });
        Animator anim = SceneBuilder.Find("Axe").GetComponent<Animator>();
        Assert.Equal(0f, anim.speed);
        RunUntil(() => anim.speed == 1f, 4);
        s.touch.m_joystick.axisX.axisValue = 1;
        RunUntil(() => Hp < 200, 2);
        s.touch.m_joystick.axisX.axisValue = 0;
        Run(0.5f);
        Assert.Equal(180, Hp);
        Place(0); Run(0.1f); Place(6); Run(0.1f);
        Assert.Equal(160, Hp);
    }

    // The bomb's fuse runs its clip; in range at the end loses att, out of range nothing; the bomb
    // goes and its effect goes 1.5 s later.
    [Fact]
    public void BombHurtsOnlyInRangeAndGoesWithItsEffect()
    {
        Level(b =>
        {
            GameObject fx = EngineHost.Prefab(new GameObject("BoomEffect"));
            SceneBuilder.Add<ParticleSystem>(fx);
            foreach (float x in new float[] { 6, 30 })
            {
                GameObject go = SceneBuilder.Item(b.level, "Bomb" + x, x, 0.5f, 1, 1);
                BoomControl bomb = SceneBuilder.Add<BoomControl>(go);
                bomb.animation = SceneBuilder.Add<Animation>(go);
                bomb.centerPosition = go.transform;
                bomb.effectBoom = fx;
            }
        });
        GameObject near = SceneBuilder.Find("Bomb6"), far = SceneBuilder.Find("Bomb30");
        s.touch.m_joystick.axisX.axisValue = 1;
        RunUntil(() => s.hero.transform.position.x > 5.5f, 2);
        s.touch.m_joystick.axisX.axisValue = 0;
        Run(0.9f);
        Assert.True(near != null && Hp == 200);
        Run(0.2f);
        Assert.True(near == null && Hp == 160);
        Assert.Equal("BoomEffect(Clone)", Object.FindObjectOfType<ParticleSystem>().name);
        Run(1.5f);
        Assert.Null(Object.FindObjectOfType<ParticleSystem>());
        s.touch.m_joystick.axisX.axisValue = 1;
        RunUntil(() => far == null, 5);
        Assert.Equal(160, Hp);
    }

    // A jet as the editor holds it: kinematic body, trigger, particles, clip.
    static GameObject Jet(GameObject parent, string name, float x)
    {
        GameObject go = SceneBuilder.Obj(name, parent, x, 1, 0);
        SceneBuilder.Add<Rigidbody>(go).isKinematic = true;
        SceneBuilder.Box(go, 1, 2, true);
        SceneBuilder.Add<ParticleSystem>(go);
        SceneBuilder.Add<Animation>(go);
        return go;
    }

    // Hp lost standing 3 frames at x (entry, then two stays).
    float Burn(float x)
    {
        float hp = Hp;
        Place(x); Run(0.06f); Place(0); Run(0.04f);
        return hp - Hp;
    }

    // Each jet is off until its wait (the boss fire until its switch), then burns the hero
    // each step he stands in it.
    [Fact]
    public void FiresAndPoisonTurnOnAfterTheirWaitAndBurnEachStep()
    {
        Level(b =>
        {
            GameObject go = Jet(b.level, "Fire", 10);
            FireControl f = SceneBuilder.Add<FireControl>(go);
            f.m_particle = go.GetComponent<ParticleSystem>(); f.m_animation = go.GetComponent<Animation>();
            f.m_boxCollider = go.GetComponent<BoxCollider>(); f.waitTime = 3;
            go = Jet(b.level, "FireBox", 14);
            FireBoxControl fb = SceneBuilder.Add<FireBoxControl>(go);
            fb.m_particle = go.GetComponent<ParticleSystem>(); fb.m_boxCollider = go.GetComponent<BoxCollider>(); fb.waitTime = 3;
            go = Jet(b.level, "FireBoss", 18);
            FireBossControl boss = SceneBuilder.Add<FireBossControl>(go);
            boss.m_particle = go.GetComponent<ParticleSystem>(); boss.m_boxCollider = go.GetComponent<BoxCollider>();
            boss.bv = SceneBuilder.Add<Boss2View>(go);
            Lock1Control l = SceneBuilder.FloorSwitch(b.level, 30);
            l.target = new[] { go };
            go = Jet(SceneBuilder.Obj("PoisonGroup", b.level, 22, 1, 0), "Poison", 22);
            PoisonControl p = SceneBuilder.Add<PoisonControl>(go);
            p.m_particle = go.GetComponent<ParticleSystem>(); p.m_animation = p.m_animationGroup = go.GetComponent<Animation>();
            p.m_boxCollider = go.GetComponent<BoxCollider>(); p.waitTime = 3;
        });
        FireControl fire = SceneBuilder.Find("Fire").GetComponent<FireControl>();
        FireBoxControl box = SceneBuilder.Find("FireBox").GetComponent<FireBoxControl>();
        FireBossControl boss = SceneBuilder.Find("FireBoss").GetComponent<FireBossControl>();
        PoisonControl poison = SceneBuilder.Find("Poison").GetComponent<PoisonControl>();
        foreach (float x in new float[] { 10, 14, 18, 22 }) Assert.Equal(0, Burn(x));
        Assert.False(fire.m_particle.isPlaying || box.m_particle.isPlaying || poison.m_particle.isPlaying);
        RunUntil(() => Time.time > 3.05f);
        Assert.True(fire.m_particle.isPlaying && fire.m_animation.isPlaying && poison.m_particle.isPlaying && poison.m_animation.isPlaying);
        Assert.Equal(40, Burn(14));
        Assert.Equal(0, Burn(18));
        Place(30); Run(0.4f);
        Assert.True(boss.m_particle.isPlaying && boss.bv.attBoss);
        Assert.Equal(40, Burn(18));
        Assert.Equal(40, Burn(10));
        Assert.Equal(20, Burn(22));
    }

    // A thorn hits once per entry (each step with isContinue); the tiger pit's thorn hits
    // once each time it rises into the hero.
    [Fact]
    public void ThornsAndTigerPitHurtAsTheirCodeSays()
    {
        Level(b =>
        {
            SceneBuilder.Add<ThornControl>(SceneBuilder.Item(b.level, "Thorn", 6, 0.5f, 1, 1));
            SceneBuilder.Add<ThornControl>(SceneBuilder.Item(b.level, "Thorn2", 10, 0.5f, 1, 1)).isContinue = true;
            GameObject pit = SceneBuilder.Obj("Pit", b.level, 14, 0, 0);
            Sunkens sk = SceneBuilder.Add<Sunkens>(pit);
            sk.m_thorn = SceneBuilder.Obj("PitThorn", pit, 14, -1, 0);
            SceneBuilder.Box(sk.m_thorn, 1, 1, true);
            SceneBuilder.Add<SunkensThorn>(sk.m_thorn);
        });
        s.touch.m_joystick.axisX.axisValue = 1;
        RunUntil(() => s.hero.transform.position.x > 6, 2);
        s.touch.m_joystick.axisX.axisValue = 0;
        Run(0.5f);
        Assert.Equal(180, Hp);
        Place(10); Run(0.06f); Place(0); Run(0.04f);
        Assert.Equal(120, Hp);
        Transform thorn = SceneBuilder.Find("PitThorn").transform;
        RunUntil(() => thorn.position.y < -0.95f, 3);
        Place(14); Run(1.5f);
        Assert.True(Hp == 100 && thorn.position.y > 0);
        Run(2);
        Assert.Equal(80, Hp);
    }

    // Standing under a thorn group drops it: it hurts the hero it falls through, lands, and a
    // Reborn group shrinks away and comes back armed.
    [Fact]
    public void ThornGroupFallsOnTheHeroLandsAndIsReborn()
    {
        Level(b =>
        {
            GameObject go = SceneBuilder.Item(b.level, "Group", 6, 2, 1, 4);
            Thorn2Group g = SceneBuilder.Add<Thorn2Group>(go);
            g.type = Thorn2Group.Type.Reborn;
            g.item = SceneBuilder.Obj("Item", go, 6, 3).transform;
            SceneBuilder.Box(g.item.gameObject, 1, 1, true);
            SceneBuilder.Add<Rigidbody>(g.item.gameObject);
            SceneBuilder.Add<Thorn2Control>(g.item.gameObject).group = g;
        });
        Thorn2Group group = SceneBuilder.Find("Group").GetComponent<Thorn2Group>();
        Place(6);
        RunUntil(() => Hp < 200, 2);
        Place(0);
        RunUntil(() => group.state == 1, 2);
        Assert.True(group.item.position.y < 1 && !group.itemBox.enabled && Hp < 200);
        RunUntil(() => group.state == -1, 8);
        Assert.Equal(new Vector3(6, 3, 0), group.item.position);
        Assert.True(group.itemBox.enabled && group.item.rigidbody.isKinematic);
    }

    // The ground with gaps at x 8..12 (pit) and 20..26 (swamp, floor at -6).
    static void Gaps(SceneBuilder b)
    {
        GameObject ground = b.level.transform.GetChild(1).gameObject;
        ground.transform.position = new Vector3(-21, -0.5f, 0);
        ground.GetComponent<BoxCollider>().size = new Vector3(58, 1, 2);
        foreach (float[] g in new[] { new float[] { 16, -0.5f, 8 }, new float[] { 88, -0.5f, 124 }, new float[] { 23, -6.5f, 6 } })
        {
            GameObject go = SceneBuilder.Obj("Ground", b.level, g[0], g[1], 0);
            go.tag = "Map"; go.layer = TagLayerManager.Layer_Map;
            SceneBuilder.Box(go, g[2], 1, false);
        }
    }

    // The hero falls in the pit, is hit once and comes back to the checkpoint alive with
    // isSuper; a box falling in comes back to its place. A later death on thorns revives him there,
    // not at the checkpoint. At 20 frames a second, fewer than the pit's 30 frames, a fall still hurts.
    [Fact]
    public void PitHurtsAndReturnsHeroAndBoxToTheirPlace()
    {
        Level(b =>
        {
            Gaps(b);
            SceneBuilder.Add<HoleControl>(SceneBuilder.Item(b.level, "Hole", 10, -6, 4, 2));
            GameObject box = SceneBuilder.Obj("Box", b.level, 10, 3, 0);
            box.tag = "Box1";
            SceneBuilder.Box(box, 1, 1, false);
            SceneBuilder.Add<Rigidbody>(box);
            SceneBuilder.Add<BoxAI>(box);
            HeroTests.Thorn(b, "Thorns", -4, true);
        });
        Transform box = SceneBuilder.Find("Box").transform;
        RunUntil(() => box.position.y < -3, 3);
        RunUntil(() => box.position.y == 3, 1);
        s.touch.m_joystick.axisX.axisValue = 1;
        RunUntil(() => s.hero.transform.position.x > 9.5f, 2);
        s.touch.m_joystick.axisX.axisValue = 0;
        RunUntil(() => s.hero.transform.position.y < -5, 1);
        Assert.True(s.gameUI.m_BossMaskImage.activeSelf && s.cam.target == null);
        RunUntil(() => !s.gameUI.m_BossMaskImage.activeSelf, 2);
        Assert.True(Hp == 180 && s.hero.isSuper && s.hero.enabled && s.cam.target == s.hero.transform);
        Assert.True(s.hero.transform.position.x == 0 && s.hero.transform.position.y > 0);

        Run(2);
        s.touch.m_joystick.axisX.axisValue = -1;
        RunUntil(() => s.gameUI.p_resurgence.activeSelf, 3);
        s.touch.m_joystick.axisX.axisValue = 0;
        s.gameUI.ClickResurgence();
        Run(0.1f);
        Assert.True(s.hero.transform.position.x < -3);

        float hp = Hp;
        Place(10);
        for (int i = 0; i < 20 && !s.gameUI.m_BossMaskImage.activeSelf; i++) EngineHost.Step(0.05f);
        for (int i = 0; i < 30 && s.gameUI.m_BossMaskImage.activeSelf; i++) EngineHost.Step(0.05f);
        Assert.Equal(hp - 20, Hp);
    }

    // The swamp takes the hero's gravity and sinks him at its speed; jumping out gives it
    // back. A stone's death zone drops the stone on the hero standing in it.
    [Fact]
    public void SwampSinksTheHeroAndDeathZoneDropsTheStone()
    {
        Level(b =>
        {
            Gaps(b);
            SceneBuilder.Add<SwampControl>(SceneBuilder.Item(b.level, "Swamp", 23, -3, 6, 6));
            StoneControl stone = SceneBuilder.Add<StoneControl>(SceneBuilder.Item(b.level, "Stone", 32, 8, 1, 1));
            SceneBuilder.Add<StoneDeathZoneControl>(SceneBuilder.Item(b.level, "Zone", 32, 1, 4, 2)).m_stone = stone;
        });
        Place(17);
        s.touch.m_joystick.axisX.axisValue = 1;
        RunUntil(() => s.hero.transform.position.x > 23, 4);
        s.touch.m_joystick.axisX.axisValue = 0;
        float y = s.hero.transform.position.y;
        Run(1);
        Assert.True(s.hero.gravity == 0 && Mathf.Abs(y - 2 - s.hero.transform.position.y) < 0.05f);
        RunUntil(() => s.hero.m_controller.isGrounded, 2);
        s.touch.m_joystick.axisX.axisValue = 1;
        Input.SetKey(KeyCode.Space, true); Run(0.1f); Input.SetKey(KeyCode.Space, false);
        RunUntil(() => s.hero.gravity == 65 && s.hero.m_controller.isGrounded && s.hero.transform.position.x > 26, 2);
        s.touch.m_joystick.axisX.axisValue = 0;
        Place(32);
        RunUntil(() => Hp < 200, 3);
        Assert.Equal(160, Hp);
    }
}
