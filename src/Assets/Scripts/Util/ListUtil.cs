/*
 * Works on lists and dictionaries: an in-place shuffle and a weighted random pick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// リスト関連の共通処理
/// </summary>
public class ListUtil
{
	public static List<T> Shuffle<T> (List<T> list)
	{
		for (int i = 0; i < list.Count; ++i)
		{
			T temp = list[i];
			// The integer Range excludes its maximum, so each slot swaps with a random index from
			// i to Count-1, and the same list instance is returned.
			int randomIndex = UnityEngine.Random.Range(i, list.Count);
			list[i] = list[randomIndex];
			list[randomIndex] = temp;
		}
		return list;
	}

	public static T DrawRandom<T>(Dictionary<T, int> items, T defaultValue)
	{
		// 確率の合計取得
		int totalProbability = 0;
		foreach (KeyValuePair<T, int> item in items)
		{
			totalProbability += item.Value;
		}

		// 抽選
		int result = UnityEngine.Random.Range(0, totalProbability);

		int total = 0;
		// Weights are cumulative: with {a:1, b:3} the total is 4, a draw of 0 gives a and a draw
		// of 1 to 3 gives b. An empty dictionary matches nothing and returns defaultValue.
		foreach (KeyValuePair<T, int> item in items)
		{
			total += item.Value;
			if (result < total)
			{
				return item.Key;
			}
		}

		return defaultValue;
	}
}
