/*
 * Drives a follower pet whose CharacterController stays near a target transform through a small
 * state machine. Initlization stores the game controller and runs AwakeBase, and from then on
 * Update calls UpdateBase every frame. UpdateBase lets actBase choose a state and a velocity, then
 * adds gravity and moves the controller along x and y only. actBase compares the point transform
 * with target to pick an idle variant, Run or Fly, and teleports the pet beside the target when it
 * is too far away. setStateBase changes the state, toggles flyItem and cross-fades the matching
 * clip.
 */
using UnityEngine;

public class MyPet : MonoBehaviour
{

    //状态名称
    public enum StateName {
        Idle, Idle0, Idle2, Idle3, Run, Fly, JumpDown,
        SkillAnim,      //释放技能状态
    }
    //属性
    internal GameingController m_gameingController;
    public CharacterController m_character;
    public CharacterController mPlayer_character;
    /// <summary>
    /// Starts at Idle. setStateBase ignores a request for the state already set, so no Idle clip is
    /// cross-faded until the state first changes.
    /// </summary>
    public StateName state = StateName.Idle;
    /// <summary>
    /// Prefix of every clip name: a clip is named petname plus the StateName text, e.g.
    /// Penguin_Run, and each one must exist on m_animation.
    /// </summary>
    public string petname = "Penguin_";
    public Animation m_animation;
    /// <summary>
    /// actBase zeroes this every frame, so gravity never builds up across frames: with gravity 120
    /// at 60 fps each frame adds about -2 to y, which moves the pet down about 0.033.
    /// </summary>
    private Vector2 velocity = Vector2.zero;
    /// <summary>
    /// Fly sets this to 0, and only some Fly branches set it back to gravityMax.
    /// </summary>
    private float gravity = 120;
    public float gravityMax = 120;
    /// <summary>
    /// Seconds left before Idle switches to a random idle variant. It is drawn between idleTimeMin
    /// and idleTimeMax.
    /// </summary>
    float idleTime = 0;
    /// <summary>
    /// actBase measures every gap as point minus target and steers by its sign, while outPlayerBase
    /// measures from this transform instead.
    /// </summary>
    public Transform target, point;
    public GameObject flyItem;                              //企鹅飞翔

    public float speed = 5;
    public float flyspeed = 5.5f;
    public float walkSpeed = 1;
    public float runSpeed = 10;
    /// <summary>
    /// Once point and target are farther apart than this (3D distance), actBase switches the pet to
    /// Run or Fly.
    /// </summary>
    public float radiusW = 3;
    /// <summary>
    /// When the target is past radiusW, a vertical gap above this sends the pet into Fly instead of
    /// Run.
    /// </summary>
    public float radiusH = 2.5f;

    /// <summary>
    /// Past this distance between this transform and target, outPlayerBase teleports the pet 1 unit
    /// left of target.
    /// </summary>
    private float outRadius = 18;         //企鹅距离人物超出限制大小，直接转场
    public float idleTimeMin = 4;
    public float idleTimeMax = 6;
    /// <summary>
    /// Facing, -1 or 1, set by setDirBase. Fly uses it to push sideways at speed when the pet is
    /// level with the target.
    /// </summary>
    public int dir = 1;

    //动作帧频率
    public float aSpeed_Idle = 1.0f;
    public float aSpeed_Idle0 = 1.0f;
    public float aSpeed_Idle2 = 1.0f;
    public float aSpeed_Idle3 = 1.0f;
    public float aSpeed_Run = 1.0f;
    public float aSpeed_Fly = 1.0f;
    public float aSpeed_JumpDown = 1.0f;

    /// <summary>
    /// While true, actBase zeroes velocity and returns early, so state, facing and the teleport
    /// check all stay frozen.
    /// </summary>
    public bool m_pet1isReleseSkill;

    private Vector3 tempMove = Vector3.zero;

    private float x, y;
    private Ray ray;
    /// <summary>
    /// Map layer mask, filled in AwakeBase and read by SampleHeight's raycast.
    /// </summary>
    private int groundLaskLayer;

    /// <summary>
    /// Gate for all movement: AwakeBase sets it true, and while it is false UpdateBase zeroes
    /// velocity and skips actBase, gravity and the teleport.
    /// </summary>
    public bool isOutPlayer;

    /// <summary>
    /// Must run before the first Update, because UpdateBase reads m_gameingController and AwakeBase
    /// fetches the CharacterController.
    /// </summary>
    public virtual void Initlization(GameingController gameingController)
    {
        m_gameingController = gameingController;
        AwakeBase();
    }

    void Update()
    {
        UpdateBase();
    }

    public virtual void AwakeBase()
    {
        m_character = GetComponent<CharacterController>();

        resetIdleTime();
        initAnimationSpeedBase();
        // Other rigidbodies and controllers stop colliding with the pet's capsule, while the pet's
        // own Move still collides with the world.
        m_character.detectCollisions = false;
        gameObject.layer = TagLayerManager.Layer_Pet;
        gameObject.tag = "Pet";
        groundLaskLayer = LayerMask.GetMask("Map");
        isOutPlayer = true;
    }
    public virtual void initAnimationSpeedBase()
    {
        // Each call indexes m_animation by petname plus the state name, so all seven clips must
        // exist when AwakeBase runs.
        setAnimationSpeedBase(StateName.Idle, aSpeed_Idle);
        setAnimationSpeedBase(StateName.Idle0, aSpeed_Idle0);
        setAnimationSpeedBase(StateName.Idle2, aSpeed_Idle2);
        setAnimationSpeedBase(StateName.Idle3, aSpeed_Idle3);
        setAnimationSpeedBase(StateName.Run, aSpeed_Run);
        setAnimationSpeedBase(StateName.Fly, aSpeed_Fly);
        setAnimationSpeedBase(StateName.JumpDown, aSpeed_JumpDown);
    }
    public virtual void resetIdleTime()
    {
        // Float Random.Range includes both ends, e.g. 4 and 6 give any wait from 4 to 6 seconds.
        idleTime = Random.Range(idleTimeMin, idleTimeMax);
    }
    public virtual void UpdateBase()
    {
        if (!isOutPlayer)
        {
            velocity = Vector2.zero;
            return;
        }
        actBase();
        // No gravity while the player is in PiaoFu or Piao.
        if (m_gameingController.PlayerControllerMemory.state != MyBear.ActionState.PiaoFu &&
                m_gameingController.PlayerControllerMemory.state != MyBear.ActionState.Piao)
        {
            velocity.y -= gravity * Time.deltaTime;
        }
       
        // z stays 0, keeping the pet on the 2D plane. Move takes a displacement, hence the second
        // multiply by deltaTime.
        tempMove.Set(velocity.x, velocity.y, 0);
        m_character.Move(tempMove * Time.deltaTime);
        if (m_character.isGrounded)
        {
            velocity.y = -gravity * Time.deltaTime;
        }
    }
    public virtual void actBase()
    {
        // Skill lock: no state change, steering or teleport happens while it is set, but
        // UpdateBase still applies gravity.
        if (m_pet1isReleseSkill)
        {
            velocity = Vector2.zero;
            return;
        }
        velocity = Vector2.zero;
        if (x != 0)
        {
            setDirBase((int)Mathf.Sign(x));
            velocity.x = Mathf.Abs(x) > 0.6f ? runSpeed : walkSpeed;
            velocity.x *= Mathf.Sign(x);
        }

        //和点的距离大于半径
        if (Vector3.Distance(point.position, target.position) > radiusW)
        {
            if (Mathf.Abs((target.position.y - point.position.y)) > radiusH)
            {
                setStateBase(StateName.Fly);
            }
            else if (m_character.isGrounded)
            {
                setStateBase(StateName.Run);
            }
        }
        switch (state)
        {
            case StateName.Idle:
                // The countdown runs only in Idle. Choosing a variant below draws a fresh time
                // through setStateBase.
                idleTime -= Time.deltaTime;
                if (idleTime <= 0)
                {
                    // Integer Random.Range excludes the max, so 0, 1 or 2 pick Idle2, Idle3 or
                    // Idle0 with equal odds.
                    int randomNumer = Random.Range(0, 3);
                    switch (randomNumer)
                    {
                        case 0:
                            setStateBase(StateName.Idle2);
                            break;
                        case 1:
                            setStateBase(StateName.Idle3);
                            break;
                        case 2:
                            setStateBase(StateName.Idle0);
                            break;
                        default:
                            setStateBase(StateName.Idle3);
                            break;
                    }
                }
                
                break;
            case StateName.Idle0:
                // Goes back to Idle once m_animation reports that nothing is playing, that is,
                // once the variant clip has ended.
                if (!m_animation.isPlaying)
                {
                    setStateBase(StateName.Idle);
                }
                break;
            case StateName.Idle2:
                if(! m_animation.isPlaying)
                {
                    setStateBase(StateName.Idle);
                }
                break;
            case StateName.Idle3:
                if (!m_animation.isPlaying)
                {
                    setStateBase(StateName.Idle);
                }
                break;
            case StateName.Run:
                // Faces the target by the sign of point.x minus target.x. Equal x leaves the
                // facing unchanged.
                if (point.position.x > target.position.x)
                {
                    setDirBase(-1);
                }
                else if (point.position.x < target.position.x)
                {
                    setDirBase(1);
                }
                // Within 1.5 units horizontally the pet stops and idles. Otherwise it moves toward
                // the target at speed, e.g. point 3 units right of target gives velocity.x =
                // -speed.
                if (Mathf.Abs((point.position.x - target.position.x)) < 1.5f)
                {
                    setStateBase(StateName.Idle);
                }
                else if (point.position.x - target.position.x > 1.5f)
                {
                    velocity.x = -speed;

                }
                else if (point.position.x - target.position.x < 1.5f)
                {
                    velocity.x = speed;
                }
                // isGrounded reflects the previous Move, so walking off a ledge switches to Fly on
                // the next frame.
                if (!m_character.isGrounded)
                {
                    setStateBase(StateName.Fly);
                }
                break;
            case StateName.Fly:
                // Fly turns gravity off. Only the descend branch and the hop branches below
                // restore gravityMax.
                gravity = 0;
                if (point.position.x > target.position.x)
                {
                    setDirBase(-1);
                }
                else if (point.position.x < target.position.x)
                {
                    setDirBase(1);
                }
                // The horizontal dead zone here is 0.5 instead of Run's 1.5. Inside it, velocity.x
                // stays 0.
                if (Mathf.Abs((point.position.x - target.position.x)) < 0.5f)
                {
                }
                else if (point.position.x - target.position.x > 0.5f)
                {
                    velocity.x = -speed;

                }
                else if (point.position.x - target.position.x < 0.5f)
                {
                    velocity.x = speed;
                }

                // Level with the target (within 0.5): SampleHeight counts from 1 unit above the
                // pivot, so a result below 1.2 means Map ground within 0.2 below the pet. In that
                // case, if the player is grounded, gravity is restored and the pet hops up at
                // flyspeed. If the pet is over a gap (up to 999 for no hit) and the player is
                // grounded, it is pushed sideways in its facing direction, replacing the steering
                // above.
                if (Mathf.Abs((point.position.y - target.position.y)) < 0.5f)
                {
                    //到达顶峰
                    if (SampleHeight(transform.position) < 1.2f)
                    {
                        if (mPlayer_character.isGrounded)
                        {
                            gravity = gravityMax;
                            velocity.y = flyspeed;
                        }
                    }
                    else if (mPlayer_character.isGrounded)
                    {
                        velocity.x = speed * dir;
                    }
                }
                else if (point.position.y < target.position.y)
                {
                    // Rising uses flyspeed through Move plus a direct Translate of 1 unit per
                    // second. While the player is in PiaoFu, the player's piaoluofuSpeed replaces
                    // flyspeed, but the Translate still applies.
                    velocity.y = flyspeed;

                    transform.Translate(Vector3.up * Time.deltaTime);

					if (m_gameingController.PlayerControllerMemory.state == MyBear.ActionState.PiaoFu)
					{
						velocity.y = m_gameingController.PlayerControllerMemory.piaoluofuSpeed;						
					}
                }
                else if (point.position.y > target.position.y)
                {
                    // Descending restores gravity, so UpdateBase also subtracts gravity*deltaTime
                    // this frame. During Piao the player's piaoluoSpeed is used instead, and
                    // UpdateBase skips gravity.
                    velocity.y = -flyspeed;
                    gravity = gravityMax;

					if (m_gameingController.PlayerControllerMemory.state == MyBear.ActionState.Piao)
					{
						velocity.y = m_gameingController.PlayerControllerMemory.piaoluoSpeed;						
					}
                }
                if (Mathf.Abs((point.position.x - target.position.x)) < 0.5f)
                {
                    if (Mathf.Abs(point.position.y - target.position.y) < 0.5f)
                    {
                        if (mPlayer_character.isGrounded)
                        {
                            if (point.position.y > target.position.y)
                            {
                                gravity = gravityMax;
                                velocity.y = flyspeed;
                            }
                        }
                    }
                }

                // Touching ground ends Fly by clearing vertical speed and going to Idle. gravity
                // keeps whatever value Fly last set.
                if (m_character.isGrounded)
                {
                    velocity.y = 0;
                    setStateBase(StateName.Idle);
                }
                break;
            case StateName.JumpDown:
                break;
        }
        // The teleport check runs after every state, but not on skill-locked frames.
        outPlayerBase();
    }
    public virtual void setStateBase(StateName state)
    {
        // Repeating the current state does nothing, so calling Fly or Run every frame neither
        // restarts the clip nor redraws idleTime.
        if (this.state == state)
        {
            return;
        }
        this.state = state;
        // flyItem is hidden on every change and shown again only for Fly.
        if (flyItem != null)
        {
            flyItem.SetActive(false);
        }
        switch (state)
        {
            case StateName.Idle:
                break;
            case StateName.Idle0:
                resetIdleTime();
                break;
            case StateName.Idle2:
                resetIdleTime();
                break;
            case StateName.Idle3:
                resetIdleTime();
                break;
            case StateName.Run:

                break;
            case StateName.Fly:
                if (flyItem != null)
                {
                    flyItem.SetActive(true);
                }
                break;
            case StateName.JumpDown:
                break;
        }
        setPlayerAnimationBase(state);
    }
    public virtual void setPlayerAnimationBase(StateName state)
    {
        // Cross-fades over 0.1 s to the clip named petname plus state, e.g. Penguin_Fly.
        m_animation.CrossFade(petname + state, 0.1f);
    }
    public virtual void setAnimationSpeedBase(StateName statename, float speed)
    {
        m_animation[petname + statename + ""].speed = speed;
    }
    public virtual void setDirBase(int d)
    {
        dir = d;
        // The pet faces along world x by turning ±90 degrees about y. Values other than -1 and 1
        // are stored but leave the rotation unchanged.
        if (dir == -1)
        {
            gameObject.transform.rotation = Quaternion.Euler(0, -90, 0);
        }
        else if (dir == 1)
        {
            gameObject.transform.rotation = Quaternion.Euler(0, 90, 0);
        }
    }
    public float SampleHeight(Vector3 point)
    {
        // The cast starts 1 unit above the sample point and reaches 10 units down against Map
        // only, so the result includes that unit: ground 0.1 below the point returns 1.1.
        Vector3 targetPoint = point;
        targetPoint.y += 1;
        ray.origin = targetPoint;
        ray.direction = Vector3.down;
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo, 10, groundLaskLayer))
        {
            Debug.DrawLine(targetPoint, hitInfo.point);
            return hitInfo.distance;
        }
        // 999 means no Map ground within 9 units below the point.
        return 999;
    }

    //企鹅离人物的距离超出范围时，直接转到人物身后
    private void outPlayerBase()
    {
        if (!isOutPlayer)
        {
            return;
        }
        // Measured from this transform, not from point. E.g. with outRadius 18, a target 20 away
        // puts the pet 1 unit left of the target, and the transfer effect plays there.
        if (Vector3.Distance(transform.position, target.position) > outRadius)
        {
            transform.position = target.position + Vector3.left;
            MyEffect.myEffect.show_PetTransfer(transform.position);
        }
    }

    /// <summary>
    /// 允许释放技能动画添加开启状态
    /// </summary>
    public virtual void PetSkillRelese()
    {
        //发现企鹅释放技能时会影响boss的状态
        for (int i = 0; i < GameingController.Instance.CameraControllerMemory.m_bearEffectPlay.petSkill.Length; i++)
        {
            // Hides every petSkill object of the camera's bear effect player before flagging the
            // player as releasing.
            GameingController.Instance.CameraControllerMemory.m_bearEffectPlay.petSkill[i].gameObject.SetActive(false);
        }
        GameingController.Instance.PlayerControllerMemory.isReleseing = true;
    }

    /// <summary>
    /// 释放技能结束状态
    /// </summary>
    public virtual void ReleseSkillEnd()
    {
        // Clears the flag set by PetSkillRelese and puts the pet and the player back on their
        // usual layers.
        GameingController.Instance.PlayerControllerMemory.isReleseing = false;
        MyTools.SetPetLayerMask(TagLayerManager.Layer_Pet);

        MyTools.SetPlayerLayerMask(TagLayerManager.Layer_Player);
    }

    public virtual void Reset()
    {

    }
}
