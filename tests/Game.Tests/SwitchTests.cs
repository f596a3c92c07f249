/*
 * Checks that a switch of the Out type opens a door only while a body tagged SnowBall rests on it,
 * moving the ball by hand and stepping the scene with Run. The door and the switch are each built
 * inactive and switched on only after their fields are set. The door's Animator bool isOpen is the
 * only thing observed.
 */
using UnityEngine;
using Xunit;

public class SwitchTests : TestBase
{
    // The switch and door run through the engine alone, as the engine would.
    // A snowball destroyed on the switch (no trigger exit) releases it too.
    [Fact]
    public void SnowballOnOutSwitchOpensDoorUntilItLeaves()
    {
        GameObject door = new GameObject("Door");
        // Building inactive defers Awake until activation, so the component sees anim and the
        // switch's fields already assigned.
        door.SetActive(false);
        DoorControl d = door.AddComponent<DoorControl>();
        d.anim = door.AddComponent<Animator>();
        door.SetActive(true);
        GameObject sw = new GameObject("Switch");
        sw.SetActive(false);
        SceneBuilder.Box(sw, 1, 0.4f, true);
        Lock1Control l = sw.AddComponent<Lock1Control>();
        l.myType = Lock1Control.Type.Out;
        l.item = SceneBuilder.Obj("Top", sw).transform;
        l.target = new[] { door };
        sw.SetActive(true);
        // The ball starts at x 5, away from the switch at the origin.
        GameObject ball = SceneBuilder.Obj("Snowball", null, 5, 0, 0);
        ball.tag = "SnowBall";
        SceneBuilder.Box(ball, 1, 1, false);

        Run(0.1f);
        ball.transform.position = Vector3.zero;
        // After 0.1 s on the switch the door is still shut, and by 0.3 s it is open, so opening
        // lags the contact.
        Run(0.1f);
        Assert.False(d.anim.GetBool("isOpen"));
        Run(0.2f);
        Assert.True(d.anim.GetBool("isOpen"));
        ball.transform.position = new Vector3(5, 0, 0);
        Run(0.4f);
        Assert.False(d.anim.GetBool("isOpen"));
        ball.transform.position = Vector3.zero;
        Run(0.4f);
        Assert.True(d.anim.GetBool("isOpen"));
        // Destroying the ball in place gives no trigger exit, yet the door must still close.
        Object.Destroy(ball);
        Run(0.4f);
        Assert.False(d.anim.GetBool("isOpen"));
    }
}
