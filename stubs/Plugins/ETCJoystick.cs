// Stand-in for the EasyTouch Controls virtual joystick: the host sets the horizontal axis value.
using UnityEngine;

public class ETCJoystick : MonoBehaviour
{
    public ETCAxis axisX = new ETCAxis();
}

public class ETCAxis
{
    // -1 (left) to 1 (right); 0 when the stick is let go.
    public float axisValue;
}
