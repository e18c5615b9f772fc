/*
 * Base class for a capped pool. It wraps a UnityPool, passes the subclass's hooks and factory to
 * it, and counts objects handed out against PoolLimitNumber. Spawn returns null once the count
 * reaches the limit. UnSpawn gives the object back to the queue and lowers the count.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public abstract class SubPoolInfo<T> where  T:UnityEngine.Object
{
    private UnityPool<T> _myPool = new UnityPool<T>();
    private List<T> _ActiveObjects = new List<T>();
    public string ID { get; private set; }
    public int PoolLimitNumber;
    public int CurrentActiveNumber { get; private set; }
    protected T Prefab;
    protected SubPoolInfo(string ID, int limitNumber,T prefab)
    {
        this.ID = ID;
        this.PoolLimitNumber = limitNumber;
        this.Prefab = prefab;

        // AfterSpawn becomes the pool's before-return hook.
        _myPool.Init(BeforeSpawn, AfterSpawn, CreateNew);
    }

    protected abstract void BeforeSpawn(T obj);
    protected abstract void AfterSpawn(T obj);
    protected abstract T CreateNew();

    public T Spawn()
    {
        // For example, with a limit of 8 and eight objects out, the ninth Spawn returns null and
        // creates nothing.
        if(CurrentActiveNumber >= PoolLimitNumber)
        {
            return null;
        }
        CurrentActiveNumber++;
        T obj = _myPool.Sapwn();
        _ActiveObjects.Add(obj);
        return obj;
    }

    public void UnSpawn(T removedObj)
    {
        _myPool.UnSpawn(removedObj);
        CurrentActiveNumber--;
        _ActiveObjects.Remove(removedObj);
    }
}
