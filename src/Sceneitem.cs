/*
 * Carries state for attackable scene items: health, death flag, hero links, effect, renderers and
 * animation. UnderAttackByBear is empty here, for subclasses to override.
 */
using UnityEngine;

public class Sceneitem : MyThron
{
    public int m_hp;

    public bool m_isDie = false;

    public GameObject m_playerObj;

    public MyActor m_myAction;

    public int bearDir;

    public ParticleSystem brokenEffect;

    public MeshRenderer m_meshRender;

    public SkinnedMeshRenderer m_skinnedMesReader;

    public Animation m_anim;

    public virtual void UnderAttackByBear(int atkNum, float dis,Vector2 attPower,bool isDir)
    {
    }
}
