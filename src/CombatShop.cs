using UnityEngine;

/// <summary>
/// In-level quick shop, opened for an item the player has none of.
/// propBtn: the item buttons (PropButton) of the combat UI.
/// </summary>
public class CombatShop : MonoBehaviour
{
    public static CombatShop Instance;
    public GameObject[] propBtn;
    public GameObject m_shopPanel;
    internal int m_propType = -1;

    void Awake()
    {
        Instance = this;
    }

    public void OpenPropShiop(int type)
    {
        m_propType = type;
        m_shopPanel.SetActive(true);
    }
}
