using UnityEngine;

/// <summary>
/// Challenge goals tip panel of the in-level UI.
/// </summary>
public class TiaozhanTipPanel : MonoBehaviour
{
    private GameingUIController m_gameingUIController;

    public void Initlization(GameingUIController gameingUIController)
    {
        m_gameingUIController = gameingUIController;
    }
}
