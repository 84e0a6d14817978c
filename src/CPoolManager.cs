/*
 * Keeps one lazily created registry of object pools keyed by PoolType and forwards spawn, despawn
 * and reset calls to them. Pools must be registered through CreatePool before Spawn or Destroy can
 * reach them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
 
public class CPoolManager
{
    public static CPoolManager instance = null;
    public static CPoolManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance                = new CPoolManager();
                instance.objectsPool    = new Dictionary<PoolType, ObjectPool>();
 
            }
            return instance;
        }
    }
 
    public Dictionary<PoolType, ObjectPool> objectsPool = null;
 
    public void CreatePool(PoolType type, ObjectPool pool)
    {
        // A second pool for the same type is ignored, so the first registration wins.
        if (!objectsPool.ContainsKey(type))
        {
            objectsPool.Add(type, pool);
        }
    }
 
    public void Reset()
    {
        foreach (KeyValuePair<PoolType, ObjectPool> pair in objectsPool)
        {
            pair.Value.Reset();
        }
    }
 
    public ObjectPool GetPool(PoolType type)
    {
        try
        {
            return objectsPool[type];
        }
        catch
        {
        }
        // A type with no pool ends here and returns null instead of throwing.
        return null;
    }
 
    public GameObject Spawn(PoolType type, Vector3 instantiateVector)
    {
        // With no pools registered at all, Spawn returns null and Destroy does nothing. After
        // Object_Clear this holds until pools are created again.
        if (Instance.objectsPool.Any())
        {
            return Instance.GetPool(type).Spawn(instantiateVector, Quaternion.identity);
        }

        return null;
    }
 
    public void Destroy(PoolType type, GameObject target)
    {
        if (Instance.objectsPool.Any())
        {
            Instance.GetPool(type).Destroy(target);
        }
    }
	
	public void Object_Clear()
	{
		if (Instance.objectsPool.Any())
		{
			objectsPool.Clear();
		}
	}
}
