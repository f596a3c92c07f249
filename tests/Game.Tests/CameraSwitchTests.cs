/*
 * Builds small levels with SceneBuilder and runs them frame by frame to check what switches drive:
 * a floor switch that sends the camera to a look point, levers and rotating levers that open or
 * close doors, a gate tied to enemy kills, a falling stone and a snowball spawner. Each test lays
 * out its level in the Level callback. It moves the hero by setting the virtual joystick's axis
 * and attacks by pressing F. It reads a door's state back from its Animator's "isOpen" bool. All
 * timing checks are in game time advanced by Run and RunUntil.
 */
using UnityEngine;
using Xunit;

// Switches with the camera look, levers, gates and doors, the falling stone and the snowballs,
// the doors and the look point as their switches drive them.
public class CameraSwitchTests : TestBase
{
    /// <summary>
    /// The door sits at height 3 with a DoorControl whose anim is an Animator on the same object,
    /// so Open can read "isOpen" from that Animator.
    /// </summary>
    static GameObject Door(SceneBuilder b, float x)
    {
        GameObject door = SceneBuilder.Obj("Door", b.level, x, 3, 0);
        SceneBuilder.Add<DoorControl>(door).anim = SceneBuilder.Add<Animator>(door);
        return door;
    }

    static bool Open(string name) { return SceneBuilder.Find(name).GetComponent<Animator>().GetBool("isOpen"); }

    /// <summary>
    /// Mathf.Sign drives the stick fully toward x (walking from 0 to 4 sets the axis to 1). It
    /// stops within 0.3 of x or after 5 s, then releases the stick so the hero halts.
    /// </summary>
    void WalkTo(float x)
    {
        s.touch.m_joystick.axisX.axisValue = Mathf.Sign(x - s.hero.transform.position.x);
        RunUntil(() => Mathf.Abs(s.hero.transform.position.x - x) < 0.3f, 5);
        s.touch.m_joystick.axisX.axisValue = 0;
    }

    /// <summary>
    /// A single 0.02 s frame with the stick held turns the hero toward dir while moving him only a
    /// little; the stick is then let go.
    /// </summary>
    void Face(int dir)
    {
        s.touch.m_joystick.axisX.axisValue = dir; Run(0.02f); s.touch.m_joystick.axisX.axisValue = 0;
    }

    /// <summary>
    /// F is held across a 0.04 s frame so the press is seen as a key-down edge. The 0.3 s after
    /// release lets the attack finish before the caller asserts.
    /// </summary>
    static void Hit()
    {
        Input.SetKey(KeyCode.F, true); Run(0.04f); Input.SetKey(KeyCode.F, false); Run(0.3f);
    }

    // A countdown floor switch (2 s) with isLook: the camera waits 0.2 s, moves 0.5 s, shows the
    // door opening for 0.5 s and comes back in 0.5 s, as the look point says; when the hero has
    // left and the countdown ends, it shows the door closing.
    [Fact]
    public void LookSwitchShowsTheDoorOpenAndClose()
    {
        Level(b =>
        {
            Lock1Control l = SceneBuilder.FloorSwitch(b.level, 4);
            l.myType = Lock1Control.Type.Countdown;
            l.countdownTimeMax = 2;
            l.isLook = true;
            l.target = new[] { Door(b, 40) };
            GameObject look = SceneBuilder.Obj("Look", b.level, 40, 3, 0);
            SceneBuilder.Obj("Marker", look, 40, 3, 0);
            LookOrganControl t = SceneBuilder.Add<LookOrganControl>(look);
            t.waitPlayerTimeMax = 0.2f;
            t.moveToOrganTimeMax = t.waitOrganTimeMax = t.moveBackPlayerTimeMax = 0.5f;
            l.showTarget = look.transform;
        });
        // The look point's child marker starts hidden.
        Assert.False(SceneBuilder.Find("Marker").activeSelf);
        WalkTo(4);
        RunUntil(() => BearCameraController.isCamLookOrgan, 1);
        float start = Time.time;
        Assert.False(Open("Door"));
        RunUntil(() => Open("Door"), 3);
        // The door should open after the 0.2 s wait plus the 0.5 s move, about 0.7 s after the
        // look begins; the range allows for frame steps.
        Assert.InRange(Time.time - start, 0.68f, 0.76f);
        Assert.InRange(s.cam.transform.position.x, 39, 41);
        RunUntil(() => !BearCameraController.isCamLookOrgan, 4);
        // The look ends at 0.7 + 0.5 s showing + 0.5 s moving back, about 1.7 s, with the camera
        // following the hero again.
        Assert.InRange(Time.time - start, 1.68f, 1.76f);
        Assert.Same(s.hero.transform, s.cam.target);
        Assert.InRange(s.cam.transform.position.x, 3, 5);

        WalkTo(0);
        // Back at x 0, 1.5 s is still inside the 2 s countdown, so the door must still be open;
        // the next look shows it closing.
        Run(1.5f);
        Assert.True(Open("Door"));
        RunUntil(() => BearCameraController.isCamLookOrgan, 1);
        RunUntil(() => !Open("Door"), 3);
        Assert.InRange(s.cam.transform.position.x, 39, 41);
        RunUntil(() => !BearCameraController.isCamLookOrgan, 4);
        Assert.Same(s.hero.transform, s.cam.target);
    }

    // A lever opens its door only when the hero, in reach and facing it, attacks.
    [Fact]
    public void LeverOpensDoorWhenHitInReach()
    {
        Level(b =>
        {
            GameObject lever = SceneBuilder.Obj("Lever", b.level, 5, 1, 0);
            Lock2Control l = SceneBuilder.Add<Lock2Control>(lever);
            l.itemOpen = SceneBuilder.Obj("Open", lever);
            l.itemClose = SceneBuilder.Obj("Close", lever);
            l.target = new[] { Door(b, 12) };
        });
        // Hitting before walking over, out of the lever's reach, must leave the door shut.
        Hit();
        Assert.False(Open("Door"));
        WalkTo(7);
        // At x 7 the lever (x 5) is behind the hero when he faces right, so this hit must not
        // count; facing left it does.
        Face(1);
        Hit();
        Assert.False(Open("Door"));
        Face(-1);
        Hit();
        Assert.True(Open("Door"));
        Assert.True(SceneBuilder.Find("Open").activeSelf);
        Assert.False(SceneBuilder.Find("Close").activeSelf);
    }

    // A countdown rotating lever opens its two-wing door; the door closes when the countdown (2 s)
    // ends. One with isCloseOrgan closes its open door until its countdown ends.
    [Fact]
    public void RotatingLeverOpensDoorUntilCountdownEnds()
    {
        Level(b =>
        {
            GameObject lever = SceneBuilder.Obj("Lever", b.level, 2, 1, 0);
            Lock3Control l = SceneBuilder.Add<Lock3Control>(lever);
            l.item = SceneBuilder.Obj("Handle", lever).transform;
            l.myType = Lock3Control.Type.Countdown;
            l.countdownTimeMax = 2;
            GameObject door = SceneBuilder.Obj("Door2", b.level, 10, 1, 0);
            Door2Control d = SceneBuilder.Add<Door2Control>(door);
            GameObject left = SceneBuilder.Obj("Left", door, 9.5f, 1), right = SceneBuilder.Obj("Right", door, 10.5f, 1);
            SceneBuilder.Box(left, 0.5f, 3, false); SceneBuilder.Box(right, 0.5f, 3, false);
            d.leftItem = SceneBuilder.Add<HingeJoint>(left);
            d.rightItem = SceneBuilder.Add<HingeJoint>(right);
            l.target = new[] { door };
            l = SceneBuilder.Add<Lock3Control>(SceneBuilder.Obj("CloseLever", b.level, -3, 1, 0));
            l.item = SceneBuilder.Obj("CloseHandle", l.gameObject).transform;
            l.myType = Lock3Control.Type.Countdown;
            l.countdownTimeMax = 2;
            l.isCloseOrgan = true;
            l.target = new[] { Door(b, -8) };
            l.target[0].GetComponent<DoorControl>().state = DoorControl.State.open;
        });
        BoxCollider wing = SceneBuilder.Find("Left").GetComponent<BoxCollider>();
        Assert.True(wing.enabled);
        s.touch.m_joystick.axisX.axisValue = 1;
        // Walking right for 2 s into the closed wings must leave the hero short of the left wing
        // at x 9.5, because the wings block him.
        Run(2);
        Assert.True(s.hero.transform.position.x < 9.5f);
        WalkTo(1);
        Face(1);
        Hit();
        Run(0.3f);
        // Open wings have their colliders turned off and the right hinge's motor off.
        Assert.False(wing.enabled);
        Assert.False(SceneBuilder.Find("Right").GetComponent<HingeJoint>().useMotor);
        // 0.3 + 1.5 s after the hit is still under the 2 s countdown, so the wings stay open; they
        // must close within the next 0.6 s.
        Run(1.5f);
        Assert.False(wing.enabled);
        RunUntil(() => wing.enabled, 0.6f);

        // The isCloseOrgan lever's door was set open at build time, so hitting that lever closes
        // it until its own 2 s countdown ends.
        Assert.True(Open("Door"));
        WalkTo(-2);
        Face(-1);
        Hit();
        Assert.False(Open("Door"));
        Run(1.5f);
        Assert.False(Open("Door"));
        RunUntil(() => Open("Door"), 1);
    }

    // The gate opens once the hero has killed every enemy it waits for.
    [Fact]
    public void EnemyGateOpensOnceItsEnemiesAreKilled()
    {
        Level(b =>
        {
            GameObject gate = SceneBuilder.Obj("Gate", b.level, 15, 2, 0);
            LockEnemyControl g = SceneBuilder.Add<LockEnemyControl>(gate);
            g.anim = SceneBuilder.Add<Animator>(gate);
            g.state = LockEnemyControl.State.activation;
            g.target = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                // The two enemies stand at x 2 and x 7, with 1 hp each.
                GameObject e = SceneBuilder.Obj("Enemy" + i, b.level, 2 + i * 5, 0.51f, 0);
                e.tag = "Enemy";
                CharacterController c = SceneBuilder.Add<CharacterController>(e);
                c.height = 1; c.radius = 0.4f;
                SceneBuilder.Add<NearItem>(e);
                SceneBuilder.Add<MyEnemy>(e).hp = 1;
                g.target[i] = e;
            }
        });
        // This first hit kills only Enemy0; with Enemy1 still alive the gate must stay shut.
        Hit();
        Run(2.5f);
        Assert.Null(SceneBuilder.Find("Enemy0"));
        Assert.False(Open("Gate"));
        WalkTo(5);
        Face(1);
        Hit();
        RunUntil(() => Open("Gate"), 3);
        Assert.Null(SceneBuilder.Find("Enemy1"));
    }

    // A stone wired to a floor switch shakes, drops on the hero standing beneath, hurts him and
    // shakes the camera as it lands.
    [Fact]
    public void SwitchDropsStoneOnHeroAndShakesCamera()
    {
        Level(b =>
        {
            Lock1Control l = SceneBuilder.FloorSwitch(b.level, 4);
            l.target = new[] { SceneBuilder.Add<StoneControl>(SceneBuilder.Item(b.level, "Stone", 4, 8, 1, 1)).gameObject };
        });
        // The stone hangs at x 4, height 8, over the floor switch, so stepping onto the switch
        // puts the hero beneath it.
        float hp = Run_.bearCurHP;
        WalkTo(4);
        Run(1);
        Assert.True(Run_.bearCurHP < hp);
        // The shake is the largest distance, over 15 frames of 0.02 s, between the camera and
        // where it rests when following (hero plus m_offset).
        float shake = 0;
        for (int i = 0; i < 15; i++)
        {
            Run(0.02f);
            shake = Mathf.Max(shake, Vector3.Distance(s.cam.transform.position, s.hero.transform.position + s.cam.m_offset));
        }
        Assert.True(SceneBuilder.Find("Stone").transform.position.y < 1);
        Assert.True(shake > 0.05f);
    }

    // A snowball door spawns balls after its wait; one rolls into the hero and hurts him.
    [Fact]
    public void SnowballRollsIntoHero()
    {
        Level(b =>
        {
            // The snowball is marked a prefab, so the template runs no scripts and only its copies
            // roll left at 10 units/s from the door at x 8.
            GameObject ball = EngineHost.Prefab(new GameObject("Snowball"));
            SceneBuilder.Box(ball, 1, 1, false);
            SceneBuilder.Add<Rigidbody>(ball).velocity = new Vector3(-10, 0, 0);
            SceneBuilder.Add<BallContorl>(ball);
            GameObject door = SceneBuilder.Obj("Doorball", b.level, 8, 0.6f, 0);
            DoorballControl d = SceneBuilder.Add<DoorballControl>(door);
            d.ball = ball;
            d.createPonit = door.transform;
            d.waitTime = 1;
            d.createTimeMax = 1;
        });
        float hp = Run_.bearCurHP;
        // At 1.5 s the ball has not reached the hero yet, so no damage is expected.
        Run(1.5f);
        Assert.Equal(hp, Run_.bearCurHP);
        RunUntil(() => Run_.bearCurHP < hp, 4);
        // Damage is half of hpBase cut to an int: an hpBase of 15 takes 7 off.
        Assert.Equal(hp - (int)(0.5f * GameData.DATA_Gamebase.hpBase), Run_.bearCurHP);
    }
}
