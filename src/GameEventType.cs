using System;

/// <summary>
/// No member has an explicit value, so each number is its position. Add new events at the end,
/// because inserting or reordering changes the stored number of every later event.
/// </summary>
[Serializable]
public enum GameEventType
{
    PerSecond,                      //每秒更新
    OnAppPause,			//应用进入(后台/前台)
    OnLanguageChanged,     //语言发生更改

    //游戏状态事件
    OnEnterRiddleGame,          //进入解谜游戏
    OnEnterHangUpGame,          //进入挂机游戏

    //解谜事件
    OnRiddleStepComplete,       //完成解谜游戏的某一步
    OnRiddleStepFail,           //解谜游戏某一步失败
    OnCompleteRiddleGame,       //完成解谜游戏

    OnEducateSuc,               //教育学生（辅导）成功
    ClasscommitteeCreate,       //获得班委
    OnItemLvUp,                 //升级
    OnGetStudent,               //获得学生
    OnChangeLearnPoint,         //升级获得学识点
    OnGetHeartPoint,            //获得爱心
    OnEducateFail,              //教育学生（辅导）失败
    OnSignSuc,                  //签到成功
    OnAllRightSelect,           //All right选择事件

    OnPatrolStart,              //点击巡堂开始
    OnPatrolFinish,             //完成巡堂

    EducateBonusHP,             //教育奖励爱心
    PayHint,                    //购买lvup继续后的 钻石提示 间隔3s
    OnGetADHint,                //提示按钮点击获得lvup继续 减去3s提示

    OnGetHpInShop,              //购买亮起
    OnNoticeGetHPInShop,        //获得爱心提示  
    AD_MonthTest,               //广告触发月考 
    AD_FinalTest,               //广告触发期末考 
    AD_OffLine,                 //广告触发离线收益 
    AD_UnlockLevel, //广告触发解锁关卡
    AD_ItemLevelUpContinue, // 广告触发关卡连升无上限
}
