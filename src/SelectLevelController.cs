using UnityEngine;

/// <summary>
/// Level select screen. petIndex: the pet to show after the level that unlocks it.
/// </summary>
public class SelectLevelController : MonoBehaviour
{
    public static int petIndex;
}
