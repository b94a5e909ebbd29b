/*
 * Reuses GameObjects per prefab, keyed by the prefab's instance ID. GetGameObject reactivates an
 * inactive instance of that prefab, moving it to the new x and y but keeping its z. Otherwise it
 * instantiates a new one and records it. ReleaseGameObject and ReleaseAll only deactivate objects,
 * so they become reusable, and destroyed entries are dropped from the lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObjectPool
{
    private static GameObjectPool Instance_;

    //线程不安全 因为仅在unity的主线程使用该方法
    public static GameObjectPool Instance
    {
        get
        {
            if (Instance_ == null)
            {
                Instance_ = new GameObjectPool();
                return Instance_;
            }
            return Instance_;
        }
    }


    /// <summary>
    /// Z value for the next staggered instantiation. The first staggered object gets z 0, the next
    /// z 1, and so on; reused objects keep the z they already had.
    /// </summary>
    private int                                          StaggerIndex_;
    private Dictionary<int, List<GameObject>>            GameObjectPoolList = new Dictionary<int, List<GameObject>>();

    //获取对象
    public GameObject GetGameObject(GameObject prefab, Vector3 position, Quaternion rotation, bool mustStagger = false)
    {
        if (prefab==null)
            return null;
        int id = prefab.GetInstanceID();

        if (!GameObjectPoolList.ContainsKey(id))
            GameObjectPoolList.Add(id, new List<GameObject>());

        List<GameObject> pool = GameObjectPoolList[id];
        GameObject go = null;
        // Scans from the end, so removing a destroyed entry does not skip any index still to be
        // visited.
        for (int i = pool.Count - 1; i >= 0; --i)
        {
            go = pool[i];
            if (go == null)
            {
                pool.Remove(go);
            }
            else if (!go.activeSelf)
            {
                Transform mytransform = go.transform;
                mytransform.position = new Vector3(position.x, position.y, mytransform.position.z);
                mytransform.rotation = rotation;
                go.SetActive(true);
                return go;
            }
        }

        // Staggered creation replaces the given z with StaggerIndex_; plain creation uses the
        // position as given.
        if (!mustStagger)
            go = Object.Instantiate(prefab, position, rotation);
        else
        {
            go = Object.Instantiate(prefab, new Vector3(position.x, position.y, StaggerIndex_), rotation);
            StaggerIndex_++;
        }
        pool.Add(go);
        return go;
    }


    //释放对象
    public void ReleaseGameObject(GameObject go)
    {
        // Only deactivates the object; it stays in its pool list for the next GetGameObject.
        go.SetActive(false);
    }


    //释放池内所有对象
    public void ReleaseAll()
    {
        foreach (KeyValuePair<int, List<GameObject>> pool in GameObjectPoolList)
        {
            for (int j = 0; j < pool.Value.Count; j++)
            {
                if (pool.Value[j] == null)
                {
                    // Removing shifts the later entries down, so j is moved back to check the
                    // entry now at that index.
                    pool.Value.Remove(pool.Value[j]);
                    j--;
                }
                else
                    pool.Value[j].SetActive(false);
            }
        }
    }


}
