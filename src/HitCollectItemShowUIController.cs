using UnityEngine;

/// <summary>
/// Hit / collected item feedback on the in-level UI.
/// </summary>
public class HitCollectItemShowUIController : MonoBehaviour
{
    private GameingUIController m_gameingUIController;

    public void Initlization(GameingUIController gameingUIController)
    {
        m_gameingUIController = gameingUIController;
    }
}
