/*
 * Shows heart points and a countdown to the next automatic point, refreshing every second and on
 * heart-point gain while the panel is enabled. Each refresh also grants HP for the whole recovery
 * cycles that have passed since the stored recovery timestamp.
 */
using UnityEngine;
using UnityEngine.UI;

public class HpPanel : MonoBehaviour
{
	public Text txtHeartPoint;

	public Text txtRecoverTime;

	public UIButton PlusHP;

	private void OnEnable()
	{
		PlusHP.onClick.AddListener(OnClickPlusHP);
		EventCentre.AddListener(GameEventType.PerSecond, UpdateHeartPoint);
		EventCentre.AddListener(GameEventType.OnGetHeartPoint, UpdateHeartPoint);
		UpdateHeartPoint();
	}

	private void OnDisable()
	{
		PlusHP.onClick.RemoveListener(OnClickPlusHP);
		EventCentre.RemoveListener(GameEventType.PerSecond, UpdateHeartPoint);
		EventCentre.RemoveListener(GameEventType.OnGetHeartPoint, UpdateHeartPoint);
	}

	private void OnClickPlusHP()
	{
		MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_Shop_HP>(PopWindowName.Pop_Shop_HP);
	}

	public void UpdateHeartPoint()
	{
		txtHeartPoint.text = Singleton<GameDataManager>.Instance._PlayerData.heartPoint.ToString();
		// At or above the cap no countdown shows, and the timestamp is held at now, so cycles
		// start counting only once HP drops below the cap.
		if (Singleton<GameDataManager>.Instance.HeartPoint >= Singleton<GameDataManager>.Instance._GameConfig.AutoRecoverMaxHp)
		{
			txtRecoverTime.text = "";
			Singleton<GameDataManager>.Instance._PlayerData.lastRecoverHP_Timestamp = TimeHelp.NowTimeStampTicks;
			return;
		}
		int nowTimeStampTicks = TimeHelp.NowTimeStampTicks;
		int lastRecoverHP_Timestamp = Singleton<GameDataManager>.Instance._PlayerData.lastRecoverHP_Timestamp;
		int num = (int)Singleton<GameDataManager>.Instance._GameConfig.HpRecoverCycle;
		// Example: with a 300 cycle and 700 elapsed there are 2 whole cycles (num5) and 100 into
		// the next, so 200 seconds remain, shown as 03:20.
		int num2 = nowTimeStampTicks - lastRecoverHP_Timestamp;
		int num3 = num2 % num;
		int num4 = num - num3;
		int num5 = num2 / num;
		int num6 = Mathf.Max(0, num4);
		txtRecoverTime.text = $"{(num6 / 60).ToString().PadLeft(2, '0')}:{(num6 % 60).ToString().PadLeft(2, '0')}后+1";
		if (num5 <= 0)
		{
			return;
		}
		DebugTools.LogWithClass<HpPanel>($"HP current {Singleton<GameDataManager>.Instance.HeartPoint} , recover cycle {num},recover second {num6}");
		// If the gained cycles would reach the cap, ChangeHP gets the cap value itself and the
		// timer restarts at now.
		if (Singleton<GameDataManager>.Instance.HeartPoint + num5 >= Singleton<GameDataManager>.Instance._GameConfig.AutoRecoverMaxHp)
		{
			Singleton<GameDataManager>.Instance._PlayerData.lastRecoverHP_Timestamp = nowTimeStampTicks;
			Singleton<GameDataManager>.Instance.ChangeHP(Singleton<GameDataManager>.Instance._GameConfig.AutoRecoverMaxHp);
		}
		else
		{
			// Below the cap the timestamp moves back by the partial cycle, so the 100 seconds
			// already counted in the example carry over.
			Singleton<GameDataManager>.Instance._PlayerData.lastRecoverHP_Timestamp = nowTimeStampTicks - num3;
			Singleton<GameDataManager>.Instance.ChangeHP_By(num5);
		}
	}
}
