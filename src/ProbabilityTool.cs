/*
 * Returns true with probability successRate, a 0-to-1 fraction.
 */
using UnityEngine;

public class ProbabilityTool 
{
	/// <summary>
	/// 概率工具
	/// </summary>
	public static bool Simulation(float successRate)
	{
		return Random.Range(0f, 100f) < successRate * 100f;
	}
}
