/*
 * Holds the box colliders of a set of hanging-ring objects so they can be switched on or off
 * together. Initlization must run first: it caches each object's collider in an array whose slots
 * match the object array. resetCollider then enables or disables every cached collider.
 */
using UnityEngine;
public class DiaohuanController : MonoBehaviour 
{
	internal ItemSceneController m_itemSceneController;//场景物件管理

	public GameObject[] m_diaohuanGameobj;
	BoxCollider[] m_diaoHuanBoxCollider;

	internal void Initlization(ItemSceneController itemSceneController)
	{
		Debug.Log ("初始化吊环管理器");
		m_itemSceneController = itemSceneController;
		m_diaoHuanBoxCollider = new BoxCollider[m_diaohuanGameobj.Length];
		for (int i = 0; i < m_diaohuanGameobj.Length; i++)
		{
			m_diaoHuanBoxCollider[i]=  m_diaohuanGameobj[i].GetComponent<BoxCollider>();
			// A missing collider only shows a prompt; its slot stays null and resetCollider skips it.
			if(m_diaoHuanBoxCollider[i] == null)
			{
				BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("吊环数组空了！");
			}
		}
	}

	public void resetCollider(bool isopen)
	{
		for (int i = 0; i < m_diaoHuanBoxCollider.Length; i++)
		{
			if (m_diaoHuanBoxCollider[i] != null)
			{
				m_diaoHuanBoxCollider[i].enabled = isopen;
			}
		}
	}
}
