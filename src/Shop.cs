using UnityEngine;

/// <summary>
/// Main shop. openXinshou opens its newcomer (xinshou) pack panel.
/// </summary>
public class Shop : MonoBehaviour
{
    public static Shop Instance;
    public GameObject m_panel;
    public bool isOpen;
    internal int m_xinshouIndex;

    void Awake()
    {
        Instance = this;
    }

    public void openXinshou(int index)
    {
        m_xinshouIndex = index;
        isOpen = true;
        m_panel.SetActive(true);
    }
}
