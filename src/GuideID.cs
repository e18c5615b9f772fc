using System;

/// <summary>
/// Null is 0, which is the default of an unset field. Keep it first.
/// </summary>
[Serializable]
public enum GuideID
{
    Null,           //没有引导

    EnterRiddle,    //开局进入解谜游戏
    Riddle,         //解谜游戏
    EnterHangUpGame,   //开局进入挂机游戏
    HangUpGame,      //挂机游戏

}
