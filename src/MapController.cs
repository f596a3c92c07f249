using UnityEngine;
/// <summary>  
/// 地图控制器  
/// </summary>  
public class MapController : MonoBehaviour {
    /// <summary>  
    /// 初始化地图  
    /// 将地图层设置为地图层  
    /// </summary>  
	void Start () {
        //遍历地图中的每一个对象 并设置层级
 
        for (int i = 0; i < transform.childCount; i++)
        {
            
            // Only direct children are set to the map layer; deeper descendants keep their own
            // layers.
            transform.GetChild(i).gameObject.layer = TagLayerManager.Layer_Map;
        } 
	}
}
