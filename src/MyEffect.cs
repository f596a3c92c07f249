using UnityEngine;

/// <summary>
/// Effect player: puts the named effect where it is wanted and plays it again.
/// </summary>
public class MyEffect : MonoBehaviour
{
    public static MyEffect myEffect;

    //企鹅转场特效
    public GameObject m_petTransfer;

    void Awake()
    {
        myEffect = this;
    }

    public void show_PetTransfer(Vector3 position)
    {
        if (m_petTransfer == null) return;
        m_petTransfer.transform.position = position;
        // Off and on again restarts it
        m_petTransfer.SetActive(false);
        m_petTransfer.SetActive(true);
    }
}
