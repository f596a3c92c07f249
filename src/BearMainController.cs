using UnityEngine;

/// <summary>
/// On the scene's root: finds or makes the sub-controllers, loads the data and the save, starts the
/// level.
/// </summary>
public class BearMainController : MonoBehaviour
{
    public static BearMainController s_bearMainController;

    //1: 回到关卡列表, 2: 下一关或重玩 (the UI sets it before the process ends)
    public static int isFirstInGame;

    //场景物体的父物体
    public GameObject InitObjParent;
    //关卡模板 (inactive; each start plays a copy)
    public GameObject m_levelPrefab;
    public GameingUIController m_gameingUIController;

    protected GameingController m_gameingController;
    protected GameingCacheController m_gameingCacheController;
    protected AudioController m_audioController;
    protected PromptOptionInfomationController m_promptOptionInfomationController;
    protected SpawnPoolManagerController m_spawnPoolManagerController;
    protected ConstantValueController m_constantValueController;
    protected GameDataController m_gameDataController;
    protected LevelStructController m_levelStructController;
    protected GameingProcess m_gameingProcess;
    protected GameObject m_levelObj;
    protected GameObject m_itemScemeObject;
    //旧关卡删除后再开始 (Destroy takes effect at the frame's end)
    private bool m_isStartLevelAgain;

    internal GameObject ItemScemeObjectMemory
    {
        get { return m_itemScemeObject; }
        set { m_itemScemeObject = value; }
    }

    internal GameingController GameingControllerMemory
    {
        get { return m_gameingController; }
    }

    internal GameingCacheController BearGameCacheControllerMemory
    {
        get { return m_gameingCacheController; }
    }

    internal AudioController AudioControllerMemory
    {
        get { return m_audioController; }
    }

    internal PromptOptionInfomationController PromptOptionInfomationControllerMemory
    {
        get { return m_promptOptionInfomationController; }
    }

    internal SpawnPoolManagerController SpawnPoolManagerControllerMemory
    {
        get { return m_spawnPoolManagerController; }
    }

    internal ConstantValueController ConstantValueControllerMemory
    {
        get { return m_constantValueController; }
    }

    internal GameDataController GameDataControllerMemory
    {
        get { return m_gameDataController; }
    }

    void Awake()
    {
        s_bearMainController = this;
        m_gameingController = GetSubController<GameingController>();
        m_gameingCacheController = GetSubController<GameingCacheController>();
        m_audioController = GetSubController<AudioController>();
        m_promptOptionInfomationController = GetSubController<PromptOptionInfomationController>();
        m_spawnPoolManagerController = GetSubController<SpawnPoolManagerController>();
        m_constantValueController = GetSubController<ConstantValueController>();
        m_gameDataController = GetSubController<GameDataController>();
        if (FindObjectOfType<MyEffect>() == null)
        {
            gameObject.AddComponent<MyEffect>();
        }
        if (InitObjParent == null)
        {
            InitObjParent = new GameObject("InitObjParent");
        }
        if (m_gameingUIController == null)
        {
            m_gameingUIController = FindObjectOfType<GameingUIController>();
        }

        // Tables, then the save (its new-player values follow the tables)
        GameData.Initlization();
        m_gameDataController.Initlization();

        m_levelStructController = new LevelStructController();
        m_levelStructController.Initliazition(this);
    }

    private T GetSubController<T>() where T : Component
    {
        T t = GetComponentInChildren<T>();
        if (t == null)
        {
            t = gameObject.AddComponent<T>();
        }
        return t;
    }

    void Start()
    {
        StartLevel();
    }

    void Update()
    {
        if (m_isStartLevelAgain && m_levelObj == null && m_itemScemeObject == null)
        {
            m_isStartLevelAgain = false;
            StartLevel();
        }
    }

    //开始关卡 (GameBean.zhangIndex / guanIndex)
    public void StartLevel()
    {
        EndLevel(false);
        m_levelObj = Instantiate(m_levelPrefab) as GameObject;
        m_levelObj.transform.parent = InitObjParent.transform;
        m_levelObj.SetActive(true);
        m_gameingProcess = new GameingProcess(this);
    }

    //关卡物体删除; isStartAgain: the level starts again once they are gone
    internal void EndLevel(bool isStartAgain)
    {
        m_isStartLevelAgain = isStartAgain;
        // The hero and the pet may ride a lift of the level: take them out first
        m_gameingController.PlayerControllerMemory.transform.parent = InitObjParent.transform;
        m_gameingController.PenguinControllerMemory.transform.parent = InitObjParent.transform;
        if (m_levelObj != null) Destroy(m_levelObj);
        // The item scene puts itself under InitObjParent, out of the level object
        if (m_itemScemeObject != null && m_itemScemeObject != m_levelObj) Destroy(m_itemScemeObject);
    }

    //打开加载/关卡列表界面
    public void InitLoadingUI()
    {
        LoadingUiController.Instance.Open();
    }
}
