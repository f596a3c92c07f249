using UnityEngine;

/// <summary>
/// Follow camera: moves toward target plus offset with its smoothing; frames the boss arena while
/// isBossWar; shakes; carries the screen effects.
/// </summary>
public class BearCameraController : MonoBehaviour
{
    //镜头正在看机关 (switch countdowns wait meanwhile)
    public static bool isCamLookOrgan;

    public Transform target;
    //跟随速度
    public float smoothing = 5f;
    private float m_originSmoothing;
    //相对目标的位置
    public Vector3 m_offset = new Vector3(0f, 3f, -25.5f);
    //BOSS战时相对场地的位置 (farther back to see the arena)
    public Vector3 m_bossWarOffset = new Vector3(0f, 3f, -32f);

    public bool isBossWar;
    public bool isLookStoneBall;
    //机关看完后打开(true)或关闭(false)
    public bool isOpenOrgan;
    //0: framing the boss arena, 1: back to the hero (set on leaving the arena)
    public int lookState;

    //震动
    public float m_shakeTimeMax = 0.3f;
    public float m_shakePower = 0.3f;
    private float m_shakeTime;
    private Vector3 m_shakeOffset;

    public BearEffectPlay m_bearEffectPlay = new BearEffectPlay();

    void Awake()
    {
        m_originSmoothing = smoothing;
    }

    void LateUpdate()
    {
        transform.position -= m_shakeOffset;
        // No target: the camera stays (or a tween moves it)
        if (target != null)
        {
            transform.position = Vector3.Lerp(transform.position, TargetPosition(), smoothing * Time.deltaTime);
        }
        m_shakeOffset = Vector3.zero;
        if (m_shakeTime > 0)
        {
            m_shakeTime -= Time.deltaTime;
            m_shakeOffset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * m_shakePower;
        }
        transform.position += m_shakeOffset;
    }

    internal Vector3 TargetPosition()
    {
        return target.position + (isBossWar ? m_bossWarOffset : m_offset);
    }

    //镜头到达目标
    public bool getMoveFinish()
    {
        return target == null || Vector3.Distance(transform.position - m_shakeOffset, TargetPosition()) < 0.2f;
    }

    //看BOSS战场地 (target is the arena's centre)
    public void lookBossWar()
    {
        isBossWar = true;
        lookState = 0;
        isCamLookOrgan = true;
    }

    //开始看机关：停下别的镜头运动，从当前位置跟随新目标
    public void initLookOrgan()
    {
        DG.Tweening.DOTween.Kill(transform, false);
        m_shakeTime = 0;
    }

    public void setSmoothing(float smoothing)
    {
        this.smoothing = smoothing;
    }

    public void resetSmoothing()
    {
        smoothing = m_originSmoothing;
    }

    public void shakeCam()
    {
        m_shakeTime = m_shakeTimeMax;
    }
}
