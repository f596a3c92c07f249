using UnityEngine;

/// <summary>
/// Event mode (ZBS). isPlayZBS: the level is played as the event; isPlayStart: the event run is on;
/// rebornNum: revives in this run.
/// </summary>
public class UIActivity : MonoBehaviour
{
    public static UIActivity Instance;
    public static bool isPlayZBS;
    public static bool isPlayStart;
    public int rebornNum;

    void Awake()
    {
        Instance = this;
    }
}
