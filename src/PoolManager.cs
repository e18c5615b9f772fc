/*
 * Keeps one GameObject pool for each PoolLoadType, keyed by the enum name, behind a singleton
 * created on first access. Init registers two pools with their active limits. Spawn and UnSpawn
 * pass the call to that key's pool, so a pool must be requested before it is used.
 */
using System.Collections.Generic;
using UnityEngine;

///池管理类
public class PoolManager
{
    private static PoolManager _Instace;
    public static PoolManager Instace
    {
        get
        {
            if (_Instace == null)
            {
                _Instace = new PoolManager();
            }
            return _Instace;
        }
    }

    private Dictionary<string, SubPoolInfo<GameObject>> _SubPools_Info = new Dictionary<string, SubPoolInfo<GameObject>>();

    private PoolManager() { }

    /// <summary>
    /// 外部初始化池
    /// </summary>
    public void Init()
    {
        RequestPool(PoolLoadType.Hangup_Papers, 50);
        RequestPool(PoolLoadType.Hangup_TextFly, 8);
    }

    /// <summary>
    /// 请求生产物体
    /// </summary>
    public void RequestPool(PoolLoadType abType,int limitNumber)
    {
        string id = abType.ToString();
        // The prefab is loaded from the prefabs bundle by the enum name; requesting the same type
        // twice makes Dictionary.Add throw.
        _SubPools_Info.Add(id, new GameObjectPool(id, limitNumber, AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, abType.ToString())));
    }

    public void RequestPool(PoolLoadType abType, int limitNumber, GameObject prefab)
    {
        string id = abType.ToString();
        _SubPools_Info.Add(id, new GameObjectPool(id, limitNumber, prefab));
    }

    /// <summary>
    /// 定制生成物体
    /// </summary>
    public GameObject Spawn(PoolLoadType key)
    {
        // An unregistered key throws KeyNotFoundException; at the limit the pool returns null,
        // e.g. the 51st paper while 50 are out.
        return _SubPools_Info[key.ToString()].Spawn();
    }

    /// <summary>
    /// 定制回收对象
    /// </summary>
    public void UnSpawn(PoolLoadType key, GameObject go)
    {
        _SubPools_Info[key.ToString()].UnSpawn(go);
    }
}
