/*
 * Wires game events to analytics reporting and to the riddle-level bookkeeping that goes with
 * them. Init registers the handlers, starts TalkingData with the channel ID, sets up an anonymous
 * account keyed by the device and reports the furthest unlocked level. Riddle handlers read and
 * update the level state in GameDataManager's current riddle data, so that data must be set before
 * those events fire. Apart from the hangup entry counter, the remaining handlers only send
 * analytics events.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameStatistics
{
    TDGAAccount account;
    public void Init()
    {
        // UpdateLevel below uses the account field, so it must stay after SetAccount.
        AddListener();

        TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", ChannelString.GetChannelID().ToString());
        account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
        account.SetAccountType(AccountType.ANONYMOUS);
        account.SetGameServer(Application.version);

        UpdateLevel(Singleton<GameDataManager>.Instance.GetLastUnlockLevelID());

        Debug.Log("GA init complete");
    }


    void AddListener()
    {
        EventCentre.AddListener(GameEventType.OnEnterRiddleGame, OnEnterRiddleGame);
        EventCentre.AddListener(GameEventType.OnEnterHangUpGame, OnEnterHangUpGame);
        EventCentre.AddListener(GameEventType.OnRiddleStepComplete, OnRiddleStepComplete);
        EventCentre.AddListener(GameEventType.OnRiddleStepFail, OnRiddleStepFail);
        EventCentre.AddListener(GameEventType.OnCompleteRiddleGame, OnCompleteRiddleGame);
        EventCentre.AddListener(GameEventType.OnEducateSuc, OnEducateSuc);

        EventCentre.AddListener(GameEventType.ClasscommitteeCreate, AD_ClasscommitteeCreate);

        EventCentre.AddListener<OnEducateFailArgs>(GameEventType.OnEducateFail, OnEducateFail);
        EventCentre.AddListener<OnAllRightSelectArgs>(GameEventType.OnAllRightSelect, OnAllRightSelect);
        EventCentre.AddListener<OnItemLvUpArgs>(GameEventType.OnItemLvUp, OnItemLvUp);

        EventCentre.AddListener<AD_ItemLevelUpContinueArgs>(GameEventType.AD_ItemLevelUpContinue, AD_ItemLevelUpContinue);
        EventCentre.AddListener<PayHintArgs>(GameEventType.PayHint, PayHint);
        EventCentre.AddListener<OnGetADHintArgs>(GameEventType.OnGetADHint, OnGetADHint);
        EventCentre.AddListener<OnSignSucArgs>(GameEventType.OnSignSuc, OnSignSuc);
        EventCentre.AddListener<OnGetHpInShopArgs>(GameEventType.OnGetHpInShop, OnGetHpInShop);
        EventCentre.AddListener<OnNoticeGetHPInShopArgs>(GameEventType.OnNoticeGetHPInShop, OnNoticeGetHPInShop);
        EventCentre.AddListener<AD_MonthTestArgs>(GameEventType.AD_MonthTest, AD_MonthTest);
        EventCentre.AddListener<AD_FinalTestArgs>(GameEventType.AD_FinalTest, AD_FinalTest);
        EventCentre.AddListener<AD_OffLineArgs>(GameEventType.AD_OffLine, AD_OffLine);
        EventCentre.AddListener<EducateBonusArgs>(GameEventType.EducateBonusHP, EducateBonusHP);
        EventCentre.AddListener<AD_UnlockLevel>(GameEventType.AD_UnlockLevel, AD_UnlockLevel);
    }

    void UpdateLevel(int levelID)
    {
        // Level IDs are offset by 1000 and clamped to 0..1000, so ID 1003 reports level 3 and any
        // ID below 1000 reports 0.
        levelID = Mathf.Clamp(levelID - 1000, 0, 1000);
        account.SetLevel(levelID);
    }

    void OnEnterRiddleGame()
    {
        RiddleLevelState levelState = Singleton<GameDataManager>.Instance._CurrentRiddleData._RiddleLevelState;
        // HP is charged only on the first play of a level, as configured; replays are free.
        if (levelState.PlayCount == 0)
        {
            Singleton<GameDataManager>.Instance.ChangeHP_By_Notice(Singleton<GameDataManager>.Instance._GameConfig.HpChangeFirstEnterRiddleGame);
        }

        // PlayCount is incremented after the first-play check, so that check sees 0 only on the
        // first entry.
        levelState.PlayCount++;
        Singleton<GameDataManager>.Instance.SaveLevelPlayStatus();

        TDGAMission.OnBegin(levelState.ID.ToString());
    }

    void OnRiddleStepComplete()
    {
        // Advancing the progress moves CurStep to the next step entry, which CurStep creates on
        // demand.
        Singleton<GameDataManager>.Instance._CurrentRiddleData._RiddleLevelState.PlayProgress++;
        Singleton<GameDataManager>.Instance.SaveLevelPlayStatus();
    }

    void OnRiddleStepFail()
    {
        RiddleLevelState levelState = Singleton<GameDataManager>.Instance._CurrentRiddleData._RiddleLevelState;
        // Reports the failure with the current step index; progress is not changed here.
        TDGAMission.OnFailed(levelState.ID.ToString(),string.Format("当前步骤序号:{0}",levelState.PlayProgress));

        GA_Helper.Send_GAEvent("体力消耗", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("错误线索", string.Format("关卡{0}_谜题{1}", levelState.ID, levelState.PlayProgress)) });
    }

    void OnCompleteRiddleGame()
    {
        RiddleLevelState levelState = Singleton<GameDataManager>.Instance._CurrentRiddleData._RiddleLevelState;
        // Progress resets to 0 on completion, so a replay starts at the first step.
        levelState.PlayProgress = 0;

        // A student is added only on the first clear. The counter is incremented afterwards, so
        // the check sees 0 just once.
        if (levelState.ClearCount == 0)
        {
            Singleton<GameDataManager>.Instance.AddStudent();
        }
        levelState.ClearCount++;

        // Unlocks the next level by ID arithmetic, so finishing 1004 unlocks 1005. The level is
        // reported only if it is at or beyond the last unlocked ID, so replaying an older level
        // never lowers the reported level.
        int lastUnlockID = Singleton<GameDataManager>.Instance._CurrentRiddleData.ID + 1;
        Singleton<GameDataManager>.Instance.UnlockLevel(lastUnlockID);
        if (lastUnlockID >= Singleton<GameDataManager>.Instance.GetLastUnlockLevelID())
        {
            UpdateLevel(lastUnlockID);
        }

        TDGAMission.OnCompleted(levelState.ID.ToString());


    }

    void OnAllRightSelect(OnAllRightSelectArgs args)
    {
        GA_Helper.Send_GAEvent("通关体力奖励", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("玩家选择", args.isNextLevel ? "下一关" : "教育") });
    }

    void OnEnterHangUpGame()
    {
        // The entry counter is saved at once, unlike the education success count below.
        Singleton<GameDataManager>.Instance._PlayState.PlayHangupStates.EnterHangUpGameTimes++;
        Singleton<GameDataManager>.Instance.SaveLevelPlayStatus();
    }

    void OnEducateSuc()
    {
        // Counts the success without saving it here.
        Singleton<GameDataManager>.Instance._CurrentRiddleData._RiddleLevelState.EducateSucCount++;
    }

    void OnEducateFail(OnEducateFailArgs args)
    {
        if (!args.selectGiveup)
        {
            GA_Helper.Send_GAEvent("看广告得奖励", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("触发方式", "教育失败重试") });
        }
        // Sent for both choices, with the choice as the value. The retry case also logs an
        // ad-reward trigger above.
        GA_Helper.Send_GAEvent("通关体力奖励", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("玩家选择", args.selectGiveup ? "算了" : "重试") });

    }

    void OnItemLvUp(OnItemLvUpArgs args)
    {
        // The item ID goes into the key and the level into the value, so each item gets its own
        // key.
        GA_Helper.Send_GAEvent("挂机_升级", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct(string.Format("物品ID_{0}", args.itemID), string.Format("物品等级_{0}", args.itemLv)) });
    }

    void AD_ItemLevelUpContinue(AD_ItemLevelUpContinueArgs args)
    {
        if (args.isAdBonus)
        {
            GA_Helper.Send_GAEvent("看广告得奖励", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("触发方式", "道具连升") });
        }
        GA_Helper.Send_GAEvent("看广告道具连升", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("玩家选择", args.isAdBonus ? "连升" : "不连升") });

    }

    void PayHint(PayHintArgs args)
    {
        // Marks the hint as paid for the step at the current progress, creating that step entry if
        // needed, and saves before reporting.
        Singleton<GameDataManager>.Instance._CurrentRiddleData._RiddleLevelState.CurStep.HasPayHint = true;
        Singleton<GameDataManager>.Instance.SaveLevelPlayStatus();
        GA_Helper.Send_GAEvent("体力消耗", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("查看提示", string.Format("关卡{0}_谜题{1}", args.leveID, args.step)) });
    }

    void OnGetADHint(OnGetADHintArgs args)
    {
        GA_Helper.Send_GAEvent("看广告得奖励", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("触发方式", "获得答案") });
        // Sends two events: the shared ad-reward counter and a per-level event keyed by level and
        // progress.
        GA_Helper.Send_GAEvent("关卡中看广告获得答案", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("关卡ID_步骤ID", string.Format("{0}_{1}", args.LevelID, args.Progress)) });
    }

    void OnSignSuc(OnSignSucArgs args)
    {
        if (args.isAdBonus)
        {
            GA_Helper.Send_GAEvent("看广告得奖励", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("触发方式", "广告签到") });
        }
        // The month, final and offline handlers repeat this pattern: an ad-reward event only when
        // the ad bonus was taken, then a choice event either way.
        GA_Helper.Send_GAEvent("签到奖励", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("玩家选择", args.isAdBonus ? "多倍领取" : "普通领取") });

    }

    void OnGetHpInShop(OnGetHpInShopArgs args)
    {
        GA_Helper.Send_GAEvent("看广告得奖励", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("触发方式", "主动获得体力") });
    }

    void OnNoticeGetHPInShop(OnNoticeGetHPInShopArgs args)
    {
        GA_Helper.Send_GAEvent("看广告得奖励", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("触发方式", "被动获得体力") });
    }

    void AD_ClasscommitteeCreate()
    {
        // Fires on every patrol start that ClassCommittee broadcasts, including restarts through
        // AddTime.
        GA_Helper.Send_GAEvent("看广告得奖励", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("触发方式", "获得班委") });
    }

    void AD_MonthTest(AD_MonthTestArgs args)
    {
        if (args.isAdBonus)
        {
            GA_Helper.Send_GAEvent("看广告得奖励", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("触发方式", "月考奖励") });
        }
        GA_Helper.Send_GAEvent("月考奖励", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("玩家选择", args.isAdBonus ? "多倍领取" : "普通领取") });

    }

    void AD_FinalTest(AD_FinalTestArgs args)
    {
        if (args.isAdBonus)
        {
            GA_Helper.Send_GAEvent("看广告得奖励", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("触发方式", "高考奖励") });
        }
        GA_Helper.Send_GAEvent("高考奖励", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("玩家选择", args.isAdBonus ? "多倍领取" : "普通领取") });

    }

    void AD_OffLine(AD_OffLineArgs args)
    {
        if (args.isAdBonus)
        {
            GA_Helper.Send_GAEvent("看广告得奖励", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("触发方式", "离线收益") });
        }
        GA_Helper.Send_GAEvent("离线奖励", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("玩家选择", args.isAdBonus ? "多倍领取" : "普通领取") });

    }

    void EducateBonusHP(EducateBonusArgs args)
    {
        if (args.isAdBonus)
        {
            GA_Helper.Send_GAEvent("看广告得奖励", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("触发方式", "教育成功多倍奖励") });
        }
        GA_Helper.Send_GAEvent("通关体力奖励", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("玩家选择", args.isAdBonus ? "多倍广告" : "奖励") });
    }

    void AD_UnlockLevel(AD_UnlockLevel args)
    {
        GA_Helper.Send_GAEvent("看广告得奖励", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("触发方式", "解锁关卡") });
        // LevelID goes through GA_Struct, which converts it to text with ToString.
        GA_Helper.Send_GAEvent("看广告提前解锁关卡", new List<GA_Helper.GA_Struct>() { new GA_Helper.GA_Struct("关卡ID:",args.LevelID) });
    }


}
