using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// In-level controller: joins the hero, the pet, the camera and the item scene, runs the level's
/// time limit and its end point, drops loot.
/// </summary>
public class GameingController : MonoBehaviour
{
    public static GameingController Instance;

    //场景物体初始化事件 (raised once the hero, pet and camera are joined)
    public delegate void delegateIniSceneObject(GameingController gameingController);
    public static event delegateIniSceneObject delegateIniSceneObjectEvent;

    protected GameingProcess m_gameingProcess;
    public MyBear m_player;
    public GameObject m_playerObj;
    public MyPet m_pet;
    public BearCameraController m_camera;

    //战斗界面 (slides down out of the screen when hidden)
    public RectTransform m_combatUI;
    public Vector3 m_combatUIHideOffset = new Vector3(0f, -400f, 0f);
    private Vector3 m_combatUIShowPos;

    //过关点 and the reach that counts as arriving
    public Transform m_passLevelPoint;
    public float m_passLevelDis = 1.5f;

    //掉落：金币预制体名 (GoldAI2) and how many a broken grass or flower gives
    public string m_dropGoldName = "Gold";
    public int m_grassDropGoldNum = 3;
    internal List<GameObject> GoldPooList = new List<GameObject>();

    //倒计时
    private bool m_isShoutDown;
    private float m_shoutDownTime;
    private bool m_isGameEnd;
    //开场CG已结束
    private bool m_isGameStart;

    internal MyBear PlayerControllerMemory
    {
        get { return m_player; }
    }

    internal MyPet PenguinControllerMemory
    {
        get { return m_pet; }
    }

    internal BearCameraController CameraControllerMemory
    {
        get { return m_camera; }
    }

    internal GameingProcess GameingProcessMemory
    {
        get { return m_gameingProcess; }
    }

    void Awake()
    {
        Instance = this;
        // The scene's hero, pet and camera when the editor did not set them
        if (m_player == null) m_player = FindObjectOfType<MyBear>();
        if (m_pet == null) m_pet = FindObjectOfType<MyPet>();
        if (m_camera == null) m_camera = FindObjectOfType<BearCameraController>();
        if (m_player != null) m_playerObj = m_player.gameObject;
        if (m_combatUI != null) m_combatUIShowPos = m_combatUI.anchoredPosition3D;
    }

    internal void Initlization(GameingProcess gameingProcess)
    {
        Instance = this;
        m_gameingProcess = gameingProcess;
        m_isGameEnd = false;
        m_isGameStart = false;
        m_isShoutDown = false;
        CancelInvoke("TimeOver");
        // Coins of the last run go back to the pool
        for (int i = 0; i < GoldPooList.Count; i++)
        {
            if (GoldPooList[i] != null) BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(GoldPooList[i]);
        }
        GoldPooList.Clear();

        m_playerObj = m_player.gameObject;
        m_player.Initlization(this);
        m_pet.Initlization(this);

        // The camera starts on the hero
        m_camera.isBossWar = false;
        m_camera.resetSmoothing();
        BearCameraController.isCamLookOrgan = false;
        m_camera.target = m_player.transform;
        m_camera.transform.position = m_camera.TargetPosition();

        if (delegateIniSceneObjectEvent != null)
        {
            delegateIniSceneObjectEvent(this);
        }
    }

    void Update()
    {
        if (m_gameingProcess == null || m_isGameEnd || ProcessController.curUiState != ProcessController.UiState.Gaming) return;
        if (!m_isGameStart)
        {
            // 开场CG结束 (the hero leaves it): the pet comes in (the UI hid it), goals and time limit start
            if (m_player.state == MyBear.ActionState.CG) return;
            m_isGameStart = true;
            m_pet.gameObject.SetActive(true);
            GameingUIController.Instance.initCollectTips();
        }
        RunShoutDown();
        JudgePassLevel();
    }

    //倒计时，只在游戏中走 (game time, so not while paused)
    private void RunShoutDown()
    {
        if (!m_isShoutDown) return;
        GameingUIController ui = GameingUIController.Instance;
        m_shoutDownTime -= Time.deltaTime;
        if (m_shoutDownTime <= ui.m_shoutDownWarningtime)
        {
            ui.m_shoutDown.color = ui.m_shoutDownWarningColor;
        }
        if (m_shoutDownTime <= 0)
        {
            m_shoutDownTime = 0;
            m_isShoutDown = false;
            ui.passTimeIsover.gameObject.SetActive(true);
            // The time-up sign stays shoutDownAnimTime before the game over
            Invoke("TimeOver", ui.shoutDownAnimTime);
        }
        ui.m_shoutDown.text = ((int)System.Math.Ceiling(m_shoutDownTime)).ToString();
    }

    private void TimeOver()
    {
        if (m_isGameEnd) return;
        GameingUIController.Instance.OpenGameOverUI(1);
    }

    //到达过关点
    private void JudgePassLevel()
    {
        if (m_passLevelPoint == null || Vector3.Distance(m_player.transform.position, m_passLevelPoint.position) > m_passLevelDis) return;
        m_isShoutDown = false;
        GameingUIController.Instance.isHitPassLevelPoint = true;
        GameingCacheController.Instance.isPassLevel = true;
        GameingUIController.Instance.OpenSucceedPanel();
    }

    //有限时的关卡开始倒计时
    public void JudgeIsShoutDown()
    {
        GameingUIController ui = GameingUIController.Instance;
        int time = GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].shoutDownTime;
        m_isShoutDown = time > 0;
        ui.m_shoutDownBack.gameObject.SetActive(m_isShoutDown);
        ui.m_shoutDown.gameObject.SetActive(m_isShoutDown);
        if (!m_isShoutDown) return;
        m_shoutDownTime = time;
        ui.m_shoutDown.color = ui.m_shoutDownOriginColor;
        ui.m_shoutDown.text = time.ToString();
    }

    //隐藏(true)或显示战斗界面
    public void HideCombatUi(bool isHide, float duration, Ease ease)
    {
        if (m_combatUI == null) return;
        m_combatUI.DOAnchorPos3D(isHide ? m_combatUIShowPos + m_combatUIHideOffset : m_combatUIShowPos, duration).SetEase(ease);
    }

    //按标签掉落物品
    public void dropItem(string tag, Vector3 position)
    {
        int goldNum = tag == "Scene_Grass" ? m_grassDropGoldNum : 0;
        for (int i = 0; i < goldNum; i++)
        {
            GameObject gold = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName(m_dropGoldName);
            gold.transform.position = position + Vector3.up * 0.5f;
            GoldPooList.Add(gold);
        }
        if (tag == "Scene_Jar")
        {
            AddBlood();
        }
    }

    //血瓶 (and the 加血 item): one heart back, up to full HP
    public void AddBlood()
    {
        GameingCacheData data = GameingCacheController.Instance.gameDataMemory;
        data.bearCurHP = Mathf.Min(data.bearMaxHP, data.bearCurHP + GameData.DATA_Gamebase.hpBase);
        GameingUIController.Instance.UpdateHp();
        GameingUIController.Instance.PlayAddHPEffect(GameData.DATA_Gamebase.hpBase);
    }

    //关卡结束：倒计时停止，熊不再受控
    public void GameEnd()
    {
        m_isGameEnd = true;
        m_isShoutDown = false;
        CancelInvoke("TimeOver");
        m_player.m_isController = false;
    }
}
