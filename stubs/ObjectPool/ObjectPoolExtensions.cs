// Stand-in for the object pool plugin (Spawn/Recycle extensions on GameObject): Spawn reuses a recycled copy of the prefab or instantiates one; Recycle deactivates a copy and keeps it for reuse.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static class ObjectPoolExtensions
{
    // Free (recycled) copies of each prefab.
    static readonly Dictionary<GameObject, List<GameObject>> pooled = new Dictionary<GameObject, List<GameObject>>(ReferenceEqualityComparer.Instance);
    // The prefab each spawned copy came from.
    static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);
    // Inactive holder of the recycled copies, made in the current scene when first needed.
    static GameObject holder;
    static int pruneAt = 256;

    /// <summary>A copy of prefab at the scene root, at the prefab's local position and rotation.</summary>
    public static GameObject Spawn(this GameObject prefab) => Spawn(prefab, null);

    /// <summary>A copy of prefab under parent, at the prefab's local position and rotation.</summary>
    public static GameObject Spawn(this GameObject prefab, Transform parent) => Place(prefab, parent, null, null);

    /// <summary>A copy of prefab under parent at the world position, with the prefab's local rotation.</summary>
    public static GameObject Spawn(this GameObject prefab, Transform parent, Vector3 position) => Place(prefab, parent, position, null);

    /// <summary>A copy of prefab under parent at the world position and rotation.</summary>
    public static GameObject Spawn(this GameObject prefab, Transform parent, Vector3 position, Quaternion rotation) => Place(prefab, parent, position, rotation);

    /// <summary>
    /// Deactivates a spawned copy, takes it off its parent and keeps it for the next Spawn of its prefab; a
    /// second Recycle does nothing more. An object not spawned from the pool is only deactivated.
    /// </summary>
    public static void Recycle(this GameObject obj)
    {
        if (obj == null) return;
        if (!prefabOf.TryGetValue(obj, out GameObject prefab))
        {
            obj.SetActive(false);
            return;
        }
        List<GameObject> free = FreeList(prefab);
        if (free.Exists(o => ReferenceEquals(o, obj))) return;
        obj.SetActive(false);
        obj.transform.SetParent(Holder(), false);
        free.Add(obj);
    }

    static GameObject Place(GameObject prefab, Transform parent, Vector3? position, Quaternion? rotation)
    {
        if (prefab == null) throw new ArgumentNullException(nameof(prefab));
        Transform p = prefab.transform;
        List<GameObject> free = FreeList(prefab);
        // Copies destroyed meanwhile, or set active again by someone else, are no longer free.
        free.RemoveAll(o => o == null || o.activeSelf);
        GameObject obj;
        if (free.Count > 0)
        {
            obj = free[free.Count - 1];
            free.RemoveAt(free.Count - 1);
            obj.transform.SetParent(parent, false);
            if (position.HasValue)
            {
                if (rotation.HasValue) obj.transform.rotation = rotation.Value;
                else obj.transform.localRotation = p.localRotation;
                obj.transform.position = position.Value;
            }
            else
            {
                obj.transform.localPosition = p.localPosition;
                obj.transform.localRotation = p.localRotation;
            }
            obj.SetActive(true);
            return obj;
        }
        if (position.HasValue)
        {
            Quaternion rot = rotation ?? (parent == null ? p.localRotation : parent.rotation * p.localRotation);
            obj = Object.Instantiate(prefab, position.Value, rot, parent);
        }
        else obj = Object.Instantiate(prefab, parent, false);
        prefabOf[obj] = prefab;
        Prune();
        obj.SetActive(true);
        return obj;
    }

    static List<GameObject> FreeList(GameObject prefab)
    {
        if (!pooled.TryGetValue(prefab, out List<GameObject> free))
            pooled[prefab] = free = new List<GameObject>();
        return free;
    }

    static Transform Holder()
    {
        if (holder == null)
        {
            holder = new GameObject("ObjectPool");
            holder.SetActive(false);
        }
        return holder.transform;
    }

    // Drops destroyed copies and prefabs from the bookkeeping now and then.
    static void Prune()
    {
        if (prefabOf.Count < pruneAt) return;
        var dead = new List<GameObject>();
        foreach (var pair in prefabOf)
            if (pair.Key == null) dead.Add(pair.Key);
        foreach (GameObject d in dead) prefabOf.Remove(d);
        var deadPrefabs = new List<GameObject>();
        foreach (var pair in pooled)
        {
            pair.Value.RemoveAll(o => o == null);
            if (pair.Key == null && pair.Value.Count == 0) deadPrefabs.Add(pair.Key);
        }
        foreach (GameObject d in deadPrefabs) pooled.Remove(d);
        pruneAt = Math.Max(256, prefabOf.Count * 2);
    }
}
