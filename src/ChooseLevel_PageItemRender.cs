/*
 * Renders one page of the level-select grid. OnRenderer reads the page's list of level IDs and
 * switches the page to its empty view when the list is null, empty or starts with 0; otherwise
 * UpdateLevelPage fills each child LevelRenderNode. Each node is reset, bound to a level ID and
 * given a click action by its state: unlocked levels report selection through OnSelectHandler, the
 * level right after the last unlocked one plays a reward ad to unlock itself, and any other level
 * shows a message. The nodes of the page rendered last are kept in a static array so FindItem can
 * look one up by level ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

/// <summary>
/// 选关 page界面中每一页的关卡格子渲染
/// </summary>
public class ChooseLevel_PageItemRender : DynamicInfinityItem
{
    /// <summary>
    /// Shared by every page instance and overwritten on each UpdateLevelPage call, so it only ever
    /// holds the nodes of the page rendered last.
    /// </summary>
    public static LevelRenderNode[] curLevelsRenders;

    /// <summary>
    /// Returns null when no page has rendered yet or no node is bound to lvID; BindDataID holds the
    /// level ID as a decimal string, so pass the full ID such as "1003".
    /// </summary>
    public static LevelRenderNode FindItem(string lvID)
    {
        return curLevelsRenders?.FirstOrDefault(x => x.BindDataID == lvID);
    }
    protected override void OnRenderer()
    {
        base.OnRenderer();

        // 判断这页是不是空数据的
        List<int> m_Data = GetData<List<int>>();
        int state = 0;
        // A first entry of 0 counts as a padding page: state 1 goes to the page's display switch
        // and rendering stops before any node is touched.
        if (m_Data == null || m_Data.Count == 0 || m_Data[0] == 0)
        {
            state = 1;
        }

        var displayTool = GetComponent<DisplayChildSwitchTool>();
        displayTool?.Display(state);

        // 空格不显示内容
        if (state != 0) { return; }

        UpdateLevelPage(m_Data);
    }

    void UpdateLevelPage(List<int> m_Data)
    {
        // Refreshed on every call, including the re-render after an ad unlock, so FindItem sees
        // the current nodes.
        curLevelsRenders = GetComponentsInChildren<LevelRenderNode>();
        int lvLastUnlock = Singleton<GameDataManager>.Instance.GetLastUnlockLevelID();

        int len = curLevelsRenders.Length;
        for (int i = 0; i < len; i++)
        {
            // Declared per node, so each click handler keeps its own node.
            LevelRenderNode curRenderLevel = curLevelsRenders[i];
            curRenderLevel.Reset();
            // Mathf.Repeat wraps the child index into 0..5, so the page reads at most six levels;
            // with twelve children, child 7 would read m_Data[1].
            int lvIndex = (int)Mathf.Repeat(i, 6f);

            // 数据中没有次关数据
            if (lvIndex >= m_Data.Count)
            {
                // Children past the end of the data stay in their reset state, with no listener
                // and no bound ID.
                curRenderLevel.name = "NoData";
                continue;
            }

            // 取得关卡数据
            int levelID = m_Data[lvIndex];
            bool isUnlock = Singleton<GameDataManager>.Instance.IsLevelUnlock(levelID);
            bool isNextLv = levelID == lvLastUnlock + 1;
            // A level counts as passed once its ClearCount is above zero, whatever its unlock
            // state.
            bool isPassed = Singleton<GameDataManager>.Instance._PlayState.PlayRiddleStates.Get(levelID).ClearCount > 0;

            // 选关界面UI显示
            curRenderLevel.UpdateLevelData(levelID);
            curRenderLevel.SetLock(!isUnlock);

            // 指导部分，若当前玩到的最后一关，显示提示动画
            if (lvLastUnlock == levelID && !MonoSingleton<GuideManager>.Instance.CheckCanGuide(GuideID.EnterRiddle))
            {
                // The hint animation goes only on the last unlocked level, and only when the
                // EnterRiddle guide cannot run; a passed level then gets SetState(Done) below,
                // which replaces it.
                curRenderLevel.SetState(PerLevelIcon_State.PlayNotice);
            }

            // Reset removed earlier listeners, so re-rendering does not stack handlers; the
            // selection event receives this page and the level ID.
            if (isUnlock) {

                //可解锁关卡，选关选关选关~
                curRenderLevel.button.onClick.AddListener(() =>
                {
                    if (OnSelectHandler != null) OnSelectHandler(this, levelID);
                });

                if (isPassed) {
                    curRenderLevel.SetState(PerLevelIcon_State.Done);
                }

            } else if(isNextLv) {

                //更新下一个要解锁的关卡，显示AD按钮，解锁关卡
                curRenderLevel.SetState(PerLevelIcon_State.AdButton);
                curRenderLevel.button.onClick.AddListener(() =>
                {
                    // The unlock happens only in the reward callback; the page is then rebuilt
                    // from the same data, so the following level becomes the new ad target.
                    Singleton<AdPlayManager>.Instance.PlayReward(() =>
                    {
                        Singleton<GameDataManager>.Instance.UnlockLevel(levelID);
                        UIRoot.Instance.ShowMessageCenter("解锁关卡");
                        curRenderLevel.SetState(PerLevelIcon_State.NONE);

                        EventCentre.Broadcast(GameEventType.AD_UnlockLevel, new AD_UnlockLevel { LevelID = levelID.ToString() });
                        UpdateLevelPage(m_Data);

                    });
                });

            } else {

                //不是可解锁关卡， 提示上一关没解决
                curRenderLevel.button.onClick.AddListener(() =>
                {
                    UIRoot.Instance.ShowMessageCenter("完成上一关后解锁");
                });
            }
        }
    }
}
