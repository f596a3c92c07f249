using UnityEngine;

/// <summary>
/// Base for scene objects. It picks up the current ItemSceneController singleton each time it is
/// enabled.
/// </summary>
public class SceneObject : MonoBehaviour
{
    protected ItemSceneController itemSceneController;

    /// <summary>
    /// 获得或者设置 ItemSceneController
    /// </summary>
    /// <value>The item sc controller memory.</value>
    internal ItemSceneController itemScenControllerMemory { get
        {
            return itemSceneController;
        } set
        {
            itemSceneController = value;
        } }
    // Use this for initialization
    private void OnEnable ()
    {
        // Runs on every enable, so pooled objects re-read the controller after a scene change.
        itemScenControllerMemory = ItemSceneController.Instance;
    }

    private void OnTriggerEnter(Collider collider)
    {
    }
    
    private void OnTriggerExit(Collider collider)
    {
    }
}
