/*
 * Wraps a ScoreSimulate: CreateBonus turns item 1004's current value into a level and runs the
 * simulation, and GetBonus multiplies the simulated final bonus by a separately set multiplier
 * string.
 */
using UnityEngine;

public class ScoreCreator
{
	private string bonusMult;

	public ScoreSimulate simulate { get; private set; }

	public ScoreCreator()
	{
		simulate = new ScoreSimulate(1f);
	}

	public ScoreCreator(float mult)
	{
		simulate = new ScoreSimulate(mult);
	}

	public void Reset()
	{
		bonusMult = "1";
		simulate.Reset();
	}

	public void SetBonusMult(float mult)
	{
		bonusMult = mult.ToString();
	}

	public string GetBonus()
	{
		return BigDecimal.Mul(bonusMult, simulate.FinalBonus());
	}

	public virtual void CreateBonus()
	{
		if (float.TryParse(Singleton<GameDataManager>.Instance.GetItemBonusValue(1004).lastValue, out var result))
		{
			simulate.Create(ItemBonus2Level((int)result));
		}
	}

	private int ItemBonus2Level(int bonus)
	{
		// Each 50 above 300 is one level: a value of 420 gives level 2, and any value under 350
		// gives 0.
		return Mathf.Max(0, (bonus - 300) / 50);
	}
}
