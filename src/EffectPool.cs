/*
 * Pools particle-effect objects per prefab, keyed by the prefab's instance ID. An object counts as
 * free when the emission of its child SFX particle system is off. ReleaseGameObject turns emission
 * off, and GetGameObject reuses the newest free object or instantiates and records a new one.
 * ReleaseAll also deactivates every pooled object.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectPool
{
    private static EffectPool Instance_;

    public EffectPool() { }

    /// <summary>
    /// Lists grow only when an object is instantiated, and entries leave only after their object
    /// has been destroyed.
    /// </summary>
    private Dictionary<int, List<GameObject>> EffectGameObjectPoolList = new Dictionary<int, List<GameObject>>();

    public static EffectPool Instance
    {
        get
        {
            if (Instance_ == null)
            {
                Instance_ = new EffectPool();
                return Instance_;
            }
            return Instance_;
        }
    }

    public GameObject GetGameObject(GameObject prefab, Vector3 position)
    {
        GameObject gameObject;
        if (prefab == null)
        {
            return null;
        }
        var prefabId = prefab.GetInstanceID();
        if (!EffectGameObjectPoolList.ContainsKey(prefabId))
        {
            EffectGameObjectPoolList.Add(prefabId, new List<GameObject>());
        }
        var gameObjectList = EffectGameObjectPoolList[prefabId];
        gameObject = null;
        // Walking backwards lets destroyed entries be removed mid-loop without skipping one, and
        // it reuses the most recently added free object first.
        for (var i = gameObjectList.Count - 1; i >= 0; i--)
        {
            gameObject = gameObjectList[i];
            if (gameObject == null)
            {
                gameObjectList.Remove(gameObject);
            }
            else
            {
                // Each pooled prefab needs a child named SFX with a ParticleSystem; without one,
                // Find returns null and this line throws.
                var emission = gameObject.transform.Find("SFX").GetComponent<ParticleSystem>().emission;
                if (!emission.enabled)
                {
                    var effectTransform = gameObject.transform;
                    // Only x and y come from the request; the object keeps its own z.
                    effectTransform.position = new Vector3(position.x, position.y, effectTransform.position.z);
                    emission.enabled = true;
                    gameObject.SetActive(true);
                    return gameObject;
                }
            }
        }

        // No free entry was found, so a new instance is created and recorded, taking its z from
        // the prefab.
        gameObject = GameObject.Instantiate(prefab);
        gameObject.transform.position = new Vector3(position.x, position.y, gameObject.transform.position.z);
        gameObjectList.Add(gameObject);
        return gameObject;
    }

    /// <summary>
    /// Marks the object free without deactivating it, so it stays in the scene until it is reused
    /// or ReleaseAll runs.
    /// </summary>
    public void ReleaseGameObject(GameObject go)
    {
        var emission = go.transform.Find("SFX").GetComponent<ParticleSystem>().emission;
        emission.enabled = false;
    }

    /// <summary>
    /// 释放对象池为可用状态
    /// 注意:池中对象还在,只是全部设置为setActive(false)
    /// 和destory的概念不一样
    /// </summary>
    public void ReleaseAll()
    {
        foreach (var item in EffectGameObjectPoolList)
        {
            for (var i = 0; i < item.Value.Count; i++)
            {
                if (item.Value[i] == null)
                {
                    item.Value.Remove(item.Value[i]);
                    // Step back so the element that shifted into slot i is checked next.
                    i--;
                }
                else
                {
                    // Deactivated and marked free; GetGameObject activates it again on reuse.
                    item.Value[i].SetActive(false);
                    ReleaseGameObject(item.Value[i]);
                }
            }
        }
    }

    /// <summary>
    /// 返回对象池的大小
    /// </summary>
    public int GetPoolLength(GameObject prefab)
    {
        if (prefab == null)
        {
            return 0;
        }
        var prefabId = prefab.GetInstanceID();
        if (!EffectGameObjectPoolList.ContainsKey(prefabId))
        {
            return 0;
        }
        return EffectGameObjectPoolList[prefabId].Count;
    }
}
