/*
 * Serializable game tuning values, with GameConfigs wrapping a list of them. Most fields are plain
 * data, some with defaults; HpChangeFirstEnterRiddleGame is computed on every read from the
 * current riddle.
 */
using UnityEngine;
using System; //默认动作
using System.Collections.Generic; //IList接口

public class GameConfigs
{
    public List<GameConfig> gameConfigs;
}


[Serializable]
public class GameConfig
{
    public float HpRecoverCycle;
    public float SecondPerDay;
    public int AutoRecoverMaxHp;
    public float[] SleepLimit;
    public int MaxBookNumber;
    public int MatriculateCycle;
    public float MonthGiftLifeTime;
    public float ClassCommitteePatrolTime;
    public int LimitOutlineBonus;
    public int DefaultHP;
    public float TeacherChaseReleaseSpeed;
    public int HpChangeFirstEnterRiddleGame
    {
        get
        {
            // Returns 0 for riddle IDs up to 1002 and -2 above that, so ID 1002 gives 0 and 1003
            // gives -2; it reads GameDataManager on each access.
            if (Singleton<GameDataManager>.Instance._CurrentRiddleData.ID <= 1002)
            {
                return 0;
            }
            return -2;
        }
    }

    public int ChaseCountDown = 5;
    public int Pay_Hint = 3;
    public int PassLvBonus=1;
    public int Bonus_Educate_Ad = 5;
    public int Bonus_Shop_Ad = 5;
    public float autoCloseFinalTestSecond = 5;
    public float Reward_MonthTestMult = 5;
    public float Reward_FinalTestMult = 10;
}
