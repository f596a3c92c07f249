using UnityEngine;

/// <summary>
/// Gold popup opened when a level is won or lost.
/// </summary>
public class GetGoldControl : MonoBehaviour
{
    public static GetGoldControl instance;
    public GameObject m_panel;
    public bool isOpen;

    void Awake()
    {
        instance = this;
    }

    public void open()
    {
        isOpen = true;
        m_panel.SetActive(true);
    }
}
