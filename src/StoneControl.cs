/*
 * Falling stone trap driven by an integer state in Update. The stone waits at its start, shakes,
 * speeds up along dirVec, rests after hitting Map ground, then rises back. setActivation starts
 * the cycle only from the waiting state, using a DOTween punch whose completion calls startFall.
 * OnTriggerEnter ends the fall on Map contact and damages the player while the stone is waiting,
 * shaking or falling. Pausing only blocks new activations; a fall or rise already under way
 * carries on.
 */
using UnityEngine;
using DG.Tweening;

public class StoneControl : OrganBase {
    public Transform downPostion;                               //目标地点
    private float dropSpeed;                                    //降落速度
    public int m_attack = 10;

    /// <summary>
    /// -1 marks the shake started by setActivation; Update does nothing in that state.
    /// </summary>
    private int state;                                          //当前状态；0：等待下落；1：下落；2：等待时间；3：上升；4：结束状态，不再运动
    private float waitTime;                                     //到达底部时的等待时间
    public float waitTimeMax = 1.0f;                            //到达底部时的等待时间上限

    /// <summary>
    /// Set by setPause and checked only in setActivation.
    /// </summary>
    private bool isPause;                                       //暂停运作

    public void Start()
    {
        InitBase();
        ItemSceneController.Instance.OrganList.Add(this);
    }

    public void Awake()
    {
        tag = "DropOrgan";
        //整个竖向物品
        if (GetComponent<Rigidbody>() == null)
        {
            gameObject.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }

        // initPosition must be captured before any movement, because the rise in state 3 and
        // startFall both return to it.
        initPosition = transform.position;

        // Damage is data att times hpBase, truncated to int, keyed by the stone_ prefix with
        // zhangIndex and guanIndex.
        DataOrgan data = GameData.getOrganData("stone_" + GameBean.zhangIndex + "_" + GameBean.guanIndex);
        m_attack = (int)(data.att * GameData.DATA_Gamebase.hpBase);
    }

    public Vector3 dirVec = Vector3.down;                       //下降方向
    public float speedUp = 1.5f;                                //下降加速度
    private float dropSpeedMax = 100f;                          //下降最大速度
    public float upSpeed = 1.0f;                                //上升速度
    public float shakeTime = 0.3f;                              //摇晃时间
    public Vector3 shakePower = new Vector3(0.3f, 0, 0);        //摇晃幅度
    private Vector3 initPosition = Vector3.zero;                //原始位置

    public void Update()
    {
        switch (state)
        {
            case 0:         //等待下降
                dropSpeed = 0;
                break;
            case 1:         //下降
                // Speed grows by speedUp per frame, not per second, and is capped at dropSpeedMax:
                // with 1.5 and 100 it reaches the cap on the 67th falling frame.
                dropSpeed = dropSpeed + speedUp;
                if (dropSpeed >= dropSpeedMax)
                {
                    dropSpeed = dropSpeedMax;
                }
                transform.position += dirVec * dropSpeed * Time.deltaTime;
                break;
            case 2:         //碰到地面后，等会儿再上升
                dropSpeed = 0;
                // The stone starts rising waitTimeMax seconds after it lands.
                waitTime += Time.deltaTime;
                if (waitTime >= waitTimeMax)
                {
                    state = 3;
                    waitTime = 0;
                }
                break;
            case 3:         //上升重制
                    // MoveTowards lands exactly on initPosition, so the equality check ends the
                    // rise and re-arms the stone.
                    transform.position = Vector3.MoveTowards(transform.position, initPosition, upSpeed * Time.deltaTime);
                    if (transform.position == initPosition)
                    {
                     state = 0;
                 }
                
                break;
            case 4:         //结束状态
                break;
        }
    }

    //激活开始运动
    public override void setActivation()
    {
        if (isPause)
        {
            return;
        }
        // Only a waiting stone starts. State -1 during the shake makes repeated calls do nothing,
        // such as the per-step calls from StoneDeathZoneControl.
        if (state == 0)
        {
            state = -1;
            // Shake in place, then startFall snaps the stone back to its start and begins the fall.
            transform.DOPunchPosition(shakePower, shakeTime, 10, 1, false).SetEase(Ease.Linear).OnComplete(startFall);
        }
    }
    //使其停止
    public override void setDeactivation()
    {
        // Only clears the base-class flag; the state machine keeps running.
        isActivation = false;
    }

    //与地面碰撞后，开始上升
    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Map"))
        {
            // Only a falling stone lands; Map contact while the stone rests or rises is ignored.
            if (state == 1)
            {
                state = 2;
                camShake();
            }
        }
        else if (other.CompareTag("Player"))
        {
            // States -1, 0 and 1 hurt the player; a resting or rising stone does not.
            if (state < 2)
            {
                Attack();       //加伤害
            }
        }
    }

    //暂停时，不恢复运动
    public override void setPlay()
    {
        isPause = false;
    }
    //暂停时关闭运动
    public override void setPause()
    {
        isPause = true;
        setDeactivation();
    }

    //攻击
    private void Attack()
    {
        BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.UnderAttack(m_attack);
    }

    //镜头震动
    private void camShake()
    {
        if (BearMainController.s_bearMainController == null)
        {
            return;
        }
        BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory.shakeCam();
    }

    private void startFall()
    {
        // Snaps the stone back to its start to undo any offset left by the punch tween before it
        // falls.
        transform.position = initPosition;
        state = 1;
    }
}
