/*
 * Runs the in-level HUD and the end-of-level screens for the bear game, and the moves back to the
 * lobby or on to the next level. Initialization stores the GameingProcess and wires up the sibling
 * TouchController, then IniUI resets the panels, HP hearts and challenge info and fades in from a
 * black CG mask. Each frame, Update first moves the success-screen state machine (SucceedRun),
 * then the score count-up (RunNum), and then any black-mask fade started by OpenScreen or
 * CloseScreen. On failure, OpenGameOverUI offers a paid revive or calls GameOver. On success,
 * OpenSucceedPanel scores the challenges, grants rewards and counts the score up with the pet
 * bonus before opening the lucky draw. BackLobbyButtonClick records stars, unlocks the next level
 * and saves, and several exits end in EndCurrentProcess; much of this reads and writes static
 * GameBean data and Time.timeScale.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Spine;

public class GameingUIController : MonoBehaviour
{
    /// <summary>
    /// 停留时间，下面动画需要这么久才结束
    /// </summary>
    public float shoutDownAnimTime = 0.5f;

    /// <summary>
    /// 摄像机震动的时间
    /// </summary>
    public float ShoutDownAnimCamShakeTime = 0.1f;
    /// <summary>
    /// Set in IniUI, not in Awake, so it points to the controller whose IniUI ran last and is null
    /// before that; addScores and IniUI itself go through it.
    /// </summary>
    public static GameingUIController Instance;

    /// <summary>
    /// PlayStarAnim builds its animation name from isRechedNum, not from the value of this enum.
    /// </summary>
    private enum StarAnimState
    {
        none=0,
        action_0=1,
        action_1=2,
        action_2=3,
    }

    /// <summary>
    /// Success-screen phases: OpenSucceedPanel enters Start, SucceedRun moves to End after 1.5
    /// seconds of scaled time, and one frame later back to None.
    /// </summary>
    private enum SucceedState
    {
        None=0,
        Start=1,
        End=2,
    }

    /// <summary>
    /// PlayTitleAnim passes the member name through ToString as the Spine animation name, so these
    /// names must match animations on titleAnim.
    /// </summary>
    private enum TitleAnimState
    {
        action_0=0,
        action_1=1,
    }

    //流程
    protected GameingProcess m_gameingProcess;

    //TouchController
    protected TouchController m_touchController;

    //TiaozhanTipPanel控制器
    public GameObject TiaozhanTipPanelGameObject;
    /// <summary>
    /// Filled in by initCollectTips from TiaozhanTipPanelGameObject; it stays null until that runs.
    /// </summary>
    private TiaozhanTipPanel m_tiaozhanTipPanel;

    //游戏缓存
    private GameingCacheController gameCache;

    //HitCollectItemShowUIController
    protected HitCollectItemShowUIController m_hitCollectItemShowUIController;

    //胜利界面
    public GameObject m_succeedPanel;
    //宠物加成提示
    public Text m_petPlus;

    //是否暂停了
    protected bool m_suspended;
    //暂停界面
    public GameObject suspendedPanel;
    //暂停开始按钮
    public GameObject m_suspendedButton;
    /// <summary>
    /// Label found in IniUI as the first child of m_suspendedButton; ChangeSuspended swaps its
    /// caption between the pause and resume words.
    /// </summary>
    private Text m_suspendedText;

    //战斗界面参数
    //血条
    public Image m_hpSlider;
    public Text m_hp;
    //分数
    public Text m_sorce;
    //Gold 
    public Image m_gold;
    //钻石
    public Text m_diamod;
    //头像
    public Image m_icon;
    //等级
    public Text m_level;
    //VIP标志
    public Image m_vipIcon;

    public Image m_shoutDownBack;
    public Text m_shoutDown;

    //倒计时超时警告时间值
    public int m_shoutDownWarningtime;
    //倒计时原色
    public Color m_shoutDownOriginColor;
    //倒计时警告色
    public Color m_shoutDownWarningColor;
    public Image passTimeIsover;

    /// <summary>
    /// Guards the one-time hpUiContr.Init in IniUI.
    /// </summary>
    private bool isRefrashHpUi;
    public BearHpUIController hpUiContr;
    public GameObject bearHpObj;
    public GameObject scoreObj;

    public Image pet2ScreenEffect;

    /// <summary>
    /// Two full-screen masks picked by index 0 or 1 in OpenScreen and CloseScreen; Update fades
    /// whichever one openIndex names.
    /// </summary>
    public Image[] m_blackMaskImage;
    /// <summary>
    /// Current alpha of the fading mask; it starts at that mask's color alpha and Update moves it
    /// by speed times deltaTime each frame.
    /// </summary>
    private float m_balckMaskAplh;

    public GameObject p_gameOver;
    public GameObject result1;
    public GameObject result2;
    public GameObject p_resurgence;
    /// <summary>
    /// Seconds spent in SucceedState.Start; reset when Start is entered and checked against 1.5 in
    /// SucceedRun.
    /// </summary>
    private float timer;
    public Text resurgenceCount;

    /// <summary>
    /// Starts at None (the enum's zero value), so SucceedRun does nothing until OpenSucceedPanel
    /// runs.
    /// </summary>
    private SucceedState curSucceedState;
    public Image m_CGMaskImage;
    public GameObject m_BossMaskImage;

    /// <summary>
    /// 合上帷幕的速度
    /// </summary>
    private float closeScreenSpeed;
    /// <summary>
    ///  打开帷幕的速度
    /// </summary>
    private float openScreenSpeed;
    /// <summary>
    /// Direction of the mask fade in Update: true lowers the alpha toward alpha, false raises it.
    /// </summary>
    private bool isOpenScreen;
    /// <summary>
    /// 如果达到目标值就判为完成真个流程
    /// </summary>
    private bool isOpened;
    /// <summary>
    /// 目标值
    /// </summary>
    private float alpha;
    /// <summary>
    /// 执行的indexs
    /// </summary>
    private int openIndex;

    /// <summary>
    /// Cleared in IniUI; when set, BackLobbyButtonClick treats the level as passed and updates
    /// stars and unlocks.
    /// </summary>
    internal bool isHitPassLevelPoint;

    public SkeletonAnimation resurgenceSkel;
    /// <summary>
    /// Set only by OpenGameOverUI type 1; gameOverDelay uses it to choose the failure reason it
    /// reports.
    /// </summary>
    private bool isTimeDead = false;

    //获得奖励界面
    public Image[] m_star;
    public Text[] m_info;
    public Sprite m_nullStar;
    public Sprite m_fullStar;
    public Image[] m_succeedImage;
    public Image[] m_failureImage;
    public Text[] m_failureText;

    //info
    public GameObject m_infoPanel;

    /// <summary>
    /// Lock held by OpenTargetInfoPanel while its slide tween runs; alreay clears it when the tween
    /// completes.
    /// </summary>
    internal bool isOpening;
    /// <summary>
    /// Picks the slide target of the next OpenTargetInfoPanel call (true goes to x -8, false to
    /// -150) and flips on every call; SucceedRun also sets it to false.
    /// </summary>
    internal bool isOpen = true;
    public GameObject[] tianzhanTitlStarSkeAnim;
    /// <summary>
    /// Scratch value shared by the challenge loops in UpdateTiaozhanInfo and SetSucceedPanelState;
    /// it holds the challenge type id parsed from TiaozhanIdInts.
    /// </summary>
    private int tzid; //任务id

    public SkeletonAnimation starAnim;
    public SkeletonAnimation titleAnim;
    public Text[] succeedDesc;
    public Text[] FaildDesc;
    public Image[] succeedStar;

    /// <summary>
    /// Per-slot result of the last success scoring; the reward loop walks all three entries, so
    /// only the first three challenge slots can grant rewards.
    /// </summary>
    private bool[] isReched = new bool[3];
    /// <summary>
    /// Number of challenges met, counted in SucceedState.Start. It picks the star animation and is
    /// the star count written into the level state by BackLobbyButtonClick.
    /// </summary>
    private int isRechedNum;
    public Image[] SucceedImage;
    public Text[] SucceedTexts;
    public Image[] FaildImages;
    public Text[] FaildTexts;
    public Sprite[] TypeSprites;
    public Image BackImage;
    public Image AginImage;

    //目标值
    private int targetNum;
    //计时器
    private float timerNum;
    //是否开始计时
    private bool isTimerNum;
    /// <summary>
    /// Set to -1 by OpenSucceedPanel and raised each time the count reaches targetNum: 0 starts the
    /// pet-bonus step and 1 ends with RunNumEnd.
    /// </summary>
    private int runState;

    /// <summary>
    /// Drives the pulse of the counting label: each time this passes runScaleTimerMAx (0.03 s) the
    /// label is drawn at tarScale for one frame, and at originScale otherwise.
    /// </summary>
    private float runScaleTimer;
    private float runScaleTimerMAx = 0.03f;

    private Vector3 originScale = Vector3.one;
    private Vector3 tarScale = new Vector3(1.1f, 1.1f, 0);
    //run end
    public Image I_clickRunNumEnd;

    public Text DebugText;
    /// <summary>
    /// Toggled by ShowDebugText; while set, RunNum writes the counter state into DebugText each
    /// frame.
    /// </summary>
    private bool isShowDebug;

    //是否打开运势面板
    public bool LuckPanelIsOpen = false;
    //宠物数据
    private DataPet dataPet;
    //续
    public float Star1Time;//月亮放射出动画
    public float StarDesTime;//描述的出现时间
    public float Star2Time;//中间象征关卡机动画
    public float Star2DesTime;
    public float Star3Time;//宠物动画开始时间
    public float Star3DesTime;
    public float buttonTime;//按钮出现时间
    //熊移动状态
    private int moveNum;

    // 音效
    public Button SoundButton;
    public Sprite openSound;
    public Sprite closeSound;

    public GameObject p_tiaozhan;
    public SkeletonAnimation sp_tiaozhan;
    /// <summary>
    /// Running score of the isPlayZBS mode, raised by addScores and sent as a string by GameOver
    /// and tryUploadScoreLink.
    /// </summary>
    public int zbs_scores = 0;
    public GameObject targetTip;
    public Text t_scores_1;
    public Text t_scores_2;
    public Text t_mRank;
    public Text t_cengNum;
    public GameObject p_resurgence_huodong;
    public Text t_rankNum;
    public Text t_scoresNum;
    public Text t_rebornInfor;

    public GameObject p_retry;

    /// <summary>
    /// Accessors for the other controllers wired up at start; only the process and the paused flag
    /// are read-only.
    /// </summary>
    internal GameingProcess m_gameingProcessMemory
    {
        get { return m_gameingProcess; }
    }

    internal TouchController TouchControllerMemory
    {
        get { return m_touchController; }
        set { m_touchController = value; }
    }

    internal TiaozhanTipPanel TiaozhanTipPanelMemory
    {
        get { return m_tiaozhanTipPanel; }
        set { m_tiaozhanTipPanel = value; }
    }

    internal HitCollectItemShowUIController HitCollectItemShowUiControllerMemory
    {
        get { return m_hitCollectItemShowUIController; }
        set { m_hitCollectItemShowUIController = value; }
    }

    internal bool suspendedMemory
    {
        get { return m_suspended; }
    }

    /// <summary>
    /// Entry point; it must run before anything else here, because later methods use
    /// m_gameingProcess and IniUI sets gameCache. TouchController and
    /// HitCollectItemShowUIController are taken with GetComponent, so they must sit on the same
    /// GameObject.
    /// </summary>
    internal void Initialization(GameingProcess gameingProcess)
    {
        m_gameingProcess = gameingProcess;
        m_touchController = GetComponent<TouchController>();
        m_touchController.Initilization(this);

        IniUI();
    }

    internal void IniUI()
    {
        // Instance is set first, because the rest of IniUI, including the isHitPassLevelPoint
        // reset below, goes through it.
        Instance = this;
        ProcessController.curUiState = ProcessController.UiState.Gaming;
        // The VIP icon shows whenever player_isBuyBear3 is non-zero.
        if (GameBean.player_isBuyBear3 == 0)
        {
            m_vipIcon.gameObject.SetActive(false);
        }
        else
        {
            m_vipIcon.gameObject.SetActive(true);
        }

        m_succeedPanel.SetActive(false);
        suspendedPanel.SetActive(false);
        p_gameOver.SetActive(false);
        p_resurgence.SetActive(false);

        InitSoundBtn();

        // gameCache has to be set before InitTargetInfo, UpdateIconInfo and UpdateHp below, which
        // all read it.
        gameCache = BearMainController.s_bearMainController.BearGameCacheControllerMemory;

        // Assumes the pause button's first child carries the Text component.
        m_suspendedText = m_suspendedButton.transform.GetChild(0).GetComponent<Text>();
        m_suspendedText.text = "暂停";

        InitTargetInfo();
        UpdateIconInfo();
        // The HP bar is set up only once for each instance of this controller, even if IniUI runs
        // again; the hearts are redrawn for each run.
        if (!isRefrashHpUi)
        {
            if (hpUiContr == null)
            {
                hpUiContr = bearHpObj.GetComponent<BearHpUIController>();
            }
            hpUiContr.Init();
            isRefrashHpUi = true;
        }
        // Hearts are redrawn from the cached current HP on every IniUI.
        UpdateHp();

        m_hitCollectItemShowUIController = GetComponent<HitCollectItemShowUIController>();
        m_hitCollectItemShowUIController.Initlization(this);

        // Starts the fade-in from black and puts the bear into its CG state.
        initGamingStart();

        passTimeIsover.gameObject.SetActive(false);
        pet2ScreenEffect.gameObject.SetActive(false);

        p_tiaozhan.SetActive(false);
        p_retry.SetActive(false);

        GameingUIController.Instance.isHitPassLevelPoint = false;
        p_resurgence_huodong.SetActive(false);
        t_cengNum.gameObject.SetActive(false);
        // In isPlayZBS mode the score and gold widgets are swapped for t_cengNum, starting at "0";
        // OpenGameOverUI later copies that text into the revive panel.
        if(UIActivity.isPlayZBS){
            m_sorce.gameObject.SetActive(false);
            m_gold.gameObject.SetActive(false);
            t_cengNum.gameObject.SetActive(true);
            t_cengNum.text = "0";
            targetTip.SetActive(false);
        }
    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    void initGamingStart()
    {
        // Hides the debug overlay for the new run and sets the loading screen's back id to 1,
        // which OpenGameOverUI changes to 0.
        isShowDebug = false;

        LoadingUiController.Instance.gamingBackId = 1;

        m_CGMaskImage.gameObject.SetActive(true);
        m_CGMaskImage.color=Color.black;
        // Fades the CG mask from opaque black to clear over 1.2 seconds, then gamingStartFinish
        // turns it off.
        m_CGMaskImage.DOColor(new Color(0, 0, 0, 0), 1.2f).OnComplete(gamingStartFinish);
        GameingController.Instance.PlayerControllerMemory.setPlayerState(MyBear.ActionState.CG);
        GameingController.Instance.PenguinControllerMemory.gameObject.SetActive(false);
        // The penguin is turned off and parked at (-99, -99) so it is off the play area.
        GameingController.Instance.PenguinControllerMemory.transform.position = new Vector3(-99, -99, 0);
    }

    void gamingStartFinish()
    {
        m_CGMaskImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Turns on item following, brings back the combat UI over 0.5 s with OutQuad easing, and sets
    /// up the challenge tip panel (kept hidden) before GameingController checks the countdown.
    /// </summary>
    public void initCollectTips()
    {
        ItemSceneController.Instance.isFollow = true;
        GameingController.Instance.HideCombatUi(false, 0.5f, Ease.OutQuad); 
        TiaozhanTipPanelGameObject.SetActive(false);
        m_tiaozhanTipPanel = TiaozhanTipPanelGameObject.GetComponent<TiaozhanTipPanel>();
        m_tiaozhanTipPanel.Initlization(this);
        GameingController.Instance.JudgeIsShoutDown();
    }

    public void CloseCombUI()
    {
    }
    public void OpenCombUI()
    {
    }

    /// <summary>
    /// SucceedRun and RunNum run every frame, before the isOpened early return, so the success
    /// screen keeps going after any mask fade has finished. All three parts use Time.deltaTime, so
    /// they freeze while Time.timeScale is 0.
    /// </summary>
    private void Update()
    {
        SucceedRun();
        RunNum();

        if (isOpened) return;
        if (isOpenScreen) {
           
            // If the mask is already at or below the target alpha when the fade starts, nothing
            // changes and isOpened stays false.
            if (m_balckMaskAplh > alpha)
            {
                // The alpha is not clamped, so the last value written can pass the target by up to
                // one frame's step. For example, with speed 2 from alpha 1 to 0 at 60 fps, each
                // frame takes about 0.033 off and the fade takes about 0.5 s.
                m_balckMaskAplh -=Time.deltaTime*openScreenSpeed;
                m_blackMaskImage[openIndex].color = new Color(0f, 0f, 0f, m_balckMaskAplh);

                if (m_balckMaskAplh <= alpha)
                {
                    // When the open fade ends, both masks are turned off, whichever one was
                    // fading.
                    m_blackMaskImage[0].gameObject.SetActive(false);
                    m_blackMaskImage[1].gameObject.SetActive(false);
                    isOpened = true;
                }
            }
           
        }
        else
        {
           
            if (m_balckMaskAplh < alpha)
            {
                m_balckMaskAplh += Time.deltaTime * closeScreenSpeed;
                m_blackMaskImage[openIndex].color = new Color(0f, 0f, 0f, m_balckMaskAplh);

                if (m_balckMaskAplh >= alpha)
                {
                    // When the close fade ends, the faded mask stays on; the other mask keeps the
                    // active state CloseScreen gave it.
                    m_blackMaskImage[openIndex].gameObject.SetActive(true);
                    isOpened = true;
                }
            }
        }
    }

    /// <summary>
    /// Starts a fade-out of mask index toward _alpha at speed alpha units per second. It begins
    /// from the mask's current alpha, so a fade that was cut short carries on from where it
    /// stopped.
    /// </summary>
    public void OpenScreen(float speed,float _alpha,int index)
    {
        openIndex = index;
        // Only the mask that fades shows while it fades; Update hides it at the end.
        m_blackMaskImage[0].gameObject.SetActive(index == 0);
        m_blackMaskImage[1].gameObject.SetActive(index == 1);
        isOpened = false;
        isOpenScreen = true;
        openScreenSpeed = speed;
        m_balckMaskAplh = m_blackMaskImage[openIndex].color.a;
        alpha = _alpha;
    }

    /// <summary>
    /// Starts a fade-in of mask index toward _alpha. Both masks are turned on at once, but only
    /// openIndex has its alpha changed.
    /// </summary>
    public void CloseScreen(float speed,float _alpha,int index)
    {
        openIndex = index;
        isOpened = false;
        isOpenScreen = false;
        m_balckMaskAplh = m_blackMaskImage[openIndex].color.a;
        closeScreenSpeed = speed;
        m_blackMaskImage[0].gameObject.SetActive(true);
        m_blackMaskImage[1].gameObject.SetActive(true);
        alpha = _alpha;
    }

    public void setMaskUI(bool isOpen)
    {
        m_BossMaskImage.SetActive(isOpen);
    }

    /// <summary>
    /// Clears the scene's lightmaps before GameingProcess ends the current flow.
    /// </summary>
    private void EndCurrentProcess()
    {   
        Debug.Log("切换流程");
        //清除地图主动的lightmap数据
        LightmapSettings.lightmaps = null;

        m_gameingProcessMemory.EndProcess();
    }

    public void UpdateIconInfo()
    {
        // Shows the cached score, refreshes the challenge lines, and shows the selected
        // character's level one higher than it is stored, so a stored 4 appears as "5".
        m_sorce.text = gameCache.gameDataMemory.CurScore.ToString();
        UpdateTiaozhanInfo();
        m_level.text = "" + (GameBean.player_Lv[GameBean.player_selectPlayerID] + 1);
    }

    public void UpdateCombatUI()
    {
    }

    /// <summary>
    /// 心 
    /// </summary>
    public void UpdateHp()
    {
        if (hpUiContr == null)
        {
            hpUiContr = bearHpObj.GetComponent<BearHpUIController>();
        }
        // Current HP is cast to int, which drops the fraction: 2.7 shows as 2 hearts.
        hpUiContr.SetHpUI((int)gameCache.gameDataMemory.bearCurHP);
        // Refreshes the highlight on the second prop button, since it may depend on current HP.
        CombatShop.Instance.propBtn[1].GetComponent<PropButton>().SetHightLightState();
    }

    /// <summary>
    /// After a failure, and only when marketing switch 6 is on, selects character 2 if it is not
    /// owned (level below 0), or otherwise character 3 if that one is not owned. It then flags the
    /// upgrade screen and leaves through BackLobbyButtonClick.
    /// </summary>
    public void FaildBackLobby()
    {
        if (ProcessController.curUiState == ProcessController.UiState.Failed)
        {
            if (GameBean.player_Lv[2] < 0  )
            {
                if (MarketingController.Instance.isOn[6] == 1)
                {
                    GameBean.player_selectPlayerID = 2;
                }
            }
            else if (GameBean.player_Lv[3] < 0  )
            {
                if (MarketingController.Instance.isOn[6] == 1)
                {
                    GameBean.player_selectPlayerID = 3;
                }
            }
        }

        LoadingUiController.Instance.isFaildUpgrade = 1;

        BackLobbyButtonClick();
    }

    /// <summary>
    /// Leaves the isPlayZBS mode, flags the upgrade screen for the loading flow, and goes back
    /// through BackLobbyButtonClick.
    /// </summary>
    public void GotoUpgrade()
    {
        UIActivity.isPlayZBS = false;
        LoadingUiController.Instance.isFaildUpgrade = 1;
        BackLobbyButtonClick();
    }

    /// <summary>
    /// Common exit to the lobby. Time.timeScale is restored to 1 because the revive panel and pause
    /// set it to 0.
    /// </summary>
    public void BackLobbyButtonClick()
    {
        UIActivity.isPlayZBS = false;
        Time.timeScale = 1f;
        menuMapController.isFirstInGame = 1;
        BearMainController.isFirstInGame = 1;

        BearMainController.s_bearMainController.AudioControllerMemory.PlayUITouchSound();
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        Debug.Log("点击，返回游戏大厅");
        BearMainController.s_bearMainController.InitLoadingUI();
        m_gameingProcessMemory.m_gameingControllerMemory.GameEnd();
        AudioController.Instance.m_backGroundAudioSource.Stop();

        // Progress is recorded only when the level's pass point was hit during this run.
        if (isHitPassLevelPoint)
        {
            if (MarketingController.Instance.isOn[18] == 1)
            {
                //没打穿推荐的关卡   成功之后隐藏入口  
                for (int i = 0; i < GameData.Data_GuoguanTuijian.Count; i++)
                {
                    DataGGTuijian t_gg_tj = GameData.Data_GuoguanTuijian[i];
                    if (GameBean.zhangIndex == t_gg_tj.zhang && GameBean.guanIndex == t_gg_tj.guan)
                    {
                        LobbyUIController.isShowTuijian = true;
                        break;
                    }
                }
            }

            #region bing
            // Records which of the first four pets unlocks at this chapter and level, if any.
            for (int i = 0; i < 4; i++)
            {
                if (GameBean.zhangIndex == GameData.DATA_PetBase[i].zhang && GameBean.guanIndex == GameData.DATA_PetBase[i].guan)
                {
                    SelectLevelController.petIndex = i;
                    break;
                }
            }
            #endregion


            // If another level follows in this chapter, it is unlocked. For example, with 10
            // levels and guanIndex 9, 10 < 10 fails and the chapter branch below runs.
            if (GameBean.guanIndex + 1 < GameBean.beanZhang[GameBean.zhangIndex].guan.Count)
            {
                Debug.Log("开启下一关");
                // A level's state holds its best star count and is raised only, so replaying with
                // fewer stars keeps the old value.
                if (GameBean.beanZhang[GameBean.zhangIndex].guan[GameBean.guanIndex].state < isRechedNum)
                {
                    GameBean.beanZhang[GameBean.zhangIndex].guan[GameBean.guanIndex].state = isRechedNum;
                }

                // A negative state means locked. The index moves forward only when the next level
                // was still locked, so replaying an earlier level leaves the selection where it
                // is.
                if (GameBean.beanZhang[GameBean.zhangIndex].guan[GameBean.guanIndex + 1].state < 0)
                {
                    GameBean.beanZhang[GameBean.zhangIndex].guan[GameBean.guanIndex + 1].state = 0;
                    GameBean.guanIndex++;
                }
            }
            else
            {
                Debug.Log("本章关卡已经开启完毕");
                if (GameBean.zhangIndex + 1 < GameBean.beanZhang.Count)
                {
                    if (GameBean.beanZhang[GameBean.zhangIndex].guan[GameBean.guanIndex].state < isRechedNum)
                    {
                        GameBean.beanZhang[GameBean.zhangIndex].guan[GameBean.guanIndex].state = isRechedNum;
                    }

                    if (GameBean.beanZhang[GameBean.zhangIndex + 1].guan[0].state < 0)
                    {
                        // Unlocking a new chapter sets both the chapter's state and its first
                        // level's state to 0 and moves the selection to that first level.
                        GameBean.beanZhang[GameBean.zhangIndex + 1].state = 0;
                        GameBean.beanZhang[GameBean.zhangIndex + 1].guan[0].state = 0;
                        GameBean.zhangIndex++;
                        GameBean.guanIndex = 0;
                    }
                }
                else
                {
                    Debug.Log("所有章节已打通");
                    if (GameBean.beanZhang[GameBean.zhangIndex].guan[GameBean.guanIndex].state < isRechedNum)
                    {
                        GameBean.beanZhang[GameBean.zhangIndex].guan[GameBean.guanIndex].state = isRechedNum;
                    }
                }
            }
        }

        // Progress is saved before the process ends, whether or not anything changed.
        BearMainController.s_bearMainController.GameDataControllerMemory.localDataController.SaveLocalBean();

        EndCurrentProcess();
    }


    /// <summary>
    /// 打开游戏结束页
    /// type 0 - 去强化  type 1 - 游戏结束
    /// </summary>
    /// <param name="type"></param>
    public void OpenGameOverUI(int type)
    {
        LoadingUiController.Instance.gamingBackId = 0;

        switch (type)
        {
            case 0:
                //获取游戏数据
                if(GameingCacheController.Instance.gameDataMemory.resurgenceCount>GameingCacheController.Instance.gameDataMemory.resurgenceCountMax){
                    GameOver(); 
                }
                else if(UIActivity.isPlayZBS){
                    p_resurgence_huodong.SetActive(true);
                    t_scoresNum.text = t_cengNum.text;
                    t_rankNum.text = MySeverData.uds_myRank;
                    t_rebornInfor.text = "复活次数 <color=#098c96>（"+GameingCacheController.Instance.gameDataMemory.resurgenceCount+"/"+GameingCacheController.Instance.gameDataMemory.resurgenceCountMax+"）</color>";
                }
                else{
                    // Time is frozen while the normal revive panel is up; ClickResurgence or
                    // GameOver set it back to 1.
                    Time.timeScale = 0;
                    p_resurgence.SetActive(true);

                    resurgenceSkel.AnimationName = "zhai_0";
                    resurgenceSkel.loop = true;
                    resurgenceSkel.Reset();
                    resurgenceCount.text ="复活次数 <color=#098c96>（"+GameingCacheController.Instance.gameDataMemory.resurgenceCount+"/"+GameingCacheController.Instance.gameDataMemory.resurgenceCountMax+"）</color>";
                }  
                break;
            case 1:
                isTimeDead = true;
                GameOver();
                break;

            default:
                break;
        }
    }

    private void OpenGameOverDelay()
    {
    }

    public void ClickResurgence(){
        
        // A revive costs a fixed 100 diamonds and restores full HP; only a paid revive is counted.
        int cost = 100;
        if(GameBean.player_diamond<cost){
            MarketingController.Instance.ShowBuy(MarketingController.MarketId.diamond2000_6);

            BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("钻石不足，请购买！");
        }else{
            
            // On a paid revive, time runs again, the cost is taken and logged, the player gets
            // control back at full HP in the Idle state, and both revive panels close.
            GameingCacheController.Instance.gameDataMemory.resurgenceCount++;
            Time.timeScale = 1;
            GameBean.player_diamond-=cost;
            TalkingDataControl.onReborn("复活花费钻石："+cost);
            BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("满血复活花费"+cost+" 钻石！");
            GameingController.Instance.PlayerControllerMemory.enabled=true;
            p_resurgence.SetActive(false);
            p_resurgence_huodong.SetActive(false);
            GameingCacheController.Instance.gameDataMemory.bearCurHP = GameingCacheController.Instance.gameDataMemory.bearMaxHP;
            GameingController.Instance.PlayerControllerMemory.setPlayerState(MyBear.ActionState.Idle);
            UpdateHp();
            if(UIActivity.isPlayZBS){
                UIActivity.isPlayStart = true;
                UIActivity.Instance.rebornNum ++;
                // In isPlayZBS mode the bear is placed 1.5 units above the third-from-last entry
                // of CreateFutai's itemList, so that list needs at least three entries.
                GameingController.Instance.PlayerControllerMemory.transform.position = CreateFutai.instance.itemList[CreateFutai.instance.itemList.Count-3].position+Vector3.up*1.5f;
            }
        }
    }

    /// <summary>
    /// 失败
    /// </summary>
    public void GameOver()
    {
        // In isPlayZBS mode, failure uploads zbs_scores and opens the failed panel directly,
        // returning before the normal game-over panel and its analytics.
        if(UIActivity.isPlayZBS){
            Time.timeScale =1;
            p_resurgence_huodong.SetActive(false);
            p_resurgence.SetActive(false);
            MySeverData.Instance().http_getNewScore(""+zbs_scores,"cheat");
            MarketingController.Instance.OpenFailedPanel();
            ItemSceneController.Instance.isFollow = false;
            return;
        }
        GetGoldControl.instance.open();
        Time.timeScale = 1;
        GameingController.Instance.PlayerControllerMemory.Rest();
        p_resurgence.SetActive(false);
        p_gameOver.SetActive(true);

        result1.gameObject.SetActive(false);
        result2.gameObject.SetActive(false);
        // result1 appears only when the selected character's stored level is exactly 9, shown to
        // the player as 10; any other level shows result2.
        if (GameBean.player_Lv[GameBean.player_selectPlayerID] == 9)
        {
            result1.gameObject.SetActive(true);
        }
        else
        {
            result2.gameObject.SetActive(true);
        }


        // The Failed state set here is what FaildBackLobby checks before it switches characters.
        ProcessController.curUiState = ProcessController.UiState.Failed;
        AudioController.Instance.PlayBackSound(AudioController.Instance.m_ui_gameLoseClip, false);

        gameOverDelay();
        
    }
    /// <summary>
    /// Reports the failure as a one-based "chapter_level" key, so zhangIndex 0 and guanIndex 4 give
    /// "1_5", with a time-out or death reason taken from isTimeDead.
    /// </summary>
    private void gameOverDelay()
    {
        MarketingController.Instance.OpenFailedPanel();
        ItemSceneController.Instance.isFollow = false;
        if (isTimeDead)
        {
            TalkingDataControl.onFailed((GameBean.zhangIndex + 1) + "_" + (GameBean.guanIndex + 1), "时间到了");
        }
        else
        {
            TalkingDataControl.onFailed((GameBean.zhangIndex + 1) + "_" + (GameBean.guanIndex + 1), "人物死亡");
        }
    }

    /// <summary>
    /// 回到游戏
    /// </summary>
    public void BackGameButtonClick()
    {
        ChangeSuspended();
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        ProcessController.curUiState = ProcessController.UiState.Gaming;
    }

    /// <summary>
    /// 結束
    /// </summary>
    public void ContinueNextLevelButtonClick()
    {
        menuMapController.isFirstInGame = 2;
        BearMainController.isFirstInGame = 2;

        if (GameBean.zhangIndex < GameData.DATA_Zhang.Count - 1)
        {

        }
        else
        {
            BackLobbyButtonClick();
            return;
        }

        if (GameBean.guanIndex < GameData.DATA_Zhang[GameBean.zhangIndex].Count - 1)
        {
            // Only guanIndex moves here; no level state is written and nothing is saved on this
            // path.
            GameBean.guanIndex++;
        }
        else
        {
            BackLobbyButtonClick();
            return;
        }
        
        Time.timeScale = 1;
        BearMainController.s_bearMainController.AudioControllerMemory.PlayUITouchSound();
        Debug.Log("点击，返回游戏大厅");
        m_gameingProcessMemory.m_gameingControllerMemory.GameEnd();
        EndCurrentProcess();
    }

    /// <summary>
    /// 失敗再玩一次
    /// </summary>
    public void playAgain()
    {
        Debug.Log("重新玩本关");
        menuMapController.isFirstInGame = 2;
        BearMainController.isFirstInGame = 2;
        Time.timeScale = 1;
        BearMainController.s_bearMainController.AudioControllerMemory.PlayUITouchSound();
        Debug.Log("点击，返回游戏大厅");
        m_gameingProcessMemory.m_gameingControllerMemory.GameEnd();
        EndCurrentProcess();
    }


    public void GameSuspended(GameObject btn)
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        ChangeSuspended();
    }

    /// <summary>
    /// Pausing sets Time.timeScale to 0, which also freezes the deltaTime-driven fades and counters
    /// in Update; resuming sets it back to 1.
    /// </summary>
    private void ChangeSuspended()
    {
        m_suspended = !m_suspended;
        if (m_suspended)
        {
            ProcessController.curUiState = ProcessController.UiState.Pause;
            m_suspendedText.text = "开始";
            Time.timeScale = 0F;

            suspendedPanel.SetActive(true);
        }
        else
        {
            ProcessController.curUiState = ProcessController.UiState.Gaming;
            m_suspendedText.text = "暂停";
            Time.timeScale = 1F;

            suspendedPanel.SetActive(false);
        }
    }

    private void InitTargetInfo()
    {
        // A new run's challenge stars are hidden until their goal is reached.
        for (int i = 0; i < tianzhanTitlStarSkeAnim.Length; i++)
        {
            tianzhanTitlStarSkeAnim[i].GetComponent<TianzhanStarShowItem>().Start();
        }
    }

    //相应第一次点击弹出targetTipPanel
    internal void PopTargetTipPanel()
    {
    }

    //相应再次点击弹出targetTipPanel
    internal void OpenTargetInfoPanel()
    {
        if (isOpening) return;

        isOpening = true;
        if(isOpen==true)
        {
            m_infoPanel.transform.DOLocalMoveX(-8, 0.5f).SetEase(Ease.OutQuint).OnComplete(() => {
                alreay();
            });
        }
        else
        {
            m_infoPanel.transform.DOLocalMoveX(-150, 0.5f).SetEase(Ease.OutQuint).OnComplete(() => {
                alreay();
            });
        }
        isOpen = !isOpen;
    }

    private void alreay() { isOpening = false; }

    /// <summary>
    /// For each challenge slot, parses the type id (int.Parse throws on text that is not a number)
    /// and builds its text from the template in DATA_TiaoZhan. Types 1 to 3 replace "X" with
    /// current/needed. For example, a score of 120 out of 300 not yet met gives
    /// "&lt;color=#CD2626&gt;120/300&lt;/color&gt;", red, or green once met.
    /// </summary>
    public void UpdateTiaozhanInfo()
    {
        string info=string.Empty;
        for (int i = 0; i < gameCache.gameDataMemory.TiaozhanIdInts.Length; i++)
        {
            tzid = int.Parse(gameCache.gameDataMemory.TiaozhanIdInts[i]);
            switch (tzid)
            {
                case 0:
                    //更新星星的显示状态
                    if (gameCache.PassLevelReched())
                    {
                        // A reached challenge plays its star animation; an unmet one has its star
                        // image set to the empty sprite.
                        tianzhanTitlStarSkeAnim[i].GetComponent<TianzhanStarShowItem>().RechedAnim();
                        info = GameData.DATA_TiaoZhan[tzid].infor;
                    }
                    else
                    {
                        m_star[i].sprite = m_nullStar;
                        info =  GameData.DATA_TiaoZhan[tzid].infor;
                    }
                    break;
                case 1:
                    //更新星星的显示状态
                    if (gameCache.ScoreReched())
                    {
                        tianzhanTitlStarSkeAnim[i].GetComponent<TianzhanStarShowItem>().RechedAnim();
                        // The closing color tag is added after Replace, at the end of the whole
                        // line, so the colored run goes from X to the end of the template.
                        info = GameData.DATA_TiaoZhan[tzid].infor.Replace("X", "<color=#66CD00>" + gameCache.gameDataMemory.CurScore + "/" + gameCache.gameDataMemory.NeedScore) + "</color>";
                    }
                    else
                    {
                        m_star[i].sprite = m_nullStar;
                        info = GameData.DATA_TiaoZhan[tzid].infor.Replace("X", "<color=#CD2626>" + gameCache.gameDataMemory.CurScore + "/" + gameCache.gameDataMemory.NeedScore) + "</color>";
                    }
                    break;
                case 2:
                    //更新星星的显示状态
                    if (gameCache.GemReched())
                    {
                        tianzhanTitlStarSkeAnim[i].GetComponent<TianzhanStarShowItem>().RechedAnim();
                        info = GameData.DATA_TiaoZhan[tzid].infor.Replace("X", "<color=#66CD00>" + gameCache.gameDataMemory.CurGem + "/" + gameCache.gameDataMemory.NeedGem) + "</color>";
                    }
                    else
                    {
                        m_star[i].sprite = m_nullStar;
                        info = GameData.DATA_TiaoZhan[tzid].infor.Replace("X", "<color=#CD2626>" + gameCache.gameDataMemory.CurGem + "/" + gameCache.gameDataMemory.NeedGem) + "</color>";
                    }
                    break;
                case 3:
                    //更新星星的显示状态
                    if (gameCache.KillEnemyNumReched())
                    {
                        tianzhanTitlStarSkeAnim[i].GetComponent<TianzhanStarShowItem>().RechedAnim();
                        info = GameData.DATA_TiaoZhan[tzid].infor.Replace("X", "<color=#66CD00>" + gameCache.gameDataMemory.CurKillEnemyNum + "/" + gameCache.gameDataMemory.NeedKillEnemyNum) + "</color>";
                    }
                    else
                    {
                        m_star[i].sprite = m_nullStar;
                        info = GameData.DATA_TiaoZhan[tzid].infor.Replace("X", "<color=#CD2626>" + gameCache.gameDataMemory.CurKillEnemyNum + "/" + gameCache.gameDataMemory.NeedKillEnemyNum) + "</color>";
                    }
                    break;
                case 4:
                    //更新星星的显示状态
                    if (gameCache.KillBossReched())
                    {
                        tianzhanTitlStarSkeAnim[i].GetComponent<TianzhanStarShowItem>().RechedAnim();
                        info = GameData.DATA_TiaoZhan[tzid].infor;
                    }
                    else
                    {
                        m_star[i].sprite = m_nullStar;
                        info = GameData.DATA_TiaoZhan[tzid].infor;
                    }
                    break;
              default:
                  break;
            }
            m_info[i].text = info;
        }
    }

    /// <summary>
    /// Resets the star count, the counter and runState to -1 before Start scores the challenges,
    /// and puts the pet-bonus label at y -265, below the -177 that RunNum later slides it to.
    /// </summary>
    internal void OpenSucceedPanel()
    {
        GetGoldControl.instance.open();
        LoadingUiController.Instance.gamingBackId = 1;

        ProcessController.curUiState = ProcessController.UiState.Succeed;

        TalkingDataControl.onCompleted((GameBean.zhangIndex + 1) + "_" + (GameBean.guanIndex + 1));

        m_succeedPanel.SetActive(true);
        isRechedNum = 0;
        timerNum = 0;
        runState = -1;
        SetSucceedPanelState(SucceedState.Start);

        m_petPlus.rectTransform.anchoredPosition3D = new Vector3(0, -265, 0);
    }

    /// <summary>
    /// Every state change, None included, turns off player control, hides the back and again
    /// buttons and the skip marker, clears LuckPanelIsOpen and refills the reward labels and icons.
    /// </summary>
    private void SetSucceedPanelState(SucceedState state)
    {
        
        m_gameingProcess.m_gameingControllerMemory.PlayerControllerMemory.m_isController = false;
        curSucceedState = state;
        BackImage.gameObject.SetActive(false);
        AginImage.gameObject.SetActive(false);
        I_clickRunNumEnd.gameObject.SetActive(false);
        LuckPanelIsOpen = false;
            for (int i = 0; i < SucceedImage.Length; i++)
            {
                // Slot 3 is the level's main award; its sprite is set from awardType[0] at the end
                // of the Start case.
                if (i == 3)
                {
                    continue;
                }
                SucceedImage[i].transform.GetChild(0).GetComponent<Text>().text = "X" + GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].tzAwardNum[i];
                SucceedImage[i].GetComponent<Image>().sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.TypeSprites[int.Parse(GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].tzAwardType[i])];

            }
        switch (curSucceedState)
        {
            case SucceedState.None:
                break;
            case SucceedState.Start:
                timer = 0;
                PlayTitleAnim(TitleAnimState.action_0, false);
                starAnim.gameObject.SetActive(false);
                // Clears the reward icons of both outcomes for each index of FaildImages; the
                // challenge loop then turns on the right one for each slot.
                for (int i = 0; i < FaildImages.Length; i++)
                {
                    SucceedImage[i].gameObject.SetActive(false);
                    FaildImages[i].gameObject.SetActive(false);
                }
                string reached = string.Empty;
                for (int i = 0; i < gameCache.gameDataMemory.TiaozhanIdInts.Length; i++)
                {
                    tzid = int.Parse(gameCache.gameDataMemory.TiaozhanIdInts[i]);
                    int num = int.Parse(GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].tzAwardNum[i]);
                    int type = int.Parse(GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].tzAwardType[i]);
                    FaildImages[i].sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.TypeSprites[type];
                    switch (tzid)
                    {
                        case 0:
                            //通过成功
                            FaildTexts[i].text = "X" + num;
                            // Each challenge type sets the star sprite, the reward icon and text
                            // of its outcome, and isReched[i]; only reached ones raise
                            // isRechedNum.
                            if (gameCache.PassLevelReched())
                            {
                                succeedStar[i].sprite = m_fullStar;
                                isRechedNum++;
                                reached = GameData.DATA_TiaoZhan[tzid].infor;
                                SucceedImage[i].gameObject.SetActive(true);
                                FaildImages[i].gameObject.SetActive(false);
                                succeedDesc[i].gameObject.SetActive(true);
                                FaildDesc[i].gameObject.SetActive(false);
                                isReched[i] = true;
                            }
                            else
                            {
                                succeedStar[i].sprite = m_nullStar;
                                reached = GameData.DATA_TiaoZhan[tzid].infor;
                                SucceedImage[i].gameObject.SetActive(false);
                                FaildImages[i].gameObject.SetActive(true);
                                succeedDesc[i].gameObject.SetActive(false);
                                FaildDesc[i].gameObject.SetActive(true);
                                isReched[i] = false;
                            }
                            break;
                        case 1:
                            //分数达成
                            FaildTexts[i].text = "X" + num;
                            if (gameCache.ScoreReched())
                            {
                                succeedStar[i].sprite = m_fullStar;
                                reached = GameData.DATA_TiaoZhan[tzid].infor.Replace("X", gameCache.gameDataMemory.CurScore + "/" + gameCache.gameDataMemory.NeedScore);
                                isRechedNum++;
                                SucceedImage[i].gameObject.SetActive(true);
                                FaildImages[i].gameObject.SetActive(false);
                                succeedDesc[i].gameObject.SetActive(true);
                                FaildDesc[i].gameObject.SetActive(false);
                                isReched[i] = true;
                            }
                            else
                            {
                                succeedStar[i].sprite = m_nullStar;
                                reached = GameData.DATA_TiaoZhan[tzid].infor.Replace("X", gameCache.gameDataMemory.CurScore + "/" + gameCache.gameDataMemory.NeedScore);
                                SucceedImage[i].gameObject.SetActive(false);
                                FaildImages[i].gameObject.SetActive(true);
                                succeedDesc[i].gameObject.SetActive(false);
                                FaildDesc[i].gameObject.SetActive(true);
                                isReched[i] = false;
                            }

                            break;
                        case 2:
                            //获得金币成功
                            FaildTexts[i].text = "X" + num;
                            if (gameCache.GemReched())
                            {
                                succeedStar[i].sprite = m_fullStar;
                                reached = GameData.DATA_TiaoZhan[tzid].infor.Replace("X", gameCache.gameDataMemory.CurGem + "/" + gameCache.gameDataMemory.NeedGem);
                                isRechedNum++;
                                SucceedImage[i].gameObject.SetActive(true);
                                FaildImages[i].gameObject.SetActive(false);
                                succeedDesc[i].gameObject.SetActive(true);
                                FaildDesc[i].gameObject.SetActive(false);
                                isReched[i] = true;
                            }
                            else
                            {
                                succeedStar[i].sprite = m_nullStar;
                                reached = GameData.DATA_TiaoZhan[tzid].infor.Replace("X", gameCache.gameDataMemory.CurGem + "/" + gameCache.gameDataMemory.NeedGem);
                                SucceedImage[i].gameObject.SetActive(false);
                                FaildImages[i].gameObject.SetActive(true);
                                succeedDesc[i].gameObject.SetActive(false);
                                FaildDesc[i].gameObject.SetActive(true);
                                isReched[i] = false;
                            }
                            break;
                        case 3:
                            //杀死敌人数成功
                            FaildTexts[i].text = "X" + num;
                            if (gameCache.KillEnemyNumReched())
                            {
                                succeedStar[i].sprite = m_fullStar;
                                reached = GameData.DATA_TiaoZhan[tzid].infor.Replace("X", gameCache.gameDataMemory.CurKillEnemyNum + "/" + gameCache.gameDataMemory.NeedKillEnemyNum);
                                isRechedNum++;
                                SucceedImage[i].gameObject.SetActive(true);
                                FaildImages[i].gameObject.SetActive(false);
                                succeedDesc[i].gameObject.SetActive(true);
                                FaildDesc[i].gameObject.SetActive(false);
                                isReched[i] = true;
                            }
                            else
                            {
                                succeedStar[i].sprite = m_nullStar;
                                reached = GameData.DATA_TiaoZhan[tzid].infor.Replace("X", gameCache.gameDataMemory.CurKillEnemyNum + "/" + gameCache.gameDataMemory.NeedKillEnemyNum);
                                SucceedImage[i].gameObject.SetActive(false);
                                FaildImages[i].gameObject.SetActive(true);
                                succeedDesc[i].gameObject.SetActive(false);
                                FaildDesc[i].gameObject.SetActive(true);
                                isReched[i] = false;
                            }
                            break;
                        case 4:
                            //击杀boss成功
                            FaildTexts[i].text = "X" + num;
                            if (gameCache.KillBossReched())
                            {
                                succeedStar[i].sprite = m_fullStar;
                                reached = GameData.DATA_TiaoZhan[tzid].infor.Replace("X", gameCache.gameDataMemory.CurKillEnemyNum + "/" + gameCache.gameDataMemory.NeedKillEnemyNum);
                                isRechedNum++;
                                SucceedImage[i].gameObject.SetActive(true);
                                FaildImages[i].gameObject.SetActive(false);
                                succeedDesc[i].gameObject.SetActive(true);
                                FaildDesc[i].gameObject.SetActive(false);
                                isReched[i] = true;
                            }
                            else
                            {
                                succeedStar[i].sprite = m_nullStar;
                                reached = GameData.DATA_TiaoZhan[tzid].infor.Replace("X", gameCache.gameDataMemory.CurKillEnemyNum + "/" + gameCache.gameDataMemory.NeedKillEnemyNum);
                                SucceedImage[i].gameObject.SetActive(false);
                                FaildImages[i].gameObject.SetActive(true);
                                succeedDesc[i].gameObject.SetActive(false);
                                FaildDesc[i].gameObject.SetActive(true);
                                isReched[i] = false;
                            }
                            break;
                      default:
                          break;
                    }

                    succeedDesc[i].text = reached;
                    FaildDesc[i].text = reached;
                }
                // Rewards are granted here, once, when Start is entered, before any animation
                // plays.
                for (int i = 0; i < isReched.Length; i++)
                {
                    if (isReched[i])
                    {
                        GameDataController.s_gameDataController.RwardWithTypeID(int.Parse(GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].tzAwardType[i]), int.Parse(GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].tzAwardNum[i]), true);
                    }
                }

                // The cache's GameEnd runs only after every challenge check and reward grant has
                // read it; targetNum then takes the cached score as the first count-up target.
                gameCache.GameEnd();
                succeedDesc[4].text = "0";
                targetNum = GameingCacheController.Instance.gameDataMemory.CurScore;
                int index = int.Parse(GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].awardType[0]);
                SucceedImage[3].sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.TypeSprites[index];
                break;
            // End starts the count-up and plays the looping title and the star animation;
            // SucceedRun moves to None on the next frame.
            case SucceedState.End:
                isTimerNum = true;
                PlayTitleAnim(TitleAnimState.action_1, true);
                starAnim.gameObject.SetActive(true);
                PlayStarAnim(StarAnimState.action_0, false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Called each frame from Update. Start waits more than 1.5 s of scaled time, and End lasts one
    /// frame before it sets isOpen to false and moves to None.
    /// </summary>
    private void SucceedRun()
    {
        switch (curSucceedState)
        {
            case SucceedState.None:
                break;
            case SucceedState.Start:
                timer += Time.deltaTime;
                if (timer > 1.5f)
                {
                    SetSucceedPanelState(SucceedState.End);
                }
                break;
            case SucceedState.End:
                isOpen = false;
                SetSucceedPanelState(SucceedState.None);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The animation name comes from the star count: n stars play "action_(n-1)", so 3 stars give
    /// "action_2" and 0 or 1 star both play "action_0".
    /// </summary>
    private void PlayStarAnim(StarAnimState state, bool isLoop)
    {
        string name=string.Empty;
        if(isRechedNum==0)
        {
            name = "action_0";
        }

        if(isRechedNum>0)
        {
            name="action_"+(isRechedNum - 1);
        }

        starAnim.AnimationName = name;
        starAnim.loop = isLoop;

        starAnim.Reset();
      

        // A handler is added on every call, and every Spine event from starAnim plays the star-hit
        // sound.
        starAnim.state.Event+=delegate(Spine.AnimationState animationState,int index,Spine.Event @event) {
            Debug.LogError("播放关卡机打音效");
            AudioController.Instance.PlayBearSound(AudioController.Instance.m_ui_starHitClip, false);
        };
    }

    private void PlayTitleAnim(TitleAnimState state, bool isloop)
    {
        titleAnim.AnimationName = state.ToString();
        titleAnim.loop = isloop;
        titleAnim.Reset();
    }

    public void ShowDebugText()
    {
        isShowDebug = !isShowDebug;
        DebugText.gameObject.SetActive(isShowDebug);
    }
    /// <summary>
    /// Counts the success score up by 50 per scaled second, so a target of 300 takes about 6 s. The
    /// skip marker shows once the count reaches 20.
    /// </summary>
    private void RunNum()
    {
        if(isShowDebug)
        {
            DebugText.text ="isTimerNum: "+
                isTimerNum
                + "\ntimerNum: "
                + timerNum +
                "\ncurSucceedState: "
                + curSucceedState.ToString() +
                 "\n";
            
        }
        if (isTimerNum)
        {
            
            if (timerNum >= 20)
            {
                I_clickRunNumEnd.gameObject.SetActive(true);
            }

            
            timerNum += Time.deltaTime*50f;
            // On passing the target the count is clamped and stopped. The first finish slides the
            // pet label up over 0.5 s and then PetPlusDesc restarts counting toward the bonus
            // value; the second finish calls RunNumEnd.
            if (timerNum > targetNum)
            {
                timerNum = targetNum;
                isTimerNum = false;
                runState++;
                if (runState == 0)
                {
                    m_petPlus.rectTransform.DOAnchorPos3D(new Vector3(0, -177, 0), 0.5f).OnComplete(() =>
                    {
                        PetPlusDesc();
                    });
                }
                if(runState==1)
                {
                    
                    Debug.Log("计算结束");
                    RunNumEnd();
                }
                
            }
            
            else
            {
                runScaleTimer += Time.deltaTime;
                if(runScaleTimer > runScaleTimerMAx)
                {
                    succeedDesc[4].transform.localScale = tarScale;
                    
                    runScaleTimer = 0;
                }
                else
                {
                    succeedDesc[4].transform.localScale = originScale;
                    
                }
                succeedDesc[4].text = "" + (int)timerNum;
            }
        }
    }

    /// <summary>
    /// Jumps to the final bonus score and opens the lucky draw, and the LuckPanelIsOpen guard makes
    /// sure that happens once. The target is computed again from the cached score, not from
    /// targetNum, so the bonus is never applied twice: a score of 1000 with skill value 20 gives
    /// (int)(1000 × 1.2) = 1200.
    /// </summary>
    public void RunNumEnd()
    {
        if (LuckPanelIsOpen == true)
        {
            return;
        }
        LuckPanelIsOpen = true;

        if(dataPet==null)
        {
            dataPet = GameData.DATA_PetBase[GameBean.player_selectPetID].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID]];
        }
        isTimerNum = false;
        m_petPlus.rectTransform.anchoredPosition3D = new Vector3(0, -177, 0);
        targetNum = (int)(GameingCacheController.Instance.gameDataMemory.CurScore * (dataPet.skillValues[0] * 0.01f + 1));
        m_petPlus.text = "宠物加成:  <color=#ffea00>" + dataPet.skillValues[0] + "</color>%";
        succeedDesc[4].text = "" + targetNum;

        LuckyDrawUiController.Instance.Open();
    }

    /// <summary>
    /// Multiplies the current target by the pet bonus and restarts counting from where timerNum
    /// stopped, so 1000 with a 20 percent bonus continues from 1000 up to 1200.
    /// </summary>
    private void PetPlusDesc()
    {
        if (dataPet == null)
        {
            dataPet = GameData.DATA_PetBase[GameBean.player_selectPetID].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID]];
        }
        float plustargetNum = (dataPet.skillValues[0] * 0.01f + 1) * targetNum;
        m_petPlus.text = "宠物加成:  <color=#ffea00>" + dataPet.skillValues[0] + "</color>%";
        targetNum = (int)plustargetNum;
        isTimerNum = true;
    }

    internal void PlayAddHPEffect(float _value)
    {
    }

    /// <summary>
    /// Sounds
    /// </summary>
    public void InitSoundBtn()
    {
        if (AudioController.Instance.m_isMusic)
        {
            SoundButton.GetComponent<Image>().sprite = openSound;
        }
        else
        {
            SoundButton.GetComponent<Image>().sprite = closeSound;
        }
    }

    /// <summary>
    /// Calls both audio setters and then redraws the icon from the music flag.
    /// </summary>
    public void SetAudioSound()
    {
        AudioController.Instance.SetMusic();
        AudioController.Instance.SetSound();

        InitSoundBtn();
    }

    /// <summary>
    /// Shows the challenge result with the server's score and rank, plays "action_2" once, and on
    /// its End event switches to a looping "action_3"; each call adds one more End handler.
    /// </summary>
    public void openTiaozhanEnd(){
        p_tiaozhan.SetActive(true);
        t_scores_1.text = MySeverData.uds_currentScore;
        t_mRank.text = MySeverData.uds_myRank;
        sp_tiaozhan.AnimationName = "action_2";
        sp_tiaozhan.loop = false;
        sp_tiaozhan.Reset();
        sp_tiaozhan.state.End+=delegate(Spine.AnimationState state, int trackIndex) {
            sp_tiaozhan.AnimationName = "action_3";
            sp_tiaozhan.loop = true;
            sp_tiaozhan.Reset();
        };
    }

    /// <summary>
    /// Adds to the field of the static Instance, which may be a different object than the one this
    /// is called on.
    /// </summary>
    public void addScores(int s){
        Instance.zbs_scores+=s;
    }

    /// <summary>
    /// Sends the isPlayZBS score as a string, the same way GameOver does.
    /// </summary>
    public void tryUploadScoreLink(){
        MySeverData.Instance().http_getNewScore(""+zbs_scores,"cheat");
    }

    public void closeP_reTry(){
        p_retry.SetActive(false);
    }
}
