using UnityEngine;

/// <summary>
/// Loading / level-list screen. gamingBackId and isFaildUpgrade tell it how the level was left
/// (gamingBackId 1: playing or won, 0: lost; isFaildUpgrade 1: go to the upgrade screen).
/// </summary>
public class LoadingUiController : MonoBehaviour
{
    public static LoadingUiController Instance;
    public GameObject m_panel;
    public int gamingBackId;
    public int isFaildUpgrade;

    void Awake()
    {
        Instance = this;
    }

    public void Open()
    {
        m_panel.SetActive(true);
    }
}
