using UnityEngine;

/// <summary>
/// Lucky draw panel opened after the win panel's score count.
/// </summary>
public class LuckyDrawUiController : MonoBehaviour
{
    public static LuckyDrawUiController Instance;
    public GameObject m_panel;
    public bool isOpen;

    void Awake()
    {
        Instance = this;
    }

    public void Open()
    {
        isOpen = true;
        m_panel.SetActive(true);
    }
}
