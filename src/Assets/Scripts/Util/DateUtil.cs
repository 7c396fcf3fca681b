using System;
using UnityEngine;

public class DateUtil : MonoBehaviour
{
	private static readonly DateTime UNIX_EPOCH = CreateUnixEpoch();

	/// <summary>
	/// UNIX時間の基準日時を作成
	/// </summary>
	public static DateTime CreateUnixEpoch()
	{
		// Kind is Utc so that subtracting ToUniversalTime values gives a true offset.
		return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
	}

	/// <summary>
	/// UnixTimeフォーマットから日時に
	/// </summary>
	public static DateTime ToDateTimeFromUnixTime(double unixTime)
	{
		DateTime dateTime = CreateUnixEpoch ();
		dateTime = dateTime.AddSeconds (unixTime);
		return dateTime;
	}

	/// <summary>
	/// UnixTimeフォーマットから日時に
	/// </summary>
	public static DateTime ToDateTimeFromUnixTimeWithTimezone(double unixTime)
	{
		DateTime dateTime = ToDateTimeFromUnixTime (unixTime);

		// Uses the local offset in effect now and applies it to any date. The result keeps the Utc
		// kind.
		TimeSpan span = DateTime.Now - DateTime.UtcNow;
		return dateTime + span;
	}

	/// <summary>
	/// 日時をUNIX時間に変換
	/// </summary>
	public static long ToUnixTimeFromDateTime(DateTime dateTime)
	{
		// Local and Unspecified kinds are both converted as local time. The cast truncates toward
		// zero, so 1.9 seconds becomes 1.
		double nativeSeconds = (dateTime.ToUniversalTime () - DateUtil.UNIX_EPOCH).TotalSeconds;
		return (long)nativeSeconds;
	}

	/// <summary>
	/// 日時をUNIX時間に変換（ミリ秒）
	/// </summary>
	public static long ToUnixTimeMillisecondsFromDateTime(DateTime dateTime)
	{
		double nativeSeconds = (dateTime.ToUniversalTime () - UNIX_EPOCH).TotalMilliseconds;
		return (long)nativeSeconds;
	}

	/// <summary>
	/// 日時をYYYY年MM月dd日に変換
	/// </summary>
	/// <returns>The YYYMMD dfrom date time.</returns>
	/// <param name="dateTime">Date time.</param>
	public static string ToYYYYMMDDFromDateTime(DateTime dateTime)
	{
		// The output includes the Japanese year, month and day markers and follows the current
		// culture's calendar.
		return 	dateTime.ToString("yyyy年MM月dd日");
	}

	/// <summary>
	/// 日時をYYYY年MM月dd日HH:MMに変換
	/// </summary>
	/// <returns>The YYYMMD dhhmmfrom date time.</returns>
	/// <param name="dateTime">Date time.</param>
	public static string ToYYYYMMDDHHMMFromDateTime(DateTime dateTime)
	{
		return 	ToYYYYMMDDFromDateTime(dateTime) + " " + dateTime.ToString("HH:mm");
	}
}
