using UnityEngine;

/// <summary>
/// Designer constants read by the scene items at Start.
/// </summary>
public class ConstantValueController : MonoBehaviour
{
    //草被碰到时的动画
    public string GrassFlap = "gongjicao";
    //熊的攻击距离
    public float attackDis = 2.5f;
    //草的防御 (one hit breaks it)
    public int grassHP = 1;
}
