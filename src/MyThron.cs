/*
 * Base for box organs. It holds the current BoxState and the drop force and velocity, and leaves
 * SetBoxState, trigger handling and Die as empty virtual hooks for subclasses to fill.
 */
using UnityEngine;

public class MyThron : OrganBase
{
    public enum BoxState
    {
        None,           //无状态
        SetPlayer,      //附着在玩家身上
        ReadyOption,    //手长出来准备操作
        Push,           //操作
        Raise,          //抬起
        RaiseIdle,      //抬起后自由移动
        IdleThrow,      //原地丢出
        RunThrow,       //跑操时丢出
        Drop,           //箱子掉落
    }
    public BoxState curState = BoxState.None;

    public Vector3 m_dropForce;
    public Vector3 m_velocity = Vector3.zero;

    public virtual void SetBoxState(BoxState state) { }
    public virtual void OnTriggerEnterBase(Collider other) { }


    public virtual void Die() { }
}
