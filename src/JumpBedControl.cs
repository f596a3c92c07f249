/*
 * Launches the player from a bounce pad: on contact it plays the pad sound, drops any held box,
 * sets facing from the sign of power.x, optionally moves the player to jumpMove, then puts the
 * player in Jump2_1 with power as both m_velocity and velocity3 and jumpCount reset, sets camera
 * smoothing to 10 and plays the pad animation.
 */
using UnityEngine;

/// <summary>  
/// 弹床控制器  
/// </summary>  
public class JumpBedControl : MonoBehaviour
{
    public bool isStop;
    public bool isControl;
    public Vector2 power = Vector2.zero;
    public bool isJumpMove;
    public Transform jumpMove;
    MyBear player;
    Animation m_animation;
    public void Awake()
    {
        player = GameingController.Instance.PlayerControllerMemory.transform.GetComponent<MyBear>();
        m_animation = gameObject.GetComponent<Animation>();
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            AudioController.Instance.PlayGameSound(AudioController.Instance.JG_tanchuangClip);
            player.DropBox();
            if (isStop == true)
            {
                player.isScriptControl = true;
                player.scriptState = -1;
                player.isJump = true;
            }
            // Checked after isStop, so with both set the player ends up free of script control.
            if (isControl)
            {
                player.isScriptControl = false;
                player.scriptState = 0;
            }
            // A zero power.x leaves facing unchanged.
            if (power.x < 0)
            {
                player.setDir(-1);
            }
            else if (power.x > 0)
            {
                player.setDir(1);
            }
            if (isJumpMove && jumpMove != null)
            {
                player.transform.position = jumpMove.position;
            }
            player.setPlayerState(MyBear.ActionState.Jump2_1);
            player.isJumpBed = true;
            player.m_velocity = power;
            player.velocity3 = power;
            player.jumpCount = 0;
			GameingController.Instance.CameraControllerMemory.setSmoothing(10);

            if (m_animation != null)
            {
                m_animation.Play();
            }
        }
    }
}
