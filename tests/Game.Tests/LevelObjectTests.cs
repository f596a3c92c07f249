/*
 * Checks the game's level objects in a built scene by simulated play. Each test builds its objects
 * inside the callback given to Level, places the hero and feeds input: joystick axis values to
 * walk, and Input.SetKey held for 0.1 s for one attack or jump. It then advances time with Run or
 * RunUntil and asserts on world positions, parents, active flags, the run's counters and the HUD.
 * The helpers Put, Active and Enemy place objects, count spawned pool objects by name, and build
 * enemies. Each later assertion depends on the state left by the earlier steps of the same test,
 * so the steps must stay in order.
 */
using UnityEngine;
using Xunit;

// Lifts, breakables, pickups, enemy waves and the small level parts, each met by the hero.
public class LevelObjectTests : TestBase
{

    /// <summary>
    /// Sets the world position through Transform.position, so for an object with a parent the value
    /// is turned into local coordinates by the parent's InverseTransformPoint; z is always 0.
    /// </summary>
    static void Put(Component c, float x, float y) { c.transform.position = new Vector3(x, y, 0); }

    // An auto lift carries the hero from A to B, where the exit zone lets it off.
    [Fact]
    public void LiftCarriesTheHeroToTheExit()
    {
        Level(b =>
        {
            // A_Position is the same point the lift is built at and B_Position lies 10 units to
            // the right, so the lift starts at A; the exit zone sits at B's x of 16.
            GameObject lift = SceneBuilder.Item(b.level, "Lift", 6, 2, 3, 0.5f, false);
            SceneBuilder.Box(lift, 3, 1.5f, true);
            LiftController l = SceneBuilder.Add<LiftController>(lift);
            l.A_Position = new Vector3(6, 2, 0); l.B_Position = new Vector3(16, 2, 0);
            l.liftTime = 1; l.liftDelayTime = 0.2f; l.actions = DG.Tweening.Ease.Linear;
            SceneBuilder.Add<DianTiOut>(SceneBuilder.Item(b.level, "LiftOut", 16, 3.5f, 1, 1));
        });
        Put(s.hero, 6, 3.5f);
        // Being parented to the lift within one second shows the hero was picked up. The wait for
        // x past 14.5, near B, allows three seconds. y above 2.2 then shows the hero stayed on top
        // instead of dropping through.
        RunUntil(() => s.hero.transform.parent == SceneBuilder.Find("Lift").transform, 1);
        RunUntil(() => s.hero.transform.position.x > 14.5f, 3);
        Assert.True(s.hero.transform.position.y > 2.2f);
        // After isDiantiOut and 1.5 s more, the hero must still be past x 14 while the lift is
        // back below x 12, so the lift went back toward A without the hero.
        RunUntil(() => s.hero.isDiantiOut);
        Run(1.5f);
        Assert.True(s.hero.transform.position.x > 14 && SceneBuilder.Find("Lift").transform.position.x < 12);
    }

    // The hero on an Out switch runs the organ lift and the fire box lift; off it they stop,
    // back on it they move again.
    [Fact]
    public void SwitchStartsStopsAndResumesLifts()
    {
        Level(b =>
        {
            // Both lifts are organ type with the same timing, and the switch's target array holds
            // both objects, so only the switch can set them moving.
            Lock1Control k = SceneBuilder.FloorSwitch(b.level, 3);
            k.myType = Lock1Control.Type.Out;
            GameObject lift = SceneBuilder.Item(b.level, "Lift", 20, 2, 3, 0.5f, false);
            SceneBuilder.Box(lift, 3, 1.5f, true);
            LiftController l = SceneBuilder.Add<LiftController>(lift);
            l.liftType = LiftController.LiftType.organ;
            l.liftTime = 1; l.liftDelayTime = 0.2f;
            l.A_Position = new Vector3(20, 2, 0); l.B_Position = new Vector3(30, 2, 0);
            FireBoxLiftControl f = SceneBuilder.Add<FireBoxLiftControl>(SceneBuilder.Obj("FireLift", b.level, 20, 6));
            f.liftType = FireBoxLiftControl.LiftType.organ;
            f.liftTime = 1; f.liftDelayTime = 0.2f;
            f.A_Position = new Vector3(20, 6, 0); f.B_Position = new Vector3(30, 6, 0);
            k.target = new[] { lift, f.gameObject };
        });
        Transform lift = SceneBuilder.Find("Lift").transform, fire = SceneBuilder.Find("FireLift").transform;
        // Nobody is on the switch yet, so after two seconds the organ lift must still be at its A
        // x of 20.
        Run(2);
        Assert.Equal(20, lift.position.x);
        // Walking right until x passes 3 puts the hero on the switch. The axis is released so he
        // stays there, and after three seconds both lifts must be more than one unit past x 20.
        s.touch.m_joystick.axisX.axisValue = 1;
        RunUntil(() => s.hero.transform.position.x > 3);
        s.touch.m_joystick.axisX.axisValue = 0;
        Run(3);
        Assert.True(lift.position.x > 21 && fire.position.x > 21);
        // Half a second walking left takes the hero off the switch, and 0.3 s more lets the lifts
        // react before x and fx are sampled. Equal positions one second later mean the lifts
        // stopped where they were instead of going back to A.
        s.touch.m_joystick.axisX.axisValue = -1;
        Run(0.5f);
        s.touch.m_joystick.axisX.axisValue = 0;
        Run(0.3f);
        float x = lift.position.x, fx = fire.position.x;
        Run(1);
        Assert.Equal(x, lift.position.x);
        Assert.Equal(fx, fire.position.x);
        // Half a second walking right puts the hero back on the switch. After one second both
        // positions differ from the sampled ones, so the lifts moved again.
        s.touch.m_joystick.axisX.axisValue = 1;
        Run(0.5f);
        s.touch.m_joystick.axisX.axisValue = 0;
        Run(1);
        Assert.NotEqual(x, lift.position.x);
        Assert.NotEqual(fx, fire.position.x);
    }

    // The falling lift, hidden and shown again (by the item scene's distance), drops when
    // stood on and comes back; the wheel's seat carries the hero and the pet round.
    [Fact]
    public void FallingLiftAndWheelSeat()
    {
        Level(b =>
        {
            GameObject drop = SceneBuilder.Item(b.level, "Drop", 6, 2, 3, 0.5f, false);
            // The Lift2Controller gets its collider through liftBox2. The seat is a child of the
            // wheel, so the Lift3Control rotation set by addRotation carries it round.
            SceneBuilder.Add<Lift2Controller>(drop).liftBox2 = SceneBuilder.Box(drop, 3, 1.5f, true);
            GameObject wheel = SceneBuilder.Obj("Wheel", b.level, 20, 5);
            SceneBuilder.Add<Lift3Control>(wheel).addRotation = 90;
            GameObject seat = SceneBuilder.Obj("Seat", wheel, 20, 2);
            SceneBuilder.Box(seat, 2, 0.5f, false);
            SceneBuilder.Box(seat, 2, 1.5f, true);
            SceneBuilder.Add<Lift3ItemControl>(seat);
        });
        Transform drop = SceneBuilder.Find("Drop").transform;
        // Turning the drop off and on again before anyone stands on it copies the item scene's
        // hide and show. 0.4 s after the hero is put on it, the lift must still be at y 2 with him
        // on top.
        drop.gameObject.SetActive(false);
        drop.gameObject.SetActive(true);
        Put(s.hero, 6, 3.5f);
        Run(0.4f);
        Assert.Equal(2, drop.position.y);
        Assert.True(s.hero.transform.position.y > 2.2f);
        // After 1.5 s more the lift is below y 0 and the hero near the ground. The lift then has
        // six seconds to be fully reset: back at y 2, at scale one and with its BoxCollider
        // enabled.
        Run(1.5f);
        Assert.True(drop.position.y < 0 && s.hero.transform.position.y < 1.2f);
        RunUntil(() => drop.position.y == 2 && drop.localScale == Vector3.one && drop.GetComponent<BoxCollider>().enabled, 6);

        Transform seat = SceneBuilder.Find("Seat").transform;
        // The test waits for the seat to come round below y 2.1 before putting the hero just above
        // it. After 0.2 s both hero and pet must be children of the seat, and after 0.8 s more the
        // rotation has carried the hero right of x 22 and above y 4.
        RunUntil(() => seat.position.y < 2.1f, 4);
        Put(s.hero, seat.position.x, 3.5f);
        Run(0.2f);
        Assert.Equal(seat, s.hero.transform.parent);
        Assert.Equal(seat, s.pet.transform.parent);
        Run(0.8f);
        Assert.True(s.hero.transform.position.x > 22 && s.hero.transform.position.y > 4);
    }

    /// <summary>
    /// Finds the one SpawnPoolManagerController and keeps every transform under it whose name
    /// starts with the prefix. The pool's own transform counts too if its name matches, and so does
    /// any object whose name merely begins with the prefix.
    /// </summary>
    static System.Collections.Generic.List<Transform> Active(string name)
    {
        var list = new System.Collections.Generic.List<Transform>();
        foreach (Transform t in Object.FindObjectOfType<SpawnPoolManagerController>().GetComponentsInChildren<Transform>())
            if (t.name.StartsWith(name)) list.Add(t);
        return list;
    }

    // After a retry, one blow in reach breaks the grass and the jar, a second the flower (hp 2);
    // grass and flower drop coins (the last run's flower none) that land, the jar its blood bottle
    // (a heart back).
    [Fact]
    public void AttackBreaksGrassFlowerAndJarAndTheirLootDrops()
    {
        Level(b =>
        {
            // Grass at x 1.5, jar at 1 and flower at 2.2 are all built close together for the
            // hero's blows. The flower's hp of 2 needs two blows and the jar's hp of 1 only one.
            GameObject g = SceneBuilder.Item(b.level, "Grass", 1.5f, 0.5f, 1, 1);
            GrassItem grass = SceneBuilder.Add<GrassItem>(g);
            grass.m_grass = SceneBuilder.Obj("Whole", g);
            grass.m_grassBroken = SceneBuilder.Obj("Broken", g);
            grass.m_grassBrokenEffectObj = SceneBuilder.Obj("Effect", g);
            GameObject f = SceneBuilder.Item(b.level, "Flower", 2.2f, 0.5f, 1, 1);
            FlowersItem flower = SceneBuilder.Add<FlowersItem>(f);
            flower.m_hp = 2;
            flower.brokenEffect = SceneBuilder.Add<ParticleSystem>(SceneBuilder.Obj("FlowerEffect", f));
            SceneBuilder.Add<JarItem>(SceneBuilder.Item(b.level, "Jar", 1, 0.5f, 1, 1)).m_hp = 1;
        });
        // playAgain and Play start the retry run the test comment describes. bearCurHP is then set
        // to a known 100, so the 140 asserted after the first blow is exactly the 40 given back by
        // the jar's blood bottle.
        s.gameUI.playAgain();
        Run(0.1f);
        s.Play();
        Run_.bearCurHP = 100;
        GrassItem grassItem = SceneBuilder.Find("Grass").GetComponent<GrassItem>();
        // One blow swaps the grass's whole object for its broken one and leaves three live Gold
        // objects under the pool.
        Input.SetKey(KeyCode.F, true); Run(0.1f); Input.SetKey(KeyCode.F, false);
        Assert.False(grassItem.m_grass.activeSelf);
        Assert.True(grassItem.m_grassBroken.activeSelf);
        Assert.Equal(3, Active("Gold").Count);
        Assert.Equal(140, Run_.bearCurHP);
        // One second later the flower, with one hp left, is still there and the jar is gone.
        Run(1);
        Assert.NotNull(SceneBuilder.Find("Flower"));
        Assert.Null(SceneBuilder.Find("Jar"));
        // The second blow breaks the flower. Coins under the pool plus CurGem must make 6, so
        // coins the hero has already picked up are still counted.
        Input.SetKey(KeyCode.F, true); Run(0.1f); Input.SetKey(KeyCode.F, false);
        Assert.Equal(6, Active("Gold").Count + Run_.CurGem);
        // After one more second the flower is gone, and every coin left must rest between y 0.5
        // and 1.5, which means it landed rather than falling through or hanging in the air.
        Run(1);
        Assert.Null(SceneBuilder.Find("Flower"));
        Assert.All(Active("Gold"), coin => Assert.InRange(coin.position.y, 0.5f, 1.5f));
    }

    // The coins pop out and land; walking over them scores them, the pool coin and the
    // diamond go; the HUD shows the score and the challenge stars play. A coin turns.
    [Fact]
    public void HeroPicksUpCoinsAndDiamond()
    {
        Level(b =>
        {
            // Two GoldAI2 coins at x 3 and 4, the pool coin at 5 and the diamond at 7 lie on the
            // hero's path. The spinning goldItem sits at y 10, out of reach.
            for (int i = 0; i < 2; i++) SceneBuilder.Add<GoldAI2>(SceneBuilder.Item(b.level, "Coin" + i, 3 + i, 1, 0.6f, 0.6f));
            GameObject c = SceneBuilder.Item(b.level, "PoolCoin", 5, 1, 0.6f, 0.6f);
            SceneBuilder.Add<GoldAI>(c); SceneBuilder.Add<goldPoolItem>(c);
            SceneBuilder.Add<DiamandItem>(SceneBuilder.Item(b.level, "Diamond", 7, 1, 0.6f, 0.6f));
            SceneBuilder.Add<goldItem>(SceneBuilder.Obj("Spin", b.level, 8, 10, 0));
        });
        // Checked straight after building: a GoldAI2 coin is already below y 0.9, lower than the y
        // of 1 it was built at.
        Assert.True(Object.FindObjectOfType<GoldAI2>().transform.position.y < 0.9f);
        // Half a second to the left and then right until x passes 12 takes the hero across every
        // pickup. CurGem 2 and CurScore 100 must then match the HUD's score text and its "2/2"
        // challenge line.
        s.touch.m_joystick.axisX.axisValue = -1;
        Run(0.5f);
        s.touch.m_joystick.axisX.axisValue = 1;
        RunUntil(() => s.hero.transform.position.x > 12);
        Assert.Equal(2, Run_.CurGem);
        Assert.Equal(100, Run_.CurScore);
        Assert.Equal("100", s.gameUI.m_sorce.text);
        Assert.Contains("2/2", s.gameUI.m_info[1].text);
        Assert.Null(SceneBuilder.Find("PoolCoin"));
        Assert.Null(SceneBuilder.Find("Diamond"));
        // Nobody touched the spinning coin, so a z Euler angle other than 0 shows it turned by
        // itself.
        Assert.NotEqual(0f, SceneBuilder.Find("Spin").transform.eulerAngles.z);
        Run(1.1f);
        // After 1.1 s more the first challenge star's skeleton must be shown, looping, on
        // "action_2".
        SkeletonAnimation star = s.gameUI.tianzhanTitlStarSkeAnim[0].GetComponent<SkeletonAnimation>();
        Assert.True(star.GetComponent<MeshRenderer>().enabled && star.loop);
        Assert.Equal("action_2", star.AnimationName);
    }

    /// <summary>
    /// hp and hpMax are set equal, so each enemy starts at full health. With a null parent the
    /// enemy is built without a parent, which is how the minion prefab is made.
    /// </summary>
    static GameObject Enemy(string name, GameObject parent, float x, float hp)
    {
        GameObject e = SceneBuilder.Obj(name, parent, x, 1, 0);
        e.tag = "Enemy";
        SceneBuilder.Add<CharacterController>(e);
        MyEnemy m = SceneBuilder.Add<MyEnemy>(e);
        m.hp = m.hpMax = hp;
        SceneBuilder.Add<OrganBase>(e); SceneBuilder.Add<NearItem>(e);
        return e;
    }

    // Entering the arena turns the camera to the door, closes it, frames the arena and starts
    // the wave; the boss's spawner works in its hp band and its items come at half hp; the door
    // opens when the wave is gone and leaving gives the camera back to the hero. Leaving an entry
    // while held there gives the hero his controls back and lifts the mask.
    [Fact]
    public void ArenaEntryWaveBossSpawnsAndDrops()
    {
        Level(b =>
        {
            // The wave holds a hp 1 enemy and a hp 2 boss. Both the spawner (hp band 0 to 50) and
            // the drop (bossHpPercent 50) watch that boss, and the assertions below show neither
            // acts until the boss is hit. The Entry at x -8 is a second zone the hero walks into
            // first.
            GameObject arena = SceneBuilder.Item(b.level, "Arena", 11, 2, 6, 4);
            SceneBuilder.Obj("ArenaCenter", arena, 11, 2);
            GameObject wave = SceneBuilder.Obj("Wave", arena, 11, 1);
            Enemy("Enemy", wave, 9, 1);
            MyEnemy boss = Enemy("Boss", wave, 9.6f, 2).GetComponent<MyEnemy>();
            boss.CurEnemyType = enemyType.Boss;
            SceneBuilder.Add<CreateEnemyControl>(arena).tar = wave.transform;
            GameObject door = SceneBuilder.Obj("ArenaDoor", b.level, 15, 2);
            DoorControl d = SceneBuilder.Add<DoorControl>(door);
            d.anim = SceneBuilder.Add<Animator>(door);
            d.state = DoorControl.State.open;
            SceneBuilder.Add<CreateEnemyView>(arena).door = new[] { door.transform };
            CreateEnemyBossControl spawner = SceneBuilder.Add<CreateEnemyBossControl>(SceneBuilder.Obj("Spawner", b.level, 13, 1));
            spawner.myBoss = boss; spawner.bossHpMin = 0; spawner.bossHpMax = 50; spawner.createTimeMax = 1;
            spawner.enemys = new[] { EngineHost.Prefab(Enemy("Minion", null, 0, 1)) };
            CreateItem drops = SceneBuilder.Add<CreateItem>(SceneBuilder.Obj("BossDrops", b.level, 12, 1));
            drops.myBoss = boss; drops.bossHpPercent = 50;
            drops.items = new[] { EngineHost.Prefab(new GameObject("Heart")) };
            SceneBuilder.Add<CreateEnemyView>(SceneBuilder.Item(b.level, "Entry", -8, 2, 4, 4));
        });
        // Walking left until isScriptControl puts the hero inside the Entry. Moving him to x 0,
        // outside it, must hand control back and hide the boss mask within 0.1 s.
        s.touch.m_joystick.axisX.axisValue = -1;
        RunUntil(() => s.hero.isScriptControl, 2);
        s.hero.transform.position = new Vector3(0, 1.01f, 0);
        Run(0.1f);
        Assert.False(s.hero.isScriptControl || s.gameUI.m_BossMaskImage.activeSelf);
        Animator door = SceneBuilder.Find("ArenaDoor").GetComponent<Animator>();
        Transform spawner = SceneBuilder.Find("Spawner").transform;
        // Walking right into the arena takes control away and shows the mask. The camera must then
        // turn to the door, the door's isOpen turns false, and the camera enters boss war with the
        // mask lifted.
        s.touch.m_joystick.axisX.axisValue = 1;
        RunUntil(() => s.hero.isScriptControl, 2);
        Assert.True(s.gameUI.m_BossMaskImage.activeSelf);
        s.touch.m_joystick.axisX.axisValue = 0;
        RunUntil(() => s.cam.target == SceneBuilder.Find("ArenaDoor").transform, 2);
        RunUntil(() => !door.GetBool("isOpen"), 5);
        RunUntil(() => s.cam.isBossWar && !s.gameUI.m_BossMaskImage.activeSelf, 8);
        // Half a second later the spawner has no children and BossDrops still exists, so nothing
        // happens before the boss is hurt.
        Run(0.5f);
        Assert.Equal(0, spawner.childCount);
        Assert.NotNull(SceneBuilder.Find("BossDrops"));
        // One blow is enough: within 0.5 s a minion is under the spawner, BossDrops has gone, a
        // Heart exists, and the door is still shut.
        Input.SetKey(KeyCode.F, true); Run(0.1f); Input.SetKey(KeyCode.F, false);
        Run(0.5f);
        Assert.Equal(1, spawner.childCount);
        Assert.Null(SceneBuilder.Find("BossDrops"));
        Assert.NotNull(SceneBuilder.Find("Heart"));
        Assert.False(door.GetBool("isOpen"));
        Transform boss = SceneBuilder.Find("Boss").transform;
        s.touch.m_joystick.axisX.axisValue = 1;
        // The hero walks until the boss is less than 2 units ahead. After one more blow the door
        // must reopen within three seconds while the spawner still has one child.
        RunUntil(() => boss.position.x - s.hero.transform.position.x < 2);
        s.touch.m_joystick.axisX.axisValue = 0;
        Input.SetKey(KeyCode.F, true); Run(0.1f); Input.SetKey(KeyCode.F, false);
        RunUntil(() => door.GetBool("isOpen"), 3);
        Assert.Equal(1, spawner.childCount);
        // Walking back left must hand the camera back to the hero and end boss war within three
        // seconds.
        s.touch.m_joystick.axisX.axisValue = -1;
        RunUntil(() => s.cam.target == s.hero.transform && !s.cam.isBossWar, 3);
    }

    // The tip shows while the hero is inside; the map's parts go on the map layer and the
    // platform lets the hero jump up through it and stand on it; the floating text rises, fades
    // and goes back to the pool; the button shrinks while held.
    [Fact]
    public void TipsMapPlatformFloatingTextAndButton()
    {
        Level(b =>
        {
            // tpis holds the Tip object. Tip1 and Tip2 with its Panel are its siblings, and the
            // Panel's scale is checked once the tip shows.
            GameObject tips = SceneBuilder.Item(b.level, "Tips", 3, 1, 2, 2);
            Tips t = SceneBuilder.Add<Tips>(tips);
            t.tpis = SceneBuilder.Obj("Tip", tips);
            SceneBuilder.Obj("Tip1", tips);
            SceneBuilder.Obj("Panel", SceneBuilder.Obj("Tip2", tips));
            GameObject map = SceneBuilder.Obj("Map", b.level);
            SceneBuilder.Add<MapController>(map);
            GameObject plat = SceneBuilder.Obj("Platform", map, 10, 2);
            SceneBuilder.Box(plat, 3, 0.5f, false);
            SceneBuilder.Add<MapItemStateControl>(plat);
            // The Text3D prefab is added by copying m_prefabs into a list and back to an array, so
            // that SpawnGameObjectByName can find it later.
            GameObject text = EngineHost.Prefab(new GameObject("Text3D"));
            SceneBuilder.Add<TextMesh>(text); SceneBuilder.Add<MeshRenderer>(text); SceneBuilder.Add<ShowText3D>(text);
            SpawnPoolManagerController pool = b.root.GetComponent<SpawnPoolManagerController>();
            pool.m_prefabs = new System.Collections.Generic.List<GameObject>(pool.m_prefabs) { text }.ToArray();
        });
        // The tip is hidden at the start. It shows, with the Panel at unit scale, half a second
        // after the hero passes x 2.5, and it is hidden again once he passes x 9.5.
        GameObject tip = SceneBuilder.Find("Tip");
        Transform panel = SceneBuilder.Find("Panel").transform;
        Assert.False(tip.activeSelf);
        s.touch.m_joystick.axisX.axisValue = 1;
        RunUntil(() => s.hero.transform.position.x > 2.5f);
        s.touch.m_joystick.axisX.axisValue = 0;
        Run(0.5f);
        Assert.True(tip.activeSelf && panel.localScale == Vector3.one);
        s.touch.m_joystick.axisX.axisValue = 1;
        RunUntil(() => s.hero.transform.position.x > 9.5f);
        s.touch.m_joystick.axisX.axisValue = 0;
        Run(0.5f);
        Assert.False(tip.activeSelf);
        Assert.Equal(TagLayerManager.Layer_Map, SceneBuilder.Find("Platform").layer);
        // Standing below y 1.2 puts the hero under the platform. A 0.1 s Space press followed by
        // 1.5 s of waiting must leave him above y 3, so he went up through it and now stands on
        // it.
        Assert.True(s.hero.transform.position.y < 1.2f);
        Input.SetKey(KeyCode.Space, true); Run(0.1f); Input.SetKey(KeyCode.Space, false);
        Run(1.5f);
        Assert.True(s.hero.transform.position.y > 3);

        // The string is set before Initlization is called. One second later the text reads "+50",
        // has risen above y 0.3 and has faded below alpha 0.6. After 4.1 s more the object is no
        // longer active.
        GameObject text = Object.FindObjectOfType<SpawnPoolManagerController>().SpawnGameObjectByName("Text3D");
        ShowText3D show = text.GetComponent<ShowText3D>();
        show.m_showString = "+50";
        show.Initlization();
        Run(1);
        Assert.Equal("+50", text.GetComponent<TextMesh>().text);
        Assert.True(text.transform.position.y > 0.3f && text.GetComponent<MeshRenderer>().material.color.a < 0.6f);
        Run(4.1f);
        Assert.False(text.activeSelf);

        // down and up are called directly, without input: the button's x scale must be 0.8 while
        // held and 1 after release.
        ButtonScaleItem button = SceneBuilder.Add<ButtonScaleItem>(SceneBuilder.Obj("Button", s.ui));
        button.down();
        Assert.Equal(0.8f, button.transform.localScale.x);
        button.up();
        Assert.Equal(1f, button.transform.localScale.x);
    }
}
