/*
 * A pet skill button. A press releases the pet's skill through GameingController.Instance and
 * schedules its end with Invoke. The button then stays dark until Update has counted the cooldown
 * in game time.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pet skill button: releases the pet's skill for m_petSkill.skillValues[1] seconds and cools down
/// for skillValues[2] seconds (game time).
/// </summary>
public class PetButton : MonoBehaviour
{
    public DataPet m_petSkill;
    public Image m_image;
    public Color m_lightColor = Color.white;
    public Color m_darkColor = new Color(0.5f, 0.5f, 0.5f, 1f);
    internal float m_timer;
    internal float m_duartion;

    void Awake()
    {
        if (m_image == null) m_image = GetComponent<Image>();
    }

    public void StartShoutDown()
    {
        // m_timer and m_duartion both start at 0, so the first press works. After that, presses
        // are ignored until m_timer reaches the cooldown.
        if (m_timer < m_duartion) return;
        GameingController.Instance.PenguinControllerMemory.PetSkillRelese();
        Invoke("ReleseSkillEnd", m_petSkill.skillValues[1]);
        m_timer = 0;
        m_duartion = m_petSkill.skillValues[2];
        m_image.color = m_darkColor;
    }

    private void ReleseSkillEnd()
    {
        GameingController.Instance.PenguinControllerMemory.ReleseSkillEnd();
    }

    void Update()
    {
        if (m_timer < m_duartion)
        {
            m_timer += Time.deltaTime;
            if (m_timer >= m_duartion) m_image.color = m_lightColor;
        }
    }
}
