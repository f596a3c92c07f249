// The example: builds one level's scene, lets BearMainController start it and plays a short
// scripted run (walk, jump, attack, a trap, a floor switch with its door, a coin, the end point).
using System;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Main fills this at its start, and Print and StarCount read the hero and game UI from it, so
    /// they only work after the scene is built.
    /// </summary>
    static SceneBuilder s;

    public static int Main()
    {
        // The PlayerPrefs.txt file left by an earlier run is deleted before any scene code runs.
        System.IO.File.Delete("PlayerPrefs.txt");
        s = SceneBuilder.Build(AddItems).Start();
        Print("level started");
        s.Play();
        Print("CG over, the hero plays");

        // Holding the on-screen joystick's X axis at 1 keeps the hero walking right through every
        // later step until it is set back to 0 after the end point.
        s.touch.m_joystick.axisX.axisValue = 1;
        SceneBuilder.Run(0.5f);
        Print("walked right");
        // Space is held for 0.1 s of game time and then released, and 0.6 s more runs before the
        // attack key.
        Input.SetKey(KeyCode.Space, true);
        SceneBuilder.Run(0.1f);
        Input.SetKey(KeyCode.Space, false);
        Print("jumped");
        SceneBuilder.Run(0.6f);
        Input.SetKey(KeyCode.F, true); SceneBuilder.Run(0.1f); Input.SetKey(KeyCode.F, false);
        Print("attacked");
        // Each RunUntil waits for a position or state rather than a fixed time. The thresholds 12
        // and 19 are the x of the thorn and the floor switch placed in AddItems.
        RunUntil(() => s.hero.transform.position.x > 12, "met the thorns");
        RunUntil(() => s.hero.transform.position.x > 19, "stepped on the floor switch");
        // This runs 0.3 s after reaching x 19 before the door's Animator flag is read.
        SceneBuilder.Run(0.3f);
        Print("the switch is down: door isOpen=" + DoorOpen());
        // Two GoldAI2 coins are placed, at x 26 and 27, so CurGem reaching 2 means both were
        // taken.
        RunUntil(() => GameingCacheController.Instance.gameDataMemory.CurGem == 2, "picked up two coins");
        RunUntil(() => ProcessController.curUiState == ProcessController.UiState.Succeed, "reached the end point");
        s.touch.m_joystick.axisX.axisValue = 0;
        // This runs 14 s of game time with the joystick centred before the win panel's fields are
        // read.
        SceneBuilder.Run(14f);
        Console.WriteLine("win panel: active=" + s.gameUI.m_succeedPanel.activeSelf + ", stars=" + StarCount() + ", score shown=" + s.gameUI.succeedDesc[4].text + ", " + s.gameUI.m_petPlus.text + ", lucky draw open=" + LuckyDrawUiController.Instance.isOpen);
        Console.WriteLine("script exceptions: " + EngineHost.exceptionCount);
        // The exit code is 0 only when EngineHost.exceptionCount is 0, otherwise 1.
        return EngineHost.exceptionCount == 0 ? 0 : 1;
    }

    static void AddItems(SceneBuilder b)
    {
        GameObject thorn = SceneBuilder.Item(b.level, "Thorn", 12, 0.5f, 1, 1);
        SceneBuilder.Add<Rigidbody>(thorn).isKinematic = true;
        SceneBuilder.Add<ThornControl>(thorn);
        Lock1Control l = SceneBuilder.FloorSwitch(b.level, 19);
        l.myType = Lock1Control.Type.Normal;
        GameObject door = SceneBuilder.Obj("Door", b.level, 22, 3, 0);
        DoorControl d = SceneBuilder.Add<DoorControl>(door);
        d.anim = SceneBuilder.Add<Animator>(door);
        // The door is the switch's only target, and DoorOpen later reads its Animator's isOpen
        // bool.
        l.target = new[] { door };
        for (int i = 0; i < 2; i++)
        {
            // The coins lie at x 26 and 27, between the door at 22 and the end point at 32.
            SceneBuilder.Add<GoldAI2>(SceneBuilder.Item(b.level, "Coin" + i, 26 + i, 1, 0.6f, 0.6f));
        }
        b.root.GetComponent<GameingController>().m_passLevelPoint = SceneBuilder.Obj("PassLevelPoint", b.root, 32, 1, 0).transform;
    }

    static bool DoorOpen() { return SceneBuilder.Find("Door").GetComponent<Animator>().GetBool("isOpen"); }

    static int StarCount()
    {
        int n = 0;
        // A star counts when its image shows m_fullStar, so three images with two set to
        // m_fullStar give 2.
        foreach (var img in s.gameUI.succeedStar) if (img.sprite == s.gameUI.m_fullStar) n++;
        return n;
    }

    static void RunUntil(Func<bool> done, string what)
    {
        // This steps 0.02 s at a time for at most 1000 steps, 20 s of game time. The label is
        // printed even if done never became true, so a printed line does not prove the condition
        // held.
        for (int i = 0; i < 1000 && !done(); i++) EngineHost.Step(0.02f);
        Print(what);
    }

    static void Print(string what)
    {
        GameingCacheData d = GameingCacheController.Instance.gameDataMemory;
        Vector3 p = s.hero.transform.position;
        // The time is padded to 5 characters with two decimals, and the label is left-aligned in
        // 40 so the columns line up.
        Console.WriteLine(string.Format("t={0,5:0.00}s {1,-40} hero=({2:0.0},{3:0.0}) hp={4} score={5} coins={6} ui={7}",
            Time.time, what, p.x, p.y, d.bearCurHP, d.CurScore, d.CurGem, ProcessController.curUiState));
    }
}
