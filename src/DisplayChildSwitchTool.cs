/*
 * Shows one child of this transform by index and deactivates the others. The check reruns every
 * Update, which ExecuteInEditMode also calls in the editor, so edits to displayNodeIndex in the
 * Inspector take effect.
 */
using UnityEngine;

/// <summary>
/// 通过Index展示子节点并隐藏其余节点
/// </summary>
[ExecuteInEditMode]
public class DisplayChildSwitchTool : MonoBehaviour
{

    public int displayNodeIndex;
    public bool showRandChildOnEnable;

    /// <summary>
    /// Starts at -1 so the first Update with a non-negative index applies that index.
    /// </summary>
    int _currentDisplayNodeIndex = -1;

    private void OnEnable()
    {
        if (showRandChildOnEnable)
        {
            Display(Random.Range(0, transform.childCount));
        }
    }

    public void Display(int index)
    {
        displayNodeIndex = index;
        UpdateDisplayNode();
    }

    void UpdateDisplayNode()
    {
        if(_currentDisplayNodeIndex != displayNodeIndex)
        {
            _currentDisplayNodeIndex = displayNodeIndex;
        }
        else
        {
            return;
        }
        
        int childStart = 0;
        int childEnd = transform.childCount;

        // The upper bound is childCount itself, so with 3 children an index of 7 clamps to 3 and
        // every child is hidden.
        _currentDisplayNodeIndex = Mathf.Clamp(
                _currentDisplayNodeIndex,
                childStart, childEnd);

        for (int i = childStart; i < childEnd; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == _currentDisplayNodeIndex);
        }
    }

    private void Update()
    {
        UpdateDisplayNode();
    }

}
