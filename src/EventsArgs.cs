using UnityEngine;

/// <summary>
/// 通用的参数，该类已经过时，尽量避免用这种方式传参
/// </summary>
[System.Obsolete("尽量避免用这种方式传参，为每一个事件创建一个 EventTypeArgs")]
public class GA_Event_Args : GameEventSystem.IGameEventArgs
{
    /// <summary>
    /// Generic slots; the Obsolete attribute makes every use of this class raise a compiler
    /// warning.
    /// </summary>
    public string _value_text_1;
    public int _value_int_1;
    public int _value_int_2;
    public int _value_int_3;
    public bool _value_bool_1;

    public GA_Event_Args()
    {
    }
}

//数学家修改事件参数
public class OnChangeLearnPointArgs : GameEventSystem.IGameEventArgs
{
    /// <summary>
    /// The appended value travels as text, not as a number.
    /// </summary>
    public string appendValue;
}

public class OnAppPauseArgs : GameEventSystem.IGameEventArgs
{
    /// <summary>
    /// Carries the application pause flag to listeners.
    /// </summary>
    public bool isPause;
}

/// <summary>
/// 道具升级事件参数
/// </summary>
public class OnItemLvUpArgs : GameEventSystem.IGameEventArgs
{
    public string itemID;
    /// <summary>
    /// The level is sent as a string, not a number.
    /// </summary>
    public string itemLv;
}

/// <summary>
/// 广告继续道具升级事件参数
/// </summary>
public class AD_ItemLevelUpContinueArgs : GameEventSystem.IGameEventArgs
{
    public int continueLevelUpItemID;
    public bool isAdBonus;  //true 是激励广告参数，false 表示实际参数输入
}

/// <summary>
/// 广告继续下一个月，月考通过
/// </summary>
public class AD_MonthTestArgs : GameEventSystem.IGameEventArgs
{
    public bool isAdBonus;  //true 是激励广告参数，false 表示实际参数输入
}

/// <summary>
/// 广告继续下一个月，总考通过
/// </summary>
public class AD_FinalTestArgs : GameEventSystem.IGameEventArgs
{
    public bool isAdBonus; //true 是激励广告参数，false 表示实际参数输入
}

/// <summary>
/// 签到成功
/// </summary>
public class OnSignSucArgs : GameEventSystem.IGameEventArgs
{
    public int continuesDay;   //连续签到的次数
    public bool isAdBonus; //true 是激励广告参数，false 表示实际参数输入
}

/// <summary>
/// 离线收益
/// </summary>
public class AD_OffLineArgs : GameEventSystem.IGameEventArgs
{
    public bool isAdBonus; //true 是激励广告参数，false 表示实际参数输入
}

/// <summary>
/// Empty payload: the event itself is the message, typed only so the generic Broadcast can carry
/// it.
/// </summary>
public class OnGetHpInShopArgs : GameEventSystem.IGameEventArgs  //生命领取
{

}


/// <summary>
/// Empty payload, like OnGetHpInShopArgs, used for the broadcast that follows a claim.
/// </summary>
public class OnNoticeGetHPInShopArgs : GameEventSystem.IGameEventArgs  //生命领取 发广播
{

}


/// <summary>
/// 看广告获取提示
/// </summary>
public class OnGetADHintArgs : GameEventSystem.IGameEventArgs
{
    /// <summary>
    /// Identifies the level and the progress point the hint belongs to.
    /// </summary>
    public int LevelID;
    public int Progress;

}

public class EducateBonusArgs : GameEventSystem.IGameEventArgs  //广告直通教育者
{
    public bool isAdBonus; //true 是激励广告参数，false 表示实际参数输入
}

public class OnAllRightSelectArgs : GameEventSystem.IGameEventArgs
{
    public bool isNextLevel;
    public OnAllRightSelectArgs()
    {

    }
}

public class OnEducateFailArgs : GameEventSystem.IGameEventArgs
{
    public bool selectGiveup;
    public OnEducateFailArgs()
    {

    }
}


/// <summary>
/// 页面跳转事件
/// </summary>
public class PayHintArgs : GameEventSystem.IGameEventArgs
{
    /// <summary>
    /// Both values are strings; receivers convert them if they need numbers.
    /// </summary>
    public string leveID;
    public string step;
}


/// <summary>
/// 易解锁关卡
/// </summary>
public class AD_UnlockLevel : GameEventSystem.IGameEventArgs
{
    public string LevelID;
}
