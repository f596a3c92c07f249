/*
 * Registers this object once with the scene item controller. Update polls each frame until
 * ItemSceneController.Instance exists, then adds the object to its far-item list.
 */
using UnityEngine;

public class FarItem : MonoBehaviour {



		internal ItemSceneController m_itemSceneController;
		private int id;
	
		private void Initlization(ItemSceneController itemSceneController)
		{

			m_itemSceneController = itemSceneController;

		}
	private void Update()
	{
		if (m_itemSceneController == null) {
			if(ItemSceneController.Instance == null)
			{
				return ;
			}
			m_itemSceneController = ItemSceneController.Instance;
			m_itemSceneController.SceneFarItemListMemory.Add(gameObject);

			// id is the list count after adding, so the first object registered gets 1.
			id = ItemSceneController.Instance.SceneFarItemListMemory.Count;
		}
	}
	
		
}
