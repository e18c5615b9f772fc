/*
 * Pool of GameObjects cloned from one prefab, activated when handed out and deactivated when
 * returned.
 */
using UnityEngine;

public class GameObjectPool:SubPoolInfo<GameObject>
{
    public GameObjectPool(string ID, int limitNumber, GameObject prefab) : base(ID, limitNumber, prefab)
    {

    }

    /// <summary>
    /// Registered with the pool as its before-return hook, so this runs on UnSpawn, not after
    /// Spawn.
    /// </summary>
    protected override void AfterSpawn(GameObject obj)
    {
        obj.gameObject.SetActive(false);
    }

    protected override void BeforeSpawn(GameObject obj)
    {
        obj.gameObject.SetActive(true);
    }

    protected override GameObject CreateNew()
    {
        GameObject obj = GameObject.Instantiate<GameObject>(Prefab);
        return obj;
    }
}
