/*
 * Base class for scene organs: locks and lifts override its no-op hooks, and isActivation is the
 * shared on/off flag that other organs read. Drop makes the organ fall once. Its box colliders are
 * switched off, its Rigidbody becomes dynamic and is pushed by OrganDropForce, and ten seconds
 * later it is frozen in place.
 */
using UnityEngine;

public class OrganBase : MonoBehaviour 
{
    public enum OrganType
    {
        Dici,
        Axe,
        Fir,
        xianrenzhang,
        guanzi
    }

	[HideInInspector]
	public bool isActivation = false;

    public OrganType m_curType = OrganType.Dici;

    public Transform ShoutDownTran = null;

    public Vector3 OrganDropForce;

    private Rigidbody organBaseRigidbody;

    private bool isDropDown = false;		//是否掉落

	private BoxCollider[] organBaseBoxColliders;

    public virtual void InitBase()
    {
        isDropDown = false;
    }

    public virtual void setActivation()
    {
    }

    public virtual void setDeactivation()
    {
    }

    public virtual void activation()
    {
    }

    public virtual void deactivation()
    {
    }

	public virtual void setPlay()
	{}

	public virtual void setPause()
	{}
	
	public virtual void UnderAttack(int att, float dis, Vector2 attPower, bool isDir)
	{}

    public virtual void act()
    {
    }

    public virtual void Drop()
    {
        if (isDropDown) return;

		organBaseBoxColliders = GetComponents<BoxCollider>();
		for(int i =0;i <organBaseBoxColliders.Length;i++)
		{
			organBaseBoxColliders[i].enabled = false;
		}
        isDropDown = true;
        // The x sign follows the player's facing and is written back into the field. A force of
        // (200, 300, 0) with dir -1 becomes (-200, 300, 0), and a second drop after InitBase flips
        // it again.
        OrganDropForce.Set(OrganDropForce.x * GameingController.Instance.PlayerControllerMemory.dir, OrganDropForce.y, OrganDropForce.z);
        organBaseRigidbody = GetComponent<Rigidbody>();
        organBaseRigidbody.AddForce(OrganDropForce);
        organBaseRigidbody.useGravity = true;
        organBaseRigidbody.isKinematic = false;
        organBaseRigidbody.constraints = RigidbodyConstraints.None;
        // Invoked by name, so renaming FreezeRigibody stops the freeze.
        Invoke("FreezeRigibody", 10f);
        if (ShoutDownTran)
        {
            GameObject go = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("Scence_daojv_baozha_M");
            go.transform.position = ShoutDownTran.position;
            go.transform.parent = ShoutDownTran;
        }
        else
        {
            Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!  " + name + " oranBase.shoutDown is null!");
        }
    }

    void FreezeRigibody()
    {
        organBaseRigidbody.constraints = RigidbodyConstraints.FreezeAll;
    }
}
