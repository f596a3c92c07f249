/*
 * Sends the player sliding down a slope trigger: entering computes a velocity from the parent's z
 * rotation and speed, writes it to velocity2 and switches the player to the sliding state, and
 * leaving restores idle once the player is inside no slope at all. A static counter shared by all
 * slopes tracks overlapping triggers, so moving from one slope into the next does not end the
 * slide.
 */
using UnityEngine;

/// <summary>  
/// 滑坡控制器  
/// </summary>  
public class HuaPoControl : MonoBehaviour
{
    MyBear player;

    public bool isStop;

    public bool isMoveLeft;
    public float speed = 20.0f;
    Transform parent;
    Vector2 slideVelocity;
    private static int state = 0;

    public void Awake()
    {
        // Every instance's Awake zeroes the shared counter.
        state = 0;
        player = GameingController.Instance.PlayerControllerMemory.transform.GetComponent<MyBear>();
        parent = transform.parent;
    }
    /// <summary>  
    /// 触发后开始下滑  
    /// </summary>  
    /// <param name="other"></param>  
    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {

            logic(player);
            player.DropBox();
            player.isHua = true;
            player.setPlayerState(MyBear.ActionState.Hua);
            state++;
            if (isStop)
            {
                player.isScriptControl = true;
                player.scriptState = -1;

            }
        }
    }
    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Only the last exit ends the slide: enter A (1), enter B (2), exit A (1) keeps
            // sliding, exit B (0) goes idle.
            state -= 1;
            if (state == 0)
            {
                player.setPlayerState(MyBear.ActionState.Idle);
                player.isHua = false;
                player.velocity2.y = 0f;
                // During a jump, script control is left as it was.
                if (player.isJump == false)
                {
                    player.isScriptControl = false;
                    player.scriptState = 0;
                }



            }
        }
    }
    /// <summary>  
    /// 设置移动的方向和速度  
    /// </summary>  
    /// <param name="mybear"></param>  
    private void logic(MyBear mybear)
    {
        // Maps z into [−180, 180); e.g. 330 becomes −30.
        float angle = 0.0f;
        if (parent.rotation.eulerAngles.z < 180)
        {
            angle = parent.rotation.eulerAngles.z;
        }
        else
        {
            angle = parent.rotation.eulerAngles.z - 360;
        }
        // E.g. speed 20 and z 330: x = 20·cos 30° ≈ 17.3 and y = 10, then the 270–360 branch turns
        // y to −10; isMoveLeft would flip both to (−17.3, 10).
        slideVelocity.x = Mathf.Abs(speed * (Mathf.Cos(Mathf.Abs(angle) * Mathf.PI / 180)));
        slideVelocity.y = Mathf.Abs(speed * (Mathf.Sin(Mathf.Abs(angle) * Mathf.PI / 180)));

        if (parent.rotation.eulerAngles.z > 90 && parent.rotation.eulerAngles.z <= 180)
        {
            slideVelocity.x = -slideVelocity.x;
        }
        else if (parent.rotation.eulerAngles.z >= 270 && parent.rotation.eulerAngles.z < 360)
        {
            slideVelocity.y = -slideVelocity.y;
        }
        else if (parent.rotation.eulerAngles.z >= 180 && parent.rotation.eulerAngles.z < 270)
        {
            slideVelocity.x = -slideVelocity.x;
            slideVelocity.y = -slideVelocity.y;
        }

        if (isMoveLeft)
        {
            slideVelocity.x = slideVelocity.x * -1;
            slideVelocity.y = slideVelocity.y * -1;
            player.setDir(-1);
        }
        else
        {
            player.setDir(1);
        }

        mybear.velocity2 = slideVelocity;

    }
}
