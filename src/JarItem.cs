using UnityEngine;
/// <summary>  
/// 有血瓶，所以成为瓶  
/// </summary>  
public class JarItem : Sceneitem
{
    void Start()
    {
        // Broken by the hero's attack like the flowers and grass; the tag picks its loot, the blood bottle.
        tag = "Scene_Jar";
        MyActor.atcEvent += UnderAttackByBear;
    }

    void Update()
    {
       
    }

    public override void UnderAttackByBear(int atkNum, float dis, Vector2 attPower, bool isDir)
    {
        MyBear bear = GameingController.Instance.PlayerControllerMemory;
        float side = transform.position.x - bear.transform.position.x;
        if (m_isDie || Mathf.Abs(side) > dis || (isDir && Mathf.Sign(side) != bear.dir)) return;
        m_hp -= atkNum;
        if (m_hp > 0) return;
        m_isDie = true;
        GameingController.Instance.dropItem(tag, transform.position);
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        MyActor.atcEvent -= UnderAttackByBear;
    }
}
