// Stand-in for the object pool the scripts hand finished objects back to.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    /// <summary>
    /// The objects handed back, for the host to read or take out again with SetActive(true).
    /// </summary>
    public static readonly List<Transform> Pooled = new List<Transform>();

    public static void Recycle(Transform recycled)
    {
        recycled.gameObject.SetActive(false);
        if (!Pooled.Contains(recycled))
        {
            Pooled.Add(recycled);
        }
    }
}
