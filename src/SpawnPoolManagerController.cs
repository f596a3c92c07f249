using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Object pool: spawns the prefabs the scene hands it by name, keeps despawned ones for reuse.
/// </summary>
public class SpawnPoolManagerController : MonoBehaviour
{
    public GameObject[] m_prefabs = new GameObject[0];

    //已回收的物体，按预制体名
    private Dictionary<string, List<GameObject>> m_despawned = new Dictionary<string, List<GameObject>>();
    //生成的物体对应的预制体名 (spawned objects may rename themselves)
    private Dictionary<GameObject, string> m_spawnedName = new Dictionary<GameObject, string>();

    public GameObject SpawnGameObjectByName(string name)
    {
        GameObject go = null;
        List<GameObject> list;
        if (m_despawned.TryGetValue(name, out list))
        {
            // Despawned ones destroyed with their parent meanwhile are dropped
            while (list.Count > 0 && go == null)
            {
                go = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
            }
        }
        if (go == null)
        {
            for (int i = 0; i < m_prefabs.Length && go == null; i++)
            {
                if (m_prefabs[i].name == name)
                {
                    go = Instantiate(m_prefabs[i]) as GameObject;
                    go.name = name;
                    m_spawnedName[go] = name;
                }
            }
            if (go == null)
            {
                Debug.LogError("SpawnPool: no prefab " + name);
                return null;
            }
        }
        go.transform.parent = transform;
        go.SetActive(true);
        return go;
    }

    public void DespawnObject(GameObject obj)
    {
        string name;
        if (!m_spawnedName.TryGetValue(obj, out name))
        {
            // Not from the pool: it goes
            Destroy(obj);
            return;
        }
        obj.SetActive(false);
        obj.transform.parent = transform;
        if (!m_despawned.ContainsKey(name)) m_despawned[name] = new List<GameObject>();
        if (!m_despawned[name].Contains(obj)) m_despawned[name].Add(obj);
    }
}
