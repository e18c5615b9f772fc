/*
 * Base for the infinite list's items: the list hands each item a data object, which is stored
 * untyped and immediately triggers OnRenderer. Subclasses override OnRenderer and read the data
 * back with GetData.
 */
using UnityEngine;

/// <summary>
/// 无限列表的渲染项：由DynamicInfinityListRenderer赋予数据，数据改变时调用OnRenderer刷新显示
/// </summary>
public class DynamicInfinityItem : MonoBehaviour
{
    /// <summary>
    /// 选择回调：item为被选中的渲染项，args为其报告的内容
    /// </summary>
    public delegate void OnSelect(DynamicInfinityItem item, params object[] args);

    /// <summary>
    /// 由列表在创建渲染项时设置
    /// </summary>
    public OnSelect OnSelectHandler;

    private object mData;

    /// <summary>
    /// 设置数据并刷新
    /// </summary>
    public void SetData(object data)
    {
        mData = data;
        OnRenderer();
    }

    public T GetData<T>()
    {
        // Asking for a type other than the stored one makes this cast throw.
        return (T)mData;
    }

    /// <summary>
    /// 数据改变时刷新显示，子类重写
    /// </summary>
    protected virtual void OnRenderer()
    {
        DebugTools.LogWithClass<DynamicInfinityItem>(string.Format("render {0}", name));
    }
}
