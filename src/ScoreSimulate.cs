/*
 * Simulates an exam for every student. Create clamps a level to the configured table, splits the
 * student count across score buckets by that level's probabilities and draws a random score per
 * student to get an average. It then evaluates a bonus expression from item 1004's level and
 * value. FinalBonus scales that basic bonus by the constructor's multiplier and caches the result
 * until Reset clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ScoreSimulate : IScoreSimulate
{
	private string _basictBonus;

	private string _finalBonus;

	private int _lv;

	private int _totalStudentNumber;

	private readonly float _bonusMultBase = 1f;

	public int _averageScore { get; private set; }

	public int[] _scoreDistribute { get; private set; }

	public ScoreSimulate(float bonusMult)
	{
		_bonusMultBase = bonusMult;
		Reset();
	}

	public void Reset()
	{
		_finalBonus = "";
	}

	public void Create(int lv)
	{
		List<ScoreSimulateConfig> scoreSimulateConfigs = Singleton<GameDataManager>.Instance._ScoreSimulateConfigs.scoreSimulateConfigs;
		// A level outside the table uses the nearest entry.
		_lv = Mathf.Clamp(lv, 0, scoreSimulateConfigs.Count - 1);
		GenerateScore(scoreSimulateConfigs[_lv].scoreArray);
		GenBasicBonus();
	}

	private int Level2Score(int lv)
	{
		int num = 0;
		int num2 = 700;
		if (lv <= 0)
		{
			num = 0;
			num2 = 400;
		}
		else if (lv >= 7)
		{
			num = 700;
			num2 = 700;
		}
		else
		{
			// A student in bucket 3 scores in [500,550). Bucket 0 uses [0,400), and bucket 7 and
			// up gives exactly 700.
			num = 350 + lv * 50;
			num2 = 400 + lv * 50;
		}
		return UnityEngine.Random.Range(num, num2);
	}

	private void GenerateScore(float[] probability)
	{
		_totalStudentNumber = Singleton<GameDataManager>.Instance._PlayerData.studentTotal.Count;
		int num = probability.Length;
		_basictBonus = "";
		_averageScore = 0;
		_scoreDistribute = new int[num];
		float num2 = 0f;
		int num3 = 0;
		for (int i = 0; i < num; i++)
		{
			// Counts are floored. When probabilities sum to 1, within float error, the last bucket
			// takes the rounding remainder. For 10 students at 0.25/0.25/0.5, the counts are 2, 2,
			// 5 and the last becomes 6.
			_scoreDistribute[i] = (int)((float)_totalStudentNumber * probability[i]);
			_scoreDistribute[i] = Mathf.Clamp(_scoreDistribute[i], 0, _totalStudentNumber);
			num3 += _scoreDistribute[i];
			num2 += probability[i];
			// A cumulative sum above 1, beyond float error, throws.
			if (num2 > 1f && !Mathf.Approximately(num2, 1f))
			{
				throw new Exception("考试成绩分数分布异常");
			}
			if (Mathf.Approximately(num2, 1f))
			{
				int num4 = _totalStudentNumber - num3;
				_scoreDistribute[i] += num4;
				// Buckets after the one that brings the sum to 1 stay at zero.
				break;
			}
		}
		int num5 = 0;
		for (int j = 0; j < num; j++)
		{
			for (int k = _scoreDistribute[j]; k > 0; k--)
			{
				num5 += Level2Score(j);
			}
		}
		// The average is truncated by integer division.
		_averageScore = num5 / _totalStudentNumber;
	}

	private void GenBasicBonus()
	{
		LocalItemBonusData itemBonusValue = Singleton<GameDataManager>.Instance.GetItemBonusValue(1004);
		// If either field fails to parse, the basic bonus stays as the empty string set in
		// GenerateScore.
		if (int.TryParse(itemBonusValue.lastLv, out var result) && int.TryParse(itemBonusValue.lastValue, out var result2))
		{
			// With level L, value V and N students: 1.11^L*L*V*N*0.15 + 1.155^L*L*N*1.4. Example:
			// L=1, V=10, N=10 gives 16.65 + 16.17 = 32.82.
			string expression = $"1.11^{result}*{result}*{result2}*{_totalStudentNumber}*0.15+1.155^{result}*{result}*{_totalStudentNumber}*1.4";
			RPN rPN = new RPN();
			if (rPN.Parse(expression))
			{
				string oriPreciseValue = rPN.Evaluate().ToString();
				_basictBonus = oriPreciseValue;
				DebugTools.LogNormal($"获得考试奖励:{BigDecimal.SubFloat(oriPreciseValue, 0)} , 公式={expression}");
			}
			else
			{
				Debug.LogError($"考试奖励解析失败:公式={expression}");
			}
		}
	}

	public string FinalBonus()
	{
		// The product is computed once and then reused, and Create does not clear it, so Reset
		// must run before a new simulation can change FinalBonus.
		if (string.IsNullOrEmpty(_finalBonus))
		{
			_finalBonus = BigDecimal.Mul(_basictBonus, _bonusMultBase.ToString());
		}
		return _finalBonus;
	}
}
