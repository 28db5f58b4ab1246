// Stand-in for the pooling asset (not the asset's code): a spawn is a copy of the prefab.
using UnityEngine;

public static class PoolBoss
{
    public static Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation, Transform parent)
    {
        return Object.Instantiate(prefab, position, rotation, parent);
    }
}
