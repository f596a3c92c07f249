using UnityEngine;

/// <summary>
/// Pushable box (tag Box1). Resurrection brings it back to its start after it falls in a hole.
/// </summary>
public class BoxAI : MonoBehaviour
{
    public int m_hp = 1;
    private int m_startHp;
    private Vector3 m_startPos;

    void Awake()
    {
        m_startHp = m_hp;
        m_startPos = transform.position;
    }

    public void Resurrection()
    {
        transform.position = m_startPos;
        m_hp = m_startHp;
        if (rigidbody != null)
        {
            rigidbody.velocity = Vector3.zero;
        }
        gameObject.SetActive(true);
    }
}
