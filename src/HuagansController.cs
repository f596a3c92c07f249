/*
 * Links this pole parent to ItemSceneController and resets every pole in HuaGanGameObjects: each
 * is retagged Scene_HuaGan and its raycast object's state is set to None.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>  
/// 画杆管理控制器  
/// </summary>  
public class HuagansController : MonoBehaviour
{
    internal ItemSceneController m_itemSceneController;
    public List<GameObject> HuaGanGameObjects;


    internal void Initlization(ItemSceneController itemSceneController)
    {
        m_itemSceneController = itemSceneController;
        m_itemSceneController.hauganParent = gameObject;
        rest();
    }

    /// <summary>  
    /// 恢复状态方法  
    /// </summary>  
    public void rest()
    {
        // Each entry needs a SliderLineManager whose rayCastObject carries a
        // SliderLineRayCaseFire.
        for (int i = 0; i < HuaGanGameObjects.Count; i++)
        {
            HuaGanGameObjects[i].tag = "Scene_HuaGan";
            HuaGanGameObjects[i].GetComponent<SliderLineManager>().rayCastObject.GetComponent<SliderLineRayCaseFire>().SetHuaGanState(SliderLineRayCaseFire.actionState.None);
        }
    }

}
