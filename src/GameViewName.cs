/// <summary>
/// Values follow position, so GameView_HangUp is 0. Append new views at the end.
/// </summary>
public enum GameViewName
{
    //游戏类型
    GameView_HangUp,            //挂机游戏
    GameView_Riddle,            //解谜游戏
    GameView_Educate,           //教育（谈话）
}
