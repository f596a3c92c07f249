/*
 * Adds its object once to the scene item controller's near-item list. Update polls each frame
 * until ItemSceneController.Instance exists.
 */
using UnityEngine;

public class NearItem : MonoBehaviour
{
	internal ItemSceneController m_itemSceneController;
	private void Initlization(ItemSceneController itemSceneController){
		m_itemSceneController = itemSceneController;
	}
	
	private void Register(){
		if(m_itemSceneController == null){
			if(ItemSceneController.Instance == null){
				Register();
			}else{
				m_itemSceneController = ItemSceneController.Instance;
			}
		}
	}
	// Update is called once per frame
	void Update () {
		if(m_itemSceneController == null){
			if(ItemSceneController.Instance == null){
				return;
			}else{
				m_itemSceneController = ItemSceneController.Instance;
			}
            // Inside the null check, so the add happens only on the frame the controller is first
            // found. Later frames skip it.
            m_itemSceneController.SceneNearitemList.Add(gameObject);
		}
	}
}
