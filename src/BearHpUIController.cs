using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hero's HP as hearts: a heart for each GameData.DATA_Gamebase.hpBase of HP, full or empty.
/// </summary>
public class BearHpUIController : MonoBehaviour
{
    public Image[] m_hearts;
    public Sprite m_fullHeart;
    public Sprite m_emptyHeart;

    // Shows as many hearts as the max HP needs, filled up to the current HP.
    public void Init()
    {
        GameingCacheData data = GameingCacheController.Instance.gameDataMemory;
        int hpPerHeart = GameData.DATA_Gamebase.hpBase;
        int heartNum = ((int)data.bearMaxHP + hpPerHeart - 1) / hpPerHeart;
        for (int i = 0; i < m_hearts.Length; i++)
        {
            m_hearts[i].gameObject.SetActive(i < heartNum);
        }
        SetHpUI((int)data.bearCurHP);
    }

    // A heart is full while any of its HP is left.
    public void SetHpUI(int hp)
    {
        for (int i = 0; i < m_hearts.Length; i++)
        {
            m_hearts[i].sprite = hp > i * GameData.DATA_Gamebase.hpBase ? m_fullHeart : m_emptyHeart;
        }
    }
}
