/*
 * Static wrappers over Unity Analytics: two set user attributes, and three send custom events
 * carrying one parameter each. SendBootApp sends at most once per local calendar day, keyed on a
 * date string kept in UserPrefsManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class AnalyticsUtil : MonoBehaviour
{
	/// <summary>
	/// ユーザの年齢
	/// </summary>
	/// <param name="birthYear">Birth year.</param>
	public static void SetBirthYear(int birthYear)
	{
		Analytics.SetUserBirthYear (birthYear);
	}

	/// <summary>
	/// ユーザの性別
	/// </summary>
	/// <param name="gender">Gender.</param>
	public static void SetGender(Gender gender)
	{
		Analytics.SetUserGender (gender);
	}

	/// <summary>
	/// ユーザチュートリアル進行状況更新
	/// </summary>
	/// <param name="tutorialStatus">Tutorial status.</param>
	public static void SendTutorialStatus(int tutorialStatus)
	{
		string dataName = "UpdateTutorialStatus";
		Dictionary<string, object> dicParams = new Dictionary<string, object> ();
		dicParams.Add ("status", tutorialStatus);
		Analytics.CustomEvent(dataName, dicParams);
	}

	/// <summary>
	/// ゲーム初回起動
	/// </summary>
	public static void SendFirstBoot()
	{
		string dataName = "FirstBoot";
		Dictionary<string, object> dicParams = new Dictionary<string, object> ();
		dicParams.Add ("booted", 1);
		Analytics.CustomEvent(dataName, dicParams);
	}

	/// <summary>
	/// ゲーム起動（ユーザーごとに1日一回）
	/// </summary>
	/// <param name="userLevel">User level.</param>
	public static void SendBootApp(int userLevel)
	{
		DateTime now = DateTime.Now;
		// The zero-padded year, month and day make a fixed eight-character key, so month 3 becomes
		// "03" and string equality compares whole days.
		string currentDate = string.Format("{0:D4}{1:D2}{2:D2}", now.Year, now.Month, now.Day);

		// 保存されているBootDateを取得
		string pastBootDate = UserPrefsManager.GetBootDate();

		// The day boundary is local midnight because DateTime.Now is used. An empty stored date,
		// or one from another day, falls through; the date is saved before the event is sent.
		if (!string.IsNullOrEmpty(pastBootDate) && pastBootDate == currentDate) {
			return;
		}
		
		// 日付を保存、解析イベント送信
		UserPrefsManager.SaveBootDate(currentDate);
		string dataName = "BootApp";
		Dictionary<string, object> dicParams = new Dictionary<string, object> ();
		dicParams.Add("userLevel", userLevel);
		Analytics.CustomEvent (dataName, dicParams);
	}
}
