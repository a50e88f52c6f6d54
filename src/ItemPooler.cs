/*
 * Keeps one list of cells for each PoolType, made the first time that type is asked for. GetObject
 * reuses the first inactive cell; if there is none, it makes a new one from prefabs[(int)type] and
 * adds it to the list. SetInActiveall switches every cell of a type off, so later GetObject calls
 * hand them out again in list order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the cells of each PoolType and reuses the inactive ones, one prefab per type.
/// </summary>
public class ItemPooler : MonoBehaviour
{
    public static ItemPooler ins;
    public GameObject[] prefabs;
    private readonly Dictionary<PoolType, List<GameObject>> pools = new Dictionary<PoolType, List<GameObject>>();

    private void Awake()
    {
        ins = this;
    }

    private List<GameObject> Pool(PoolType type)
    {
        if (!pools.ContainsKey(type))
        {
            pools[type] = new List<GameObject>();
        }
        return pools[type];
    }

    public GameObject GetObject(PoolType type, Transform parent)
    {
        // A reused cell may sit under another parent, so it is moved to the new parent below.
        var obj = Pool(type).Find(o => !o.activeSelf);
        if (obj == null)
        {
            // The index follows the PoolType enum, so the prefabs array must keep its order.
            obj = Instantiate(prefabs[(int) type], parent);
            Pool(type).Add(obj);
        }
        obj.transform.SetParent(parent);
        obj.SetActive(true);
        return obj;
    }

    public void SetInActiveall(PoolType type)
    {
        foreach (var obj in Pool(type))
        {
            obj.SetActive(false);
        }
    }
}
