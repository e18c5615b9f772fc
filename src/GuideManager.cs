/*
 * Runs step-by-step guides. StartGuide collects the scene's IGuidePoint objects whose group
 * matches the guide ID, sorts them by order, and starts a coroutine that shows them one at a time
 * under a mask. Next ends the current step, and PassGuide ends the guide after the current step,
 * optionally without recording it as done. A guide counts as finished once its ID has a non-empty
 * value in the game settings. Init must run first so the mask is found.
 */
using System;
using System.Collections;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using static DebugTools;

public class GuideManager : MonoSingleton<GuideManager>
{
    BaseGuideMask _mask;
    public GuideID currentGuideID { get; private set; }
    IGuidePoint currentGuide { get; set; }
    public bool IsGuiding => currentGuideID != GuideID.Null;

    Coroutine _GuideLoop;

    IGuidePoint[] targets;
    bool _nextGuideFlag, _FinishFlag;
    bool _SetCompleteFlag;
    
    Action onExitGuide;

    public void Init()
    {
        _mask = FindObjectOfType<BaseGuideMask>();

        currentGuideID = GuideID.Null;
    }

    public bool CheckCanGuide(GuideID guideID)
    {
        if (!string.IsNullOrEmpty(GameDataManager.Instance.m_GameSettings.Get(guideID.ToString())))
            return false;

        return true;
    }

    public bool StartGuide(GuideID guideID) => StartGuide(guideID, null);

    public bool StartGuide(GuideID guideID, Action onComplete)
    {
        if (!CheckCanGuide(guideID))
            return false;

        currentGuideID = guideID;

        // A new guide stops any running loop, and the previous guide's exit callback fires before
        // the new one is stored.
        if (_GuideLoop != null)
            StopCoroutine(_GuideLoop);

        if (onExitGuide != null)
        {
            onExitGuide();
            onExitGuide = null;
        }

        // A null onComplete leaves this guide with no exit callback.
        if (onComplete != null)
            onExitGuide = onComplete;

        // FindObjectsOfType returns only active objects, so points that are inactive at start are
        // not part of the guide.
        targets = FindObjectsOfType<IGuidePoint>();
        targets = targets.Where(x => x._guideGroupID == guideID).OrderBy(x => x._order).ToArray();

        _GuideLoop = StartCoroutine(GuideLoop());

        return true;
    }

    IEnumerator GuideLoop()
    {
        _nextGuideFlag = false;
        _FinishFlag = false;
        _SetCompleteFlag = true;

        _mask.ToggleEnable(true);

        foreach (var item in targets)
        {
            currentGuide = item;

            _mask.SetTarget(item);
            // Moving the point under the mask as its last child draws it above the mask.
            item.transform.SetParent(_mask.transform);
            item.transform.SetAsLastSibling();

            item.OnStartGuide();

            // Holds here until Next or PassGuide sets the flag.
            yield return new WaitUntil(() => _nextGuideFlag);

            item.OnLeaveForNextGuide();

            item.gameObject.SetActive(false);

            _nextGuideFlag = false;
            // The next point waits until the mask's fade has finished.
            yield return new WaitUntil(() => !_mask.isFading);

            // PassGuide sets this flag together with the next flag, so the current step ends and
            // the loop stops.
            if (_FinishFlag)
                break;
        }

        _mask.ToggleEnable(false);

        // Stays true unless PassGuide(false) was called; in that case the guide can run again
        // later.
        if (_SetCompleteFlag)
        {
            LogNormal($"GuideComplete {currentGuideID.ToString()}");
            GameDataManager.Instance.m_GameSettings.Set(currentGuideID.ToString(), "Complete");
            GameDataManager.Instance.SaveSetting();
        }

        if (onExitGuide != null)
        {
            onExitGuide();
            onExitGuide = null;
        }

        currentGuideID = GuideID.Null;
    }

    public void Next()
    {
        _nextGuideFlag = true;
    }

    public void PassGuide() => PassGuide(true);

    public void PassGuide(bool setComplete)
    {
        _FinishFlag = true;
        _nextGuideFlag = true;

        _SetCompleteFlag = setComplete;
        Debug.Log($"跳过引导 , complete = {setComplete}");
    }

    public void SetPassGuideButtonVisible(bool visible)
    {
        if (_mask.passGuide != null)
        {
            LogNormal($"Toggle guide btn {visible}");
            _mask.passGuide.gameObject.SetActive(visible);
        }
        else
        {
            Debug.LogError($"Not find pass guide btn");
        }
    }

    private void Update()
    {
        // Keypad Enter skips the current guide and records it as complete.
        if (Input.GetKeyDown(KeyCode.KeypadEnter))
            PassGuide();
    }
}
