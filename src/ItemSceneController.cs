/*
 * Runs one scene's items: Awake parents this object under the main init parent, creates the near,
 * far and organ lists, passes this instance to every delegateIniSceneItemEvent listener, and
 * initialises whichever TengWanController, HuagansController and DiaohuanController parents are
 * assigned. Update then refreshes item activation by distance about once per second and moves up
 * to four background layers in parallax with the camera. The near list also serves queries for
 * enemies and gold close to the player, and a call that kills every living enemy in it.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
/// <summary>  
/// Item控制器对象将挂载到指定空物体上  
/// </summary>  
public class ItemSceneController : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable and nulled in OnDestroy, so with two controllers alive it names whichever
    /// was enabled last.
    /// </summary>
    public static ItemSceneController Instance = null;
    public delegate void delegateIniSceneItem(ItemSceneController itemSceneController);
    /// <summary>
    /// Static event raised once from Awake; handlers stay attached until they remove themselves.
    /// </summary>
    public static event delegateIniSceneItem delegateIniSceneItemEvent;
    internal GameingController m_gameingController;
    /// <summary>
    /// Becomes true only after list setup in Awake; Update does nothing before that.
    /// </summary>
    private bool isInit;
    public GameObject birthOfPlace;

    public GameObject m_cameraLeftPoint;
    public GameObject m_cameraRightPoint;

    /// <summary>
    /// Near items are activated by distance from the camera, far items by distance from the player;
    /// see refreshItem.
    /// </summary>
    private List<GameObject> m_sceneNearItemList;

    private List<GameObject> m_sceneFarItemList;
    public List<OrganBase> OrganList;
    /// <summary>
    /// Scratch values reused by refreshItem for every item, so they hold only the last measured
    /// pair.
    /// </summary>
    private float diantce = 0;
    private float timeCount;
    private Vector2 point1;
    private Vector2 point2;
    /// <summary>
    /// Counts are read once before each loop, so items added while a loop runs wait for the next
    /// refresh.
    /// </summary>
    private int m_nearItemListCount;
    private int m_farItemListCount;
    /// <summary>
    /// Exposes the list object that refreshItem and the enemy and gold queries walk; assigning a
    /// new list through the setter changes what all of them see.
    /// </summary>
    internal List<GameObject> SceneNearitemList
    {
        get
        {
            return m_sceneNearItemList;
        }

        set
        {
            m_sceneNearItemList = value;
        }
    }



    internal List<GameObject> SceneFarItemListMemory
    {
        get
        {
            return m_sceneFarItemList;
        }

        set
        {
            m_sceneFarItemList = value;
        }
    }


    public SceneObject m_sceneObject { get; set; }

    internal TengWanController TengwanControllerMemory
    {
        get
        {
            return m_tengwanController;
        }

        set
        {
            m_tengwanController = value;
        }
    }

    internal DiaohuanController DiaohuanControllerMemory
    {
        get
        {
            return m_diaohuanController;
        }

        set
        {
            m_diaohuanController = value;
        }
    }

    internal HuagansController HuagansControllerMemory
    {
        get
        {
            return m_huaganController;
        }

        set
        {
            m_huaganController = value;
        }
    }

    private void OnEnable()
    {
        // Assigned here rather than in Awake, so re-enabling a controller makes it the current
        // Instance again.
        Instance = this;
        Debug.Log("ItemSceneController  注册");
        // The handler added here is removed again in OnDisable (and OnDestroy).
        GameingController.delegateIniSceneObjectEvent += Initlization;
        // When a camera path is assigned it starts hidden and stopped: the first grandchild under
        // each path child is deactivated, and the animator is pointed at the camera controller's
        // transform so that playing it later moves the game camera.
        if (pet4CameraPath != null)
        {
            for (int i = 0; i < pet4CameraPath.transform.childCount; i++)
            {
                if (pet4CameraPath.transform.GetChild(i).childCount > 0)
                {
                    pet4CameraPath.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                }
            }
            pet4CameraPath.gameObject.SetActive(false);
            pet4CameraPath.animationTarget = BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory.transform;
            pet4CameraPath.Stop();
        }
    }
    private void Awake()
    {
        // Reset at scene load: UIActivity.isPlayStart and this controller's isFollow both start
        // false.
        UIActivity.isPlayStart = false;
        isFollow = false;
        Debug.Log("ItemSceneController  初始化");
        // InitObjParent on BearMainController must already exist here.
        transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
        BearMainController.s_bearMainController.ItemScemeObjectMemory = gameObject;
        m_sceneNearItemList = new List<GameObject>();
        m_sceneFarItemList = new List<GameObject>();
        OrganList = new List<OrganBase>();
        isInit = true;
        // The lists were just created empty, so this first pass changes nothing; items added later
        // are handled by the per-second refresh in Update.
        refreshItem();

        // Listeners receive this instance after the lists exist, so they may add to them or to
        // OrganList.
        if (delegateIniSceneItemEvent != null) { delegateIniSceneItemEvent(this); }


        // Each sub-controller is set up only when its parent object is assigned; its Initlization
        // receives this controller as a back reference.
        if (tengwanParent)
        {
            m_tengwanController = tengwanParent.GetComponent<TengWanController>();
            m_tengwanController.Initlization(this);
        }

        if (hauganParent)
        {

            m_huaganController = hauganParent.GetComponent<HuagansController>();
            m_huaganController.Initlization(this);
        }

        if (DiaohuanParent)
        {

            m_diaohuanController = DiaohuanParent.GetComponent<DiaohuanController>();
            m_diaohuanController.Initlization(this);

        }

        // camera3DVector3 is a snapshot of the start position, while the cached transform gives
        // refreshItem the live camera position.
        camera3DVector3 = BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory.transform.position;
        camera3DTransform = BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory.transform;
        bearCam = GameingController.Instance.CameraControllerMemory;

        // Only backPoint[0] is tested, so once the first point is assigned all four entries must
        // be.
        if (backPoint[0])
        {
            lastBackPos1 = backPoint[0].transform.position;
            lastBackPos2 = backPoint[1].transform.position;
            lastBackPos3 = backPoint[2].transform.position;
            lastBackPos4 = backPoint[3].transform.position;
        }
        // Runs after bearCam is cached above, since the first background targets read its
        // position.
        InitBackPos();


    }

    void Initlization(GameingController gameingController)
    {
    }
    private void Update()
    {

        if (!isInit) { return; }

        // Accumulates frame time and refreshes roughly once per second, e.g. about every 60th
        // frame at 60 fps; any excess over 1 s is dropped when timer resets to 0.
        timer += Time.deltaTime;

        if (timer >= 1.0f)
        {
            timer = 0;
            refreshItem();
        }

        // Background layers move every frame, unlike the item refresh.
        RunBackGrounContr();

    }

    private void FixedUpdate()
    {

    }
    /// <summary>按距离刷新场景物体的激活状态</summary>
    public void refreshItem()
    {
        // Near items use XY distance from the camera and are active under 35 units; e.g. camera at
        // (0, 0) and item at (30, 20) gives ≈ 36.1, so it is deactivated. Depth is ignored.
        m_nearItemListCount = m_sceneNearItemList.Count;
        for (int i = 0; i < m_nearItemListCount; i++)
        {
            // Destroyed entries compare equal to null and are skipped in place; the list is not
            // compacted.
            if (m_sceneNearItemList[i] == null) { continue; }

            point1 = new Vector2(camera3DTransform.position.x, camera3DTransform.position.y);
            point2 = new Vector2(m_sceneNearItemList[i].transform.position.x, m_sceneNearItemList[i].transform.position.y);

            diantce = Vector2.Distance(point1, point2);

            if (diantce < 35f)
            {
                m_sceneNearItemList[i].SetActive(true);
            }
            else
            {
                m_sceneNearItemList[i].SetActive(false);
            }
        }
        // Far items use XY distance from the player object with a wider 70-unit radius.
        m_farItemListCount = m_sceneFarItemList.Count;
        for (int j = 0; j < m_farItemListCount; j++)
        {
            point1 = new Vector2(BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position.x, BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position.y);
            point2 = new Vector2(m_sceneFarItemList[j].transform.position.x, m_sceneFarItemList[j].transform.position.y);

            diantce = Vector2.Distance(point1, point2);

            if (diantce < 70f)
            {
                m_sceneFarItemList[j].SetActive(true);
            }
            else
            {
                m_sceneFarItemList[j].SetActive(false);
            }
        }

    }

    /// <summary>
    /// Two passes: collect Enemy-tagged entries of the near list, then keep those within 15 units
    /// of the player in full 3D distance; activation state is not checked, and an empty list comes
    /// back when none qualify.
    /// </summary>
    public List<GameObject> getEnemysInScreen()
    {
        List<GameObject> allEnemys = new List<GameObject>();

        List<GameObject> allInScreenEnemys = new List<GameObject>();
        Vector3 CurPlayerPos = BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position;

        float disC = 0;
        for (int i = 0; i < m_sceneNearItemList.Count; i++)
        {
            if (m_sceneNearItemList[i] == null) { continue; }
            if (m_sceneNearItemList[i].CompareTag("Enemy"))
            {
                allEnemys.Add(m_sceneNearItemList[i]);
            }
        }
        for (int i = 0; i < allEnemys.Count; i++)
        {
            if (allEnemys[i] == null) { continue; }
            disC = Vector3.Distance(allEnemys[i].transform.position, CurPlayerPos);
            if (disC < 15.0f)
            {
                allInScreenEnemys.Add(allEnemys[i]);
            }

        }
        return allInScreenEnemys;
    }

    public List<GameObject> getGoldInScreen()
    {
        List<GameObject> allGolds = new List<GameObject>();

        List<GameObject> allInScreenGolds = new List<GameObject>();
        Vector3 CurPlayerPos = BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position;
        float disC = 0;
        for (int i = 0; i < m_sceneNearItemList.Count; i++)
        {
            if (m_sceneNearItemList[i] == null) { continue; }
            if (m_sceneNearItemList[i].CompareTag("Scene_AddScore"))
            {
                allGolds.Add(m_sceneNearItemList[i]);
            }
        }
       // Pooled gold from GameingController joins the candidates without the tag test; null
       // entries among them are dropped by the distance pass below.
       for (int i = 0; i < GameingController.Instance.GoldPooList.Count; i++)
        {
            allGolds.Add(GameingController.Instance.GoldPooList[i]);
        }
        for (int i = 0; i < allGolds.Count; i++)
        {
            if (allGolds[i] == null) { continue; }
            disC = Vector3.Distance(allGolds[i].transform.position, CurPlayerPos);
            // Gold uses a tighter 9-unit radius than the 15 used for enemies.
            if (disC < 9.0f)
            {
                allInScreenGolds.Add(allGolds[i]);
            }
        }
        return allInScreenGolds;
    }
    /// <summary>
    /// Removing the handler here and again in OnDisable is harmless, since removing a handler that
    /// is not attached leaves the event unchanged.
    /// </summary>
    private void OnDestroy()
    {
        Instance = null;
        GameingController.delegateIniSceneObjectEvent -= Initlization;
    }
    private void OnDisable()
    {
        GameingController.delegateIniSceneObjectEvent -= Initlization;
    }

    /// <summary>
    /// Sends 999 damage to each living Enemy-tagged near item; every such item must carry a MyEnemy
    /// component, and ones with hp at or below 0 are not hit again.
    /// </summary>
    public void setEnemyAllDie()
    {
        for (int i = 0; i < m_sceneNearItemList.Count; i++)
        {
            if (m_sceneNearItemList[i] == null) { continue; }
                if (m_sceneNearItemList[i].CompareTag("Enemy"))
            {
                MyEnemy me = m_sceneNearItemList[i].GetComponent<MyEnemy>();
                if (me.hp >0)
                {
                    me.UnderAttack(999, 999, Vector2.zero, false);
                }
            }
        }
    }


    #region 跳舞关卡
    /// <summary>  
    /// 跳舞关卡  
    /// </summary>  
    public GameObject tengwanParent;
    protected TengWanController m_tengwanController;

    public GameObject DiaohuanParent;
    protected DiaohuanController m_diaohuanController;

    public GameObject hauganParent;
    protected HuagansController m_huaganController;
    #endregion

    public Transform m_shouJiParent;

    public CameraPathBezierAnimator pet4CameraPath;

    public GameObject jiguanParent;

    public Transform enemyParent;

    private float timer;

    #region 放大镜变量

    private Vector3 camera3DVector3;
    private Transform camera3DTransform;
    private BearCameraController bearCam;
    #endregion
    #region 背景动态控制


    [HideInInspector]
    public bool isFollow;
    /// <summary>
    /// Marker objects bounding the background area: Left and Down give the reference point, Right
    /// and Up the far edges used by the gizmo boxes; InitBackPos hides their meshes at runtime.
    /// </summary>
    public Transform Left, Right, Up, Down;
    /// <summary>
    /// The inspector value is overwritten with 9999 on each RunBackGrounContr call.
    /// </summary>
    public float SmoothSpeed1 = 50;
    public float starTransSize = 0.3f;
    /// <summary>
    /// Reference camera position from which parallax is measured, set in InitBackPos.
    /// </summary>
    Vector3 lastCamPos;
    /// <summary>
    /// Per layer, lastBackPos is the layer's start position and tarBackPos the target recomputed
    /// from the camera.
    /// </summary>
    Vector3 lastBackPos1, tarBackPos1;
    Vector3 lastBackPos2, tarBackPos2;
    Vector3 lastBackPos3, tarBackPos3;
    Vector3 lastBackPos4, tarBackPos4;
    bool isFirstFrame;
    /// <summary>
    /// Parallax factor per layer and axis: a layer moves offse times the camera's displacement from
    /// lastCamPos; e.g. offse[0] = (0.5, 0.2) with the camera 10 right and 4 up of the reference
    /// moves layer 0 by (5, 0.8).
    /// </summary>
    public Vector2[] offse = new Vector2[4];
    public Transform[] backPoint = new Transform[4];
    /// <summary>
    /// Edge points of each layer's gizmo box, filled by SetBox.
    /// </summary>
    private Vector3[] backPosX1 = new Vector3[4];
    private Vector3[] backPosX2 = new Vector3[4];
    private Vector3[] backPosY1 = new Vector3[4];
    private Vector3[] backPosY2 = new Vector3[4];
    float forwardDis;
    float UpDis;

    /// <summary>
    /// Both angles are reassigned to 32 and 17.5 inside SetBox before use.
    /// </summary>
    private float SetAngle = 25;
    private float SetAngle2 = 20;
    /// <summary>
    /// Assumed camera depth, used as the reference z and to get each layer's depth behind the
    /// camera in SetBox.
    /// </summary>
    private float cameraPosZ = -25.5f;

    public Vector3 endPos = new Vector3(4, 2, -10);
    /// <summary>
    /// Only the y value is read here, widening the horizontal margin in SetBox.
    /// </summary>
    public Vector3 endRotation = new Vector3(0, -20, 0);
    #endregion

    /// <summary>
    /// Hides the four markers' meshes, takes (Left.x, Down.y) as the camera reference, records each
    /// layer's start position and places each layer on its target at once without smoothing; Up and
    /// Down must be assigned along with Left and Right.
    /// </summary>
    internal void InitBackPos()
    {
        isFirstFrame = true;
        if (backPoint[0])
        {
            if (Left == null || Right == null)
            {
                Debug.LogError("场景中的背景功能的 区域点没挂");
                return;
            }

            Left.gameObject.GetComponent<MeshRenderer>().enabled = false;
            Right.gameObject.GetComponent<MeshRenderer>().enabled = false;
            Up.gameObject.GetComponent<MeshRenderer>().enabled = false;
            Down.gameObject.GetComponent<MeshRenderer>().enabled = false;
            // The reference point is the bottom-left of the area, at the camera's depth.
            lastCamPos.Set(Left.position.x, Down.position.y, cameraPosZ);
            Debug.Log(bearCam.transform.position.x + "////////////" + lastBackPos1.x);
            // Each layer starts from its own point's position, as in Awake.
            lastBackPos1 = backPoint[0].transform.position;
            lastBackPos2 = backPoint[1].transform.position;
            lastBackPos3 = backPoint[2].transform.position;
            lastBackPos4 = backPoint[3].transform.position;
            // Target = start + (camera − reference) × offse on each axis; z keeps the layer's own
            // depth.
            tarBackPos1.Set((bearCam.transform.position.x - lastCamPos.x) * offse[0].x + lastBackPos1.x, (bearCam.transform.position.y - lastCamPos.y) * offse[0].y + lastBackPos1.y, backPoint[0].transform.position.z);
            tarBackPos2.Set((bearCam.transform.position.x - lastCamPos.x) * offse[1].x + lastBackPos2.x, (bearCam.transform.position.y - lastCamPos.y) * offse[1].y + lastBackPos2.y, backPoint[1].transform.position.z);
            tarBackPos3.Set((bearCam.transform.position.x - lastCamPos.x) * offse[2].x + lastBackPos3.x, (bearCam.transform.position.y - lastCamPos.y) * offse[2].y + lastBackPos3.y, backPoint[2].transform.position.z);
            tarBackPos4.Set((bearCam.transform.position.x - lastCamPos.x) * offse[3].x + lastBackPos4.x, (bearCam.transform.position.y - lastCamPos.y) * offse[3].y + lastBackPos4.y, backPoint[3].transform.position.z);
            backPoint[0].transform.position = tarBackPos1;
            backPoint[1].transform.position = tarBackPos2;
            backPoint[2].transform.position = tarBackPos3;
            backPoint[3].transform.position = tarBackPos4;

        }
    }
    public void RunBackGrounContr()
    {
        // A step of 9999 × deltaTime, about 160 units at 60 fps, lets MoveTowards reach the target
        // on nearly every frame, so layers follow the camera without visible easing.
        SmoothSpeed1 = 9999;
        if (Left == null || Right == null)
        {
            return;
        }

        // Targets use the same formula as InitBackPos, always relative to the start positions, so
        // the offset never depends on earlier frames.
        if (backPoint[0])
        {
            tarBackPos1.Set((bearCam.transform.position.x - lastCamPos.x) * offse[0].x + lastBackPos1.x, (bearCam.transform.position.y - lastCamPos.y) * offse[0].y + lastBackPos1.y, backPoint[0].transform.position.z);
            tarBackPos2.Set((bearCam.transform.position.x - lastCamPos.x) * offse[1].x + lastBackPos2.x, (bearCam.transform.position.y - lastCamPos.y) * offse[1].y + lastBackPos2.y, backPoint[1].transform.position.z);
            tarBackPos3.Set((bearCam.transform.position.x - lastCamPos.x) * offse[2].x + lastBackPos3.x, (bearCam.transform.position.y - lastCamPos.y) * offse[2].y + lastBackPos3.y, backPoint[2].transform.position.z);
            tarBackPos4.Set((bearCam.transform.position.x - lastCamPos.x) * offse[3].x + lastBackPos4.x, (bearCam.transform.position.y - lastCamPos.y) * offse[3].y + lastBackPos4.y, backPoint[3].transform.position.z);
            backPoint[0].transform.position = Vector3.MoveTowards(backPoint[0].transform.position, tarBackPos1, Time.deltaTime * SmoothSpeed1);
            backPoint[1].transform.position = Vector3.MoveTowards(backPoint[1].transform.position, tarBackPos2, Time.deltaTime * SmoothSpeed1);
            backPoint[2].transform.position = Vector3.MoveTowards(backPoint[2].transform.position, tarBackPos3, Time.deltaTime * SmoothSpeed1);
            backPoint[3].transform.position = Vector3.MoveTowards(backPoint[3].transform.position, tarBackPos4, Time.deltaTime * SmoothSpeed1);

            isFirstFrame = false;
        }
    }

    /// <summary>
    /// Editor drawing: spheres at the markers, then, once Up and Down exist, one colored box per
    /// layer (red, green, yellow, black) showing the area that layer covers.
    /// </summary>
    public void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        if (Left)
        {
            Gizmos.DrawWireSphere(Left.position, starTransSize);
        }
        if (Right)
        {
            Gizmos.DrawWireSphere(Right.position, starTransSize);
        }
        if (!Up)
        {
            return;
        }
        if (!Down)
        {
            return;
        }
        Gizmos.DrawWireSphere(Up.position, starTransSize);
        Gizmos.DrawWireSphere(Down.position, starTransSize);
        // Area width and height, kept in fields for SetBox.
        forwardDis = Right.position.x - Left.position.x;
        UpDis = Mathf.Abs(Down.position.y - Up.position.y);
        Gizmos.color = Color.red;
        if (backPoint.Length >= 1)
        {
            SetBox(0);
        }
        Gizmos.color = Color.green;
        if (backPoint.Length >= 2)
        {
            SetBox(1);
        }
        Gizmos.color = Color.yellow;
        if (backPoint.Length >= 3)
        {
            SetBox(2);
        }
        Gizmos.color = Color.black;
        if (backPoint.Length >= 4)
        {
            SetBox(3);
        }
    }

    /// <summary>
    /// Reach of a view angle at a given depth: tan(angle in degrees) × Z.
    /// </summary>
    private float GetX(float angle, float Z)
    {
        return Mathf.Tan(angle * Mathf.PI / 180) * (Z);
    }

    /// <summary>
    /// The area shrinks by (1 − offse) on each axis because the layer travels offse of the camera's
    /// motion, and grows on both sides by the view-angle margin at the layer's depth; e.g. layer z
    /// = 10 gives depth 35.5, and with endRotation.y = −20 the angle is 52°, so the margin is tan
    /// 52° × 35.5 ≈ 45.4.
    /// </summary>
    private void SetBox(int index)
    {
        SetAngle = 32;
        SetAngle2 = 17.5f;
        backPosX1[index].Set(Left.position.x - GetX(SetAngle + Mathf.Abs(endRotation.y), Mathf.Abs(cameraPosZ - backPoint[index].position.z)), 0, backPoint[index].position.z);
        backPosX2[index].Set(Left.position.x + forwardDis * (1 - offse[index].x) + GetX(SetAngle + Mathf.Abs(endRotation.y), Mathf.Abs(cameraPosZ - backPoint[index].position.z)), 0, backPoint[index].position.z);
        backPosY1[index].Set(0, Down.position.y - GetX(SetAngle2, Mathf.Abs(cameraPosZ - backPoint[index].position.z)), backPoint[index].position.z);
        backPosY2[index].Set(0, Down.position.y + UpDis * (1 - offse[index].y) + GetX(SetAngle2, Mathf.Abs(cameraPosZ - backPoint[index].position.z)), backPoint[index].position.z);
        // Center is the low edge plus half the extent; the box is 1 unit deep.
        Gizmos.DrawWireCube(new Vector3(backPosX1[index].x + Mathf.Abs((backPosX2[index].x - backPosX1[index].x) / 2), backPosY1[index].y + Mathf.Abs((backPosY2[index].y - backPosY1[index].y) / 2), backPoint[index].position.z), new Vector3(Mathf.Abs(backPosX2[index].x - backPosX1[index].x), Mathf.Abs(backPosY2[index].y - backPosY1[index].y), 1));
    }
    private float GetScreenAngle(int Angle)
    {
        return (Screen.width * Angle) / Screen.height;
    }
}
