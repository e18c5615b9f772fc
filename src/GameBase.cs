/*
 * Base for game components that keeps a static registry of every live instance. An instance is
 * added after the subclass's OnAwake runs and removed on destroy, so SetPauseAll can set the flag
 * and run the pause hook on each one. It also collects descendant transforms recursively.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class GameBase : MonoBehaviour
{
    public bool IsPaused { get; private set; } = false;
    private static List<GameBase> allGameBaseInstance = new List<GameBase>();

    protected abstract void OnAwake();

    /// <summary>
    /// 这个GamBaseScript的Awake
    /// </summary>
    protected void Awake()
    {
        // OnAwake runs before registration, so a pause-all made from inside OnAwake skips this
        // instance.
        OnAwake();
        allGameBaseInstance.Add(this);
    }

    /// <summary>
    /// 这个GamBaseScript的OnDestroy
    /// </summary>
    protected void OnDestroy()
    {
        OnGameObjectDestroy();
        allGameBaseInstance.Remove(this);
    }
    /// <summary>
    /// 游戏物体被销毁时调用
    /// </summary>
    protected virtual void OnGameObjectDestroy()
    {

    }

    /// <summary>
    /// 设置暂停
    /// </summary>
    /// <param name="pause"></param>
    public void SetPause(bool pause)
    {
        IsPaused = pause;
        OnPauseToggle(pause);
    }

    /// <summary>
    /// 暂停所有GamBaseScript
    /// </summary>
    /// <param name="pause"></param>
    public static void SetPauseAll(bool pause)
    {
        // The count is taken once before the loop, so the registry must not change while pause
        // handlers run.
        int len = allGameBaseInstance.Count;
        for (int i = 0; i < len; i++)
        {
            allGameBaseInstance[i].SetPause(pause);
        }
    }

    /// <summary>
    /// 设置暂停
    /// </summary>
    /// <param name="pause"></param>
    protected virtual void OnPauseToggle(bool pause)
    {
    }

    /// <summary>
    /// 递归获取所有子级
    /// </summary>
    /// <param name="serachParent"></param>
    /// <param name="arr"></param>
    protected void ForceGetAllChild(Transform serachParent, ref List<Transform> arr)
    {
        if (arr == null)
        {
            arr = new List<Transform>();
        }

        // A node's direct children are added before recursing into them. For A with children B and
        // C, where B has child D, arr becomes B, C, D.
        List<Transform> pathList = new List<Transform>();
        Transform trans = null;

        //查找所有子级
        for (int i = 0, length = serachParent.childCount; i < length; i++)
        {
            trans = serachParent.transform.GetChild(i);
            pathList.Add(trans);
            arr.Add(trans);
        }

        int count = pathList.Count;
        for (int i = 0; i < count; i++)
        {
            ForceGetAllChild(pathList[i], ref arr);
        }
    }
}
