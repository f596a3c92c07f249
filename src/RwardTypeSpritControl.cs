using UnityEngine;

// Icons of the reward types (GameDataController: 0 gold, 1 diamonds, 2.. shop items).
public class RwardTypeSpritControl : MonoBehaviour
{
    public static RwardTypeSpritControl s_rwardTypeSpriiteControl;

    public Sprite[] TypeSprites;

    void Awake()
    {
        s_rwardTypeSpriiteControl = this;
    }
}
