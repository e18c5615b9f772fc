/// <summary>
/// Names pop-up windows with explicit values running from 0 to 18. The groups follow their section
/// comments: shared pops, riddle, educate talk, hang-up, more games, server time sync, unreliable
/// network and new version.
/// </summary>
public enum PopWindowName
{
    //公共弹框
    Pop_Setting = 0,                //设置
    Pop_Sign = 1,                   //签到
    Pop_Shop_HP = 2,                //广告弹窗 
    Pop_MonthTest = 3,              //月考测试
    Pop_FinalTest = 4,              //期末测试

    //解谜弹框
    Pop_Riddle_Suc = 5,
    Pop_Riddle_AllRight = 6,
    Pop_Riddle_Fail = 7,
    Pop_Riddle_Hint = 8,

    //谈话弹框
    Pop_Educate_Bonus = 9,
    Pop_Educate_Fail = 10,

    //挂机弹框
    Pop_OffLineBonus = 11,
    Pop_GetStudent = 12,
    Pop_ClassCommittee = 13,
    Pop_LvUpBonus = 14,

    //更多游戏弹窗
    Pop_MoreGame = 15,

    Pop_SyncServerTime = 16,

    //不可靠的网络弹窗
    Pop_UnReliable = 17,

    //新版本更新弹窗
    Pop_NewVersion = 18,
}
