using UnityEngine;
/// <summary>  
/// 有血瓶，所以成为瓶  
/// </summary>  
public class JarItem : Sceneitem
{
    void Start()
    {

    }

    void Update()
    {
       
    }
}
