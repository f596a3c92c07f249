/*
 * Sets up vines. Initlization registers this object as the scene controller's tengwanParent, tags
 * each vine Scene_Tengman and caches its BoxCollider, prompting when one is missing. restCollider
 * then turns all cached colliders on or off together.
 */
using UnityEngine;

public class TengWanController : MonoBehaviour
{
	internal ItemSceneController m_itemSceneController;
	public GameObject[] m_tengwanGameObjects;

	BoxCollider[] m_TengwanBoxColliders;
	// Use this for initialization
	internal void Initlization (ItemSceneController itemSceneController) {
		m_itemSceneController = itemSceneController;
		Debug.Log("藤蔓初始化");
		m_itemSceneController.tengwanParent = this.gameObject;
		Debug.Log("有藤蔓 "+m_tengwanGameObjects.Length);
		m_TengwanBoxColliders = new BoxCollider[m_tengwanGameObjects.Length];
		
		for (int i = 0; i < m_tengwanGameObjects.Length; i++) {
			m_tengwanGameObjects[i].gameObject.tag = "Scene_Tengman";
			m_TengwanBoxColliders[i] = m_tengwanGameObjects[i].GetComponent<BoxCollider> ();
			if(m_TengwanBoxColliders[i] ==null)
				BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("藤蔓数组为空了！");
		}
	}
	
	/// <summary>
	/// The collider array is built in Initlization, so that must run first.
	/// </summary>
	public void restCollider(bool isOpen){
		for (int i = 0; i < m_TengwanBoxColliders.Length; i++) {
			m_TengwanBoxColliders[i].enabled=isOpen;
		}
	}

	void Set(GameObject obj, bool isOpen) {
		// Indexes by the item's ID, so each TengWanItem's ID must equal its position in
		// m_tengwanGameObjects.
		int i = obj.GetComponent<TengWanItem> ().ID;
		m_TengwanBoxColliders[i].enabled = isOpen;
	}
}
