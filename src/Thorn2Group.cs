/*
 * Drop-and-respawn cycle for a thorn item, driven by state in FixedUpdate: -1 armed, 0 falling, 1
 * landed, 2 gone. A player staying in this object's trigger turns on the item's gravity,
 * Thorn2Control flags the landing, and after destoryTimeMax the item shrinks to zero. A Normal
 * group then destroys itself. A Reborn group waits rebornTimeMax, returns the item to its start,
 * scales it back and re-arms through rebornFinish, which Awake also calls to set up the first
 * cycle.
 */
using UnityEngine;
using DG.Tweening;

public class Thorn2Group : MonoBehaviour {

    public enum Type
    {
        Normal,
        Reborn,
    }

    public Type type;
    public Transform item;                                      //组节点
    [HideInInspector]
    public BoxCollider itemBox;

    [HideInInspector]
    public int state = -1;                                      // 0：正在下落中，重启碰撞体， 1：摧毁， 2：重生
    private Vector3 initPoint = Vector3.zero;                   //变化前的位置
    private Vector3 initScale = Vector3.zero;                   //变化前的大小

    public float rebornTimeMax = 3;                             //重生时间最大值
    private float rebornTime;                                   //重生时间
    public float destoryTimeMax = 3;                            //摧毁时间最大值
    private float destoryTime;                                  //摧毁时间

    public void Awake()
    {
        initPoint = item.position;
        initScale = item.localScale;
        itemBox = item.GetComponent<BoxCollider>();
        rebornFinish();
    }

    public void FixedUpdate()
    {
        switch (state)
        {
            case 0:         //等待掉落中

                break;
            case 1:         //下落完成后，开始等待失踪
                // In FixedUpdate, Time.deltaTime is the fixed step, so destoryTimeMax is in
                // seconds.
                destoryTime += Time.deltaTime;
                if (destoryTime >= destoryTimeMax)
                {
                    destoryTime = 0;
                    // The 0.5 s shrink ends in destoryFinish; state stays 1 until then.
                    item.DOScale(Vector3.zero, 0.5f).OnComplete(destoryFinish);
                }
                break;
            case 2:         //正在重生
                if (type == Type.Reborn)
                {
                    rebornTime += Time.deltaTime;
                    if (rebornTime >= rebornTimeMax)
                    {
                        rebornTime = 0;
                        // The item moves back to its start before growing to its original scale.
                        item.position = initPoint;
                        item.DOScale(initScale, 0.5f).OnComplete(rebornFinish);
                    }
                }
                break;
        }
    }

    //----------------
    //结束摧毁，等待重生
    //----------------
    private void destoryFinish()
    {
        state = 2;
        if (type == Type.Normal)
        {
            Destroy(gameObject);
        }
    }
    //----------------
    //结束重生
    //----------------
    private void rebornFinish()
    {
        state = -1;
        itemBox.enabled = true;
        item.rigidbody.useGravity = false;
        item.rigidbody.isKinematic = true;
    }

    //----------------
    //碰撞机制
    //----------------
    public void OnTriggerStay(Collider other)
    {
        // Only an armed group (-1) starts a drop.
        if (state != -1)
        {
            return;
        }

        if (other.tag == "Player")
        {
            state = 0;
            item.rigidbody.useGravity = true;
            item.rigidbody.isKinematic = false;
        }
    }
}
