/*
 * Runs the level flow through the HUD controller and the hero: the opening CG and the HUD's first
 * values, the time limit with game over, retry and return to the lobby, pause and resume, the
 * screen masks' fades, the scene items kept or hidden by distance along with the background
 * layers, and the pet following the hero. Each test builds a scene, drives the joystick axis or
 * calls UI handlers directly, advances time with Run, RunUntil or SceneBuilder.Run, and asserts on
 * ProcessController.curUiState, HUD texts and colours, Time.time and positions. The helpers Item
 * and Enemy build the tagged objects that the distance test sorts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The start and the level flow: start, time up and retry, pause, screen masks, scene
// items by distance, the pet.
public class StartTests : TestBase
{
    [Fact]
    public void LevelStartsWithHudFadeInAndCg()
    {
        // The scene is built and started directly, not through Level, so the opening CG plays and
        // the HUD's first values can be read.
        s = SceneBuilder.Build().Start();
        GameingUIController ui = s.gameUI;
        Assert.Equal("0", ui.m_sorce.text);
        Assert.Equal("1", ui.m_level.text);
        Assert.Equal("暂停", ui.m_suspendedButton.transform.GetChild(0).GetComponent<Text>().text);
        Assert.Contains("0/100", ui.m_info[0].text);
        Assert.True(ui.m_CGMaskImage.gameObject.activeSelf);
        // The axis is already held during the CG, yet after 0.9 s the hero is still in the CG
        // state at x 0 while the mask fades to alpha 0.01–0.1. After 0.4 s more the mask is hidden
        // at alpha 0 and the held input finally moves him past x 0.5.
        Assert.InRange(ui.m_CGMaskImage.color.a, 0.7f, 0.95f);
        s.touch.m_joystick.axisX.axisValue = 1;
        Run(0.9f);
        Assert.InRange(ui.m_CGMaskImage.color.a, 0.01f, 0.1f);
        Assert.Equal(MyBear.ActionState.CG, s.hero.state);
        Assert.Equal(0f, s.hero.transform.position.x);
        Run(0.4f);
        Assert.False(ui.m_CGMaskImage.gameObject.activeSelf);
        Assert.Equal(0f, ui.m_CGMaskImage.color.a);
        Assert.NotEqual(MyBear.ActionState.CG, s.hero.state);
        Assert.True(s.hero.transform.position.x > 0.5f);
    }

    // Chapter 0 level 1 has a 60 s limit (the save names it); two thorns on the way take
    // the fifth heart, which the retry gives back.
    [Fact]
    public void TimeUpShowsGameOverThenRetryThenLevelList()
    {
        // guanIndex 1 is saved before the level is built, which gives the 60 s limit the test
        // comment names. The loading panel is switched off inside the setup, and thorns are placed
        // at x 3 and 5.
        GameData.Initlization();
        LocalDataController save = new LocalDataController();
        save.LoadLocalBean();
        GameBean.guanIndex = 1;
        save.SaveLocalBean();
        Level(b =>
        {
            b.root.GetComponent<LoadingUiController>().m_panel.SetActive(false);
            for (int i = 0; i < 2; i++) HeroTests.Thorn(b, "Thorn" + i, 3 + 2 * i);
        });
        GameingUIController ui = s.gameUI;
        BearHpUIController hearts = ui.bearHpObj.GetComponent<BearHpUIController>();
        GameObject level = SceneBuilder.Find("Level");
        Assert.Equal("60", ui.m_shoutDown.text);
        s.touch.m_joystick.axisX.axisValue = 1;
        Run(1);
        // After one second of walking the thorns have emptied the fifth heart, at index 4.
        Assert.Same(hearts.m_emptyHeart, hearts.m_hearts[4].sprite);
        s.touch.m_joystick.axisX.axisValue = 0;
        // 1 s plus 44 s gone leaves "15", still in the original colour. 6 s more leaves "9", now
        // in the warning colour.
        SceneBuilder.Run(44, 0.1f);
        Assert.Equal("15", ui.m_shoutDown.text);
        Assert.Equal(ui.m_shoutDownOriginColor, ui.m_shoutDown.color);
        Run(6);
        Assert.Equal("9", ui.m_shoutDown.text);
        Assert.Equal(ui.m_shoutDownWarningColor, ui.m_shoutDown.color);
        // At 0 the time-up notice shows, but the game over panel only appears 0.6 s later, when
        // the state turns Failed.
        RunUntil(() => ui.passTimeIsover.gameObject.activeSelf, 10);
        Assert.Equal("0", ui.m_shoutDown.text);
        Assert.False(ui.p_gameOver.activeSelf);
        Run(0.6f);
        Assert.True(ui.p_gameOver.activeSelf);
        Assert.Equal(ProcessController.UiState.Failed, ProcessController.curUiState);

        // The retry builds a new Level object, returns to Gaming and the CG at x 0, and refills
        // heart 4. Play restarts the count at "60", and 60.6 s later the state is Failed again
        // after the same 0.6 s delay.
        ui.playAgain();
        Run(0.1f);
        Assert.True(SceneBuilder.Find("Level") != level);
        Assert.False(ui.p_gameOver.activeSelf);
        Assert.Equal(ProcessController.UiState.Gaming, ProcessController.curUiState);
        Assert.Equal(MyBear.ActionState.CG, s.hero.state);
        Assert.Equal(0f, s.hero.transform.position.x);
        Assert.Same(hearts.m_fullHeart, hearts.m_hearts[4].sprite);
        s.Play();
        Assert.Equal("60", ui.m_shoutDown.text);
        SceneBuilder.Run(60.6f, 0.1f);
        Assert.Equal(ProcessController.UiState.Failed, ProcessController.curUiState);

        // Going back to the lobby shows the loading panel and removes the level.
        ui.FaildBackLobby();
        Run(0.1f);
        Assert.True(LoadingUiController.Instance.m_panel.activeSelf);
        Assert.Null(SceneBuilder.Find("Level"));
    }

    // The pause button, then "back to the game" or the pause button again
    [Fact]
    public void PauseStopsGameTimeUntilResumed()
    {
        Level();
        GameingUIController ui = s.gameUI;
        s.touch.m_joystick.axisX.axisValue = 1;
        // The first pass resumes through BackGameButtonClick and the second by pressing the pause
        // button again. While paused, Time.time and the hero's x stay fixed for 0.5 s even with
        // the axis held. After resuming, time advances by 0.5 to three decimals and the hero moves
        // more than 2 units.
        for (int i = 0; i < 2; i++)
        {
            ui.GameSuspended(ui.m_suspendedButton);
            float t = Time.time, x = s.hero.transform.position.x;
            Run(0.5f);
            Assert.Equal(ProcessController.UiState.Pause, ProcessController.curUiState);
            Assert.True(ui.suspendedPanel.activeSelf);
            Assert.Equal(t, Time.time);
            Assert.Equal(x, s.hero.transform.position.x);
            if (i == 0) ui.BackGameButtonClick(); else ui.GameSuspended(ui.m_suspendedButton);
            Run(0.5f);
            Assert.Equal(ProcessController.UiState.Gaming, ProcessController.curUiState);
            Assert.False(ui.suspendedPanel.activeSelf);
            Assert.Equal(t + 0.5f, Time.time, 3);
            Assert.True(s.hero.transform.position.x > x + 2);
        }
    }

    // Mask 0 from the editor's opaque colour to clear (shown while it fades), then back to 0.8
    [Fact]
    public void ScreenMasksFadeToTheirTargetAlpha()
    {
        Level();
        Image[] m = s.gameUI.m_blackMaskImage;
        // OpenScreen(2, 0, 0) shows only mask 0, at alpha 0.5–0.56 after 0.24 s. By 0.64 s it has
        // reached 0 and been hidden.
        s.gameUI.OpenScreen(2, 0, 0);
        Run(0.24f);
        Assert.True(m[0].gameObject.activeSelf && !m[1].gameObject.activeSelf);
        Assert.InRange(m[0].color.a, 0.5f, 0.56f);
        Run(0.4f);
        Assert.InRange(m[0].color.a, -0.05f, 0f);
        Assert.False(m[0].gameObject.activeSelf);
        // CloseScreen(4, 0.8f, 0) turns both masks on at once. Mask 0 rises to 0.3–0.4 after 0.1 s
        // and to 0.8–0.88 after 0.5 s, while mask 1 stays at alpha 1.
        s.gameUI.CloseScreen(4, 0.8f, 0);
        Assert.True(m[0].gameObject.activeSelf && m[1].gameObject.activeSelf);
        Run(0.1f);
        Assert.InRange(m[0].color.a, 0.3f, 0.4f);
        Run(0.4f);
        Assert.InRange(m[0].color.a, 0.8f, 0.88f);
        Assert.Equal(1f, m[1].color.a);
    }

    /// <summary>
    /// Builds a child of the level at (x, 1, 0), sets its tag and adds one T component. The
    /// distance test sorts its objects by that tag.
    /// </summary>
    static GameObject Item<T>(SceneBuilder b, string name, string tag, float x) where T : Component
    {
        GameObject go = SceneBuilder.Obj(name, b.level, x, 1, 0);
        go.tag = tag;
        SceneBuilder.Add<T>(go);
        return go;
    }

    static GameObject Enemy(SceneBuilder b, string name, float x)
    {
        // The "Enemy" layer comes from LayerMask.NameToLayer, and the controller's height is set
        // to 1.
        GameObject go = Item<NearItem>(b, name, "Enemy", x);
        go.layer = LayerMask.NameToLayer("Enemy");
        SceneBuilder.Add<CharacterController>(go).height = 1;
        SceneBuilder.Add<MyEnemy>(go);
        return go;
    }

    // Near items by the camera (35), far items by the hero (70), reach of enemies (15) and
    // coins (9), kill all, four background layers each from its own place
    [Fact]
    public void SceneItemsByDistanceAndBackgroundLayers()
    {
        Vector3[] back = new Vector3[4];
        Level(b =>
        {
            Enemy(b, "Enemy1", 10); Enemy(b, "Enemy2", 20);
            Item<NearItem>(b, "Coin1", "Scene_AddScore", 6); Item<NearItem>(b, "Coin2", "Scene_AddScore", 12);
            Item<NearItem>(b, "Near", "Untagged", 60); Item<FarItem>(b, "Far", "Untagged", 100);
            ItemSceneController t = b.level.GetComponent<ItemSceneController>();
            Transform[] area = new Transform[4];
            for (int i = 0; i < 4; i++)
            {
                // Left sits at x 0, Right at x 100, Up at y 20 and Down at 0. Back point i starts
                // at (10i, 5+i, 10+10i) with offset (0.2(i+1), 0.1(i+1)), and back keeps those
                // start points for comparison.
                area[i] = SceneBuilder.Obj("Area" + i, b.level, i == 1 ? 100 : 0, i == 2 ? 20 : 0).transform;
                SceneBuilder.Add<MeshRenderer>(area[i].gameObject);
                back[i] = new Vector3(10 * i, 5 + i, 10 + 10 * i);
                t.backPoint[i] = SceneBuilder.Obj("Back" + i, b.level, back[i].x, back[i].y, back[i].z).transform;
                t.offse[i] = new Vector2(0.2f * (i + 1), 0.1f * (i + 1));
            }
            t.Left = area[0]; t.Right = area[1]; t.Up = area[2]; t.Down = area[3];
        });
        ItemSceneController isc = ItemSceneController.Instance;
        Run(1);
        // Enemy1 at x 10 and Enemy2 at 20 lie either side of the enemy reach of 15, and Coin1 at 6
        // and Coin2 at 12 either side of the coin reach of 9. Enemy2 stays active even though it
        // is not listed, while Near at 60 and Far at 100 start hidden.
        Assert.Equal(new[] { "Enemy1" }, isc.getEnemysInScreen().ConvertAll(g => g.name));
        Assert.Equal(new[] { "Coin1" }, isc.getGoldInScreen().ConvertAll(g => g.name));
        Assert.True(SceneBuilder.Find("Enemy2").activeSelf);
        Assert.False(SceneBuilder.Find("Near").activeSelf);
        Assert.False(SceneBuilder.Find("Far").activeSelf);

        // With the hero moved to x 50, after three seconds Enemy1 is hidden and both Near and Far
        // are active.
        s.hero.transform.position = new Vector3(50, 1.01f, 0);
        Run(3);
        Assert.False(SceneBuilder.Find("Enemy1").activeSelf);
        Assert.True(SceneBuilder.Find("Near").activeSelf);
        Assert.True(SceneBuilder.Find("Far").activeSelf);
        Vector3 cam = s.cam.transform.position;
        // Each back point must sit at its start plus the camera's position times its offset, with
        // z unchanged. For example, with the camera at x 50, layer 0 would sit at x 0 + 50 × 0.2 =
        // 10.
        for (int i = 0; i < 4; i++)
        {
            Vector3 p = isc.backPoint[i].position;
            Assert.Equal(back[i].x + cam.x * isc.offse[i].x, p.x, 2);
            Assert.Equal(back[i].y + cam.y * isc.offse[i].y, p.y, 2);
            Assert.Equal(back[i].z, p.z, 2);
        }

        // setEnemyAllDie destroys both enemies, including the hidden Enemy1, and CurKillEnemyNum
        // becomes 2.
        isc.setEnemyAllDie();
        Run(0.1f);
        Assert.Null(SceneBuilder.Find("Enemy1"));
        Assert.Null(SceneBuilder.Find("Enemy2"));
        Assert.Equal(2, Run_.CurKillEnemyNum);
    }

    // The pet runs after the hero, flies up to it on a ledge, is put beside it from afar
    [Fact]
    public void PetFollowsFliesAndIsPutBesideTheHero()
    {
        Level(b =>
        {
            // The ledge at (20, 5) carries the Map tag and layer, so the hero can stand on it when
            // placed there.
            GameObject ledge = SceneBuilder.Obj("Ledge", b.level, 20, 5, 0);
            ledge.tag = "Map"; ledge.layer = TagLayerManager.Layer_Map;
            SceneBuilder.Box(ledge, 4, 1, false);
        });
        Transform pet = s.pet.transform, hero = s.hero.transform;
        // The pet starts within 18 units of the hero. After half a second of walking it is in the
        // Run state, and after two seconds it is past x 6 and still on the ground. 2.5 s after the
        // hero stops, the pet is within 1.5 units of him on either side.
        Assert.InRange(Vector3.Distance(pet.position, hero.position), 0, 18);
        s.touch.m_joystick.axisX.axisValue = 1;
        Run(0.5f);
        Assert.Equal(MyPet.StateName.Run, s.pet.state);
        Run(1.5f);
        s.touch.m_joystick.axisX.axisValue = 0;
        Assert.True(pet.position.x > 6 && pet.position.y < 1);
        Run(2.5f);
        Assert.InRange(hero.position.x - pet.position.x, -1.5f, 1.5f);

        // Putting the hero on the ledge switches the pet to Fly with flyItem shown within 0.3 s.
        // It then rises above y 5.
        hero.position = new Vector3(20, 6.6f, 0);
        Run(0.3f);
        Assert.Equal(MyPet.StateName.Fly, s.pet.state);
        Assert.True(s.pet.flyItem.activeSelf);
        RunUntil(() => pet.position.y > 5);

        // With the hero moved far away to x 60, the pet is put 0.5 to 1.5 units behind him, on his
        // left, within 0.1 s.
        hero.position = new Vector3(60, 1.01f, 0);
        Run(0.1f);
        Assert.InRange(hero.position.x - pet.position.x, 0.5f, 1.5f);
    }
}
