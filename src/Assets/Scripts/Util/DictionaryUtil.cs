using System;
using UnityEngine;

public class DictionaryUtil
{
	/// <summary>
	/// ゲット報酬種別を文字列にして取得する
	/// </summary>
	/// <returns>The dictionary reward type string.</returns>
	/// <param name="type">Type.</param>
	public static string GetDictionaryRewardTypeString(GameDef.DICTIONARY_REWARD_TYPE type)
	{
		switch (type) {
		case GameDef.DICTIONARY_REWARD_TYPE.REGISTER:
			return "登録した虫";
		case GameDef.DICTIONARY_REWARD_TYPE.STAR:
			return "星の数";
		}

		// Types not listed return an empty string rather than throwing.
		return string.Empty;
	}
}
