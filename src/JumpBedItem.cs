/*
 * Cross-fades to the organ_JumpBed clip when a Player-tagged collider enters; the Animation
 * component is fetched again on each enable.
 */
using UnityEngine;

public class JumpBedItem : MonoBehaviour
{
    internal GameingController m_gameingController;
    private Animation m_animation;
    private void OnEnable()
    {
        m_animation = GetComponent<Animation>();
    }


    public void Inilization()
    {
    }

    public void OnTriggerEnter(Collider other)
    {

        if (other.collider.tag == "Player")
        {

            m_animation.CrossFade("organ_JumpBed", 0.01f);
        }

    }
}
