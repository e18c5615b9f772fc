/*
 * Reuses objects through a queue. Sapwn takes a returned object or, if none is waiting, gets a new
 * one from CreateInsatnce; UnSpawn runs the return hook and queues the object. The hooks are set
 * through Init, and calls after the first are ignored. Count reports only idle objects in the
 * queue, not those handed out.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class UnityPool<T> where T : UnityEngine.Object
{
    private Queue<T>  pool = new Queue<T>();
    public int Count
    {
        get
        {
            return pool.Count;
        }
    }
    public delegate T Handler();
    public Action<T> Before_Spawn;
    public Action<T> Before_UnSpawn;
    public Handler CreateInsatnce;

    private bool inited = false;
    public void Init(Action<T> BeforeSpawn, Action<T> BeforeUnSpawn, Handler CreateInsatnce)
    {
        if(inited)
        {
            return;
        }
        this.Before_Spawn = BeforeSpawn;
        this.Before_UnSpawn = BeforeUnSpawn;
        this.CreateInsatnce = CreateInsatnce;
        inited = true;
    }

    public T Sapwn()
    {
        T target;
        if (pool.Count == 0)
        {
            // Init must have run first, because New calls CreateInsatnce directly.
            target = New();
        }
        else
        {
            target = pool.Dequeue();
        }

        if (Before_Spawn != null)
            Before_Spawn(target);
        return target;
    }

    public void UnSpawn(T target)
    {
        if (Before_UnSpawn != null)
        {
            Before_UnSpawn(target);
        }
        pool.Enqueue(target);
    }
    private T New()
    {
        return CreateInsatnce();
    }
}
