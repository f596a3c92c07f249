using UnityEngine;
using Xunit;

// The hero's modes, each met as a player would: slope, jump bed, drift; zip line, pole, vine,
// ring; the stone ball.
public class ModeTests : TestBase
{
    Vector3 P { get { return s.hero.transform.position; } }
    MyBear.ActionState St { get { return s.hero.state; } }

    void Axis(float x) { s.touch.m_joystick.axisX.axisValue = x; }

    static void Press(KeyCode k) { Input.SetKey(k, true); Run(0.04f); Input.SetKey(k, false); }


    static MapTypeControl MapZone(GameObject go, MyBear.MapType type, bool start = true)
    {
        MapTypeControl m = SceneBuilder.Add<MapTypeControl>(go);
        m.mapType = type; m.start = start;
        return m;
    }

    // A slope (30 degrees down to the right) slides the hero faster than it runs, against
    // the joystick, until it leaves; a jump bed throws it above a jump's reach into a drift zone,
    // where it sinks slowly under the parachute until the exit zone drops it.
    [Fact]
    public void SlopeSlidesJumpBedThrowsDriftSinksUntilExit()
    {
        Level(b =>
        {
            GameObject slope = SceneBuilder.Obj("Slope", b.level, 8, 1, 0);
            slope.transform.eulerAngles = new Vector3(0, 0, 330);
            GameObject huapo = SceneBuilder.Item(slope, "HuaPo", 8, 1, 6, 2);
            SceneBuilder.Add<HuaPoControl>(huapo).isStop = true;
            MapZone(huapo, MyBear.MapType.HuaPo);
            SceneBuilder.Add<JumpBedControl>(SceneBuilder.Item(b.level, "Bed", 18, 0.25f, 1, 0.5f)).power = new Vector2(4, 35);
            MapZone(SceneBuilder.Item(b.level, "Drift", 25, 11, 12, 4), MyBear.MapType.PiaoLuo).piaoluoSpeed = -3;
            MapZone(SceneBuilder.Item(b.level, "DriftEnd", 35, 2, 10, 2), MyBear.MapType.Normal, false);
        });
        Axis(1);
        RunUntil(() => St == MyBear.ActionState.Hua, 1);
        Axis(-1);
        float x = P.x;
        Run(0.2f);
        Assert.True(P.x - x > 3);
        Assert.True(s.hero.isScriptControl);
        RunUntil(() => !s.hero.isHua, 1);
        Axis(0);
        Assert.Equal(MyBear.ActionState.Idle, St);
        Assert.Equal(MyBear.MapType.Normal, s.hero.mapType);
        Assert.False(s.hero.isScriptControl);
        x = P.x;
        Run(0.2f);
        Assert.InRange(P.x, x, x + 0.5f);

        Axis(1);
        RunUntil(() => s.hero.isJumpBed, 2);
        Axis(0);
        RunUntil(() => St == MyBear.ActionState.Piao, 1);
        Assert.True(P.y > 7);
        Assert.True(s.hero.jiangluosan2.activeSelf);
        float y = P.y;
        Run(0.5f);
        Assert.InRange(y - P.y, 1, 2);
        RunUntil(() => St == MyBear.ActionState.JumpDown, 3);
        Assert.False(s.hero.jiangluosan2.activeSelf);
        Assert.Equal(MyBear.MapType.Normal, s.hero.mapType);
        RunUntil(() => St == MyBear.ActionState.Idle, 1);
    }

    // A jump into the zip line's ray hangs the hero under its cube, which carries it to
    // the line's end and lets go; a pole lifts the hero it walks into to its end cube.
    [Fact]
    public void ZipLineAndPoleCarryTheHeroToTheirEnds()
    {
        Level(b =>
        {
            GameObject poles = SceneBuilder.Obj("Lines", b.level);
            HuagansController hc = SceneBuilder.Add<HuagansController>(poles);
            b.level.GetComponent<ItemSceneController>().hauganParent = poles;
            GameObject line = SceneBuilder.Obj("Line", poles, 5, 5, 0);
            GameObject end = SceneBuilder.Obj("LineEnd", line, 14, 5, 0);
            end.transform.eulerAngles = new Vector3(0, -90, 0);
            SliderLineRayCaseFire fire = SceneBuilder.Add<SliderLineRayCaseFire>(end);
            fire.moveCube = SceneBuilder.Obj("MoveCube", line, 5, 5, 0);
            SceneBuilder.Add<SliderLineManager>(line).rayCastObject = end;
            hc.HuaGanGameObjects = new System.Collections.Generic.List<GameObject> { line };
            HuaGanAI pole = SceneBuilder.Add<HuaGanAI>(SceneBuilder.Item(b.level, "Pole", 22, 1, 1, 2));
            pole.moveCube = SceneBuilder.Obj("PoleCube", b.level, 22, 1, 0);
            pole.endCueb = SceneBuilder.Obj("PoleEnd", b.level, 22, 9, 0);
            SceneBuilder.Box(SceneBuilder.Obj("Ledge", b.level, 24, 6.5f, 0), 6, 1, false);
        });
        s.hero.transform.position = new Vector3(7, 1.01f, 0);
        Run(0.1f);
        Press(KeyCode.Space);
        RunUntil(() => St == MyBear.ActionState.HuaGan, 1);
        Run(0.5f);
        Assert.Equal(3, P.y, 1);
        Assert.InRange(P.x, 7, 13);
        RunUntil(() => St == MyBear.ActionState.HuaGanEnd, 3);
        Assert.InRange(P.x, 13, 14);
        RunUntil(() => St == MyBear.ActionState.Idle, 2);
        Assert.Equal(1, P.y, 1);

        Axis(1);
        RunUntil(() => St == MyBear.ActionState.RaiseIdle, 2);
        Axis(0);
        Run(1);
        Assert.True(P.y > 2);
        RunUntil(() => St == MyBear.ActionState.Idle, 12);
        Assert.Equal(8, P.y, 1);
        Assert.Same(BearMainController.s_bearMainController.InitObjParent.transform, s.hero.transform.parent);
    }

    // A vine and a ring catch the hero in the air and hold it under them; jump lets go
    // upward (here from the vine to the ring), attack lets it climb down.
    [Fact]
    public void VineAndRingHoldTheHeroUntilJumpOrAttack()
    {
        Level(b =>
        {
            GameObject vines = SceneBuilder.Obj("Vines", b.level);
            TengWanController tw = SceneBuilder.Add<TengWanController>(vines);
            GameObject vine = SceneBuilder.Item(vines, "Vine", 5, 6, 0.5f, 2);
            SceneBuilder.Add<TengWanItem>(vine);
            tw.m_tengwanGameObjects = new[] { vine };
            GameObject rings = SceneBuilder.Obj("Rings", b.level);
            SceneBuilder.Add<DiaohuanController>(rings).m_diaohuanGameobj = new[] { SceneBuilder.Item(rings, "Ring", 9, 7, 1, 1) };
            ItemSceneController isc = b.level.GetComponent<ItemSceneController>();
            isc.tengwanParent = vines; isc.DiaohuanParent = rings;
        });
        s.hero.transform.position = new Vector3(5, 1.01f, 0);
        Run(0.1f);
        Press(KeyCode.Space);
        RunUntil(() => s.hero.isClimb, 1);
        Run(0.5f);
        Assert.Equal(MyBear.ActionState.RaiseIdle, St);
        Assert.Equal(4, P.y, 1);
        Axis(1);
        Press(KeyCode.Space);
        RunUntil(() => St == MyBear.ActionState.RaiseIdle, 1);
        Axis(0);
        Run(0.5f);
        Assert.Equal(new Vector3(9, 5, 0), P);
        Press(KeyCode.F);
        Assert.False(s.hero.isClimb);
        RunUntil(() => St == MyBear.ActionState.Idle, 1);
        Assert.Equal(1, P.y, 1);
    }

    // The hero walking in sets the ball rolling (PushBallControl), then pushes it
    // (slower than it runs); the ball flattens the enemy it meets.
    [Fact]
    public void HeroPushesTheStoneBallWhichFlattensAnEnemy()
    {
        Level(b =>
        {
            GameObject ball = SceneBuilder.Obj("Ball", b.level, 6, 2.5f, 0);
            SceneBuilder.Box(ball, 5, 5, false);
            SceneBuilder.Box(ball, 6, 5.5f, true);
            SceneBuilder.Add<Rigidbody>(ball);
            SceneBuilder.Add<PlayerBall>(ball);
            PushBallControl push = SceneBuilder.Add<PushBallControl>(SceneBuilder.Item(b.level, "Push", 1.5f, 1, 0.5f, 2));
            push.ball = ball; push.power = new Vector3(400, 0, 0);
            GameObject e = SceneBuilder.Obj("Enemy", b.level, 16, 0.51f, 0);
            e.tag = "Enemy";
            SceneBuilder.Add<CharacterController>(e).height = 1;
            SceneBuilder.Box(e, 1, 1.2f, true);
            SceneBuilder.Add<MyEnemy>(e);
        });
        Transform ball = SceneBuilder.Find("Ball").transform;
        Axis(1);
        RunUntil(() => SceneBuilder.Find("Push") == null, 1);
        Run(0.1f);
        Assert.True(ball.GetComponent<Rigidbody>().velocity.x > 5);
        RunUntil(() => St == MyBear.ActionState.PushBall, 3);
        float x = P.x, bx = ball.position.x;
        Run(0.5f);
        Assert.True(s.hero.isPushStone);
        Assert.InRange(P.x - x, 1.5f, 2.5f);
        Assert.True(ball.position.x - bx > 1.5f);
        RunUntil(() => Run_.CurKillEnemyNum == 1, 4);
        Run(2.5f);
        Assert.Null(SceneBuilder.Find("Enemy"));
        Assert.True(ball.position.x > 12);
    }

    // A jump that passes through a slope taking control (isStop) keeps it to the landing, then
    // gives it back.
    [Fact]
    public void JumpThroughAStopSlopeGivesControlBackOnLanding()
    {
        Level(b => SceneBuilder.Add<HuaPoControl>(SceneBuilder.Item(SceneBuilder.Obj("Slope", b.level), "HuaPo", 5, 4.5f, 1, 1)).isStop = true);
        Axis(1);
        Run(0.3f);
        Press(KeyCode.Space);
        RunUntil(() => s.hero.isScriptControl && !s.hero.isHua, 1);
        RunUntil(() => s.hero.m_controller.isGrounded, 2);
        Assert.False(s.hero.isScriptControl);
        float x = P.x;
        Run(0.2f);
        Assert.True(P.x > x + 1);
    }
}
