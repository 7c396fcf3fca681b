/*
 * Looks up display text by TextId. GetString builds the Japanese table on first use, caches it in
 * a static field and returns the entry for the id, or an empty string when the id has no entry.
 * Many entries are templates with {0} or {1} placeholders and Unity rich-text color tags; they are
 * returned unformatted for the caller to fill in.
 */
using System.Collections.Generic;
using UnityEngine;

public class StringDef
{
	/// <summary>
	/// Ids are grouped by number range: plain labels from 1, formatted labels from 1001, messages
	/// from 10001, and network or input errors from 20001. A new id needs a matching table entry,
	/// or GetString returns an empty string for it.
	/// </summary>
	public enum TextId
	{
		/// <summary>
		/// None has no table entry, so looking it up yields an empty string.
		/// </summary>
		None = -1,
		TEXT_START = 1,
		TEXT_RETRY = 2,
		TEXT_NONE = 3,
		TEXT_BACK = 4,
		TEXT_CLOSE = 5,
		TEXT_MAX = 6,
		TEXT_LEVEL = 7,
		TEXT_NO = 8,
		TEXT_VERSION = 9,
		TEXT_HYPHEN = 10,
		TEXT_VALUE_UNKNOWN = 11,
		TEXT_COIN = 12,
		TEXT_MATERIAL = 13,
		TEXT_RELEASE_INSECT_TICKET = 14,
		TEXT_INVALID_TIME = 1001,
		TEXT_CHANGE_ACCOUNT_LIMIT_DATE = 1002,
		DICTIONARY_UNKNOWN_NAME	 = 1003,
		MESSAGE_CONFIRM_DAILY_ITEM_SHUFFLE = 10001,
		MESSAGE_FAILED_DAILY_ITEM_SHUFFLE = 10002,
		MESSAGE_RECOVER_STAMINA= 10003,
		MESSAGE_QUEST_REMAIN_STAMINA= 10004,
		MESSAGE_QUEST_REMAIN_STAMINA_SHOOTING= 10005,
		MESSAGE_QUEST_STAMINA_SHORTAGE= 10006,
		MESSAGE_QUEST_STAMINA_SHORTAGE_PURCHASE= 10007,
		MESSAGE_GREETED = 10008,
		MESSAGE_QUEST_MISSION_DESCRIPTION = 10009,
		MESSAGE_BIRD_MISSION_HINT = 10010,
		MESSAGE_DICTIONARY_MISSION_HINT = 10011,
		MESSAGE_FORCE_RELOAD_DATE = 10012,
		MESSAGE_FORCE_RELOAD_TIME = 10013,
		MESSAGE_REVIEW_REQUEST = 10014,
		MESSAGE_CONNECTION_ERROR = 10015,
		MESSAGE_IAP_FAILED = 10016,
		MESSAGE_IAP_REMAIN_PRODUCT= 10017,
		MESSAGE_IAP_RESTORE_SUCCEED= 10018,
		MESSAGE_IAP_RESTORE_FAILED= 10019,
		MESSAGE_IAP_FINISH_RESTORE= 10020,
		MESSAGE_IAP_NOT_BILLING_RECORD= 10021,
		ERROR_NETWORK_CODE  = 20001,
		ERROR_NETWORK_COMMON = 20002,
		ERROR_NETWORK_RETRY_LATER = 20003,
		ERROR_NETWORK_CONFIRM_RETRY = 20004,
		ERROR_NETWORK_BACK_HOME = 20005,
		ERROR_INPUT_NAME = 20006,
		ERROR_INPUT_COMMON = 20007,
	}

	/// <summary>
	/// Stays null until GetStringDictionary first runs; after that the same dictionary instance
	/// serves every lookup.
	/// </summary>
	private static Dictionary<TextId, string> jpStrings = null;

	/// <summary>
	/// Builds a new dictionary on each call; GetStringDictionary calls it only while the cache is
	/// null. The collection initializer uses Add, so a duplicate key here would throw when the
	/// table is built.
	/// </summary>
	private static Dictionary<TextId, string> InitializeJpStrings() {
		return new Dictionary<TextId, string>() {
			{TextId.TEXT_START, "スタート"},
			{TextId.TEXT_RETRY, "リトライ"},
			{TextId.TEXT_NONE, "なし"},
			{TextId.TEXT_BACK, "戻る"},
			{TextId.TEXT_CLOSE, "閉じる"},
			{TextId.TEXT_MAX, "MAX"},
			{TextId.TEXT_LEVEL, "Lv"},
			{TextId.TEXT_NO, "No"},
			{TextId.TEXT_VERSION, "Version"},
			{TextId.TEXT_HYPHEN, "-"},
			{TextId.TEXT_VALUE_UNKNOWN, "---"},
			{TextId.TEXT_COIN, "コイン"},
			{TextId.TEXT_MATERIAL, "マテリアル"},
			{TextId.TEXT_RELEASE_INSECT_TICKET, "飼育キットチケット"},
			{TextId.TEXT_INVALID_TIME, "--:--:--"},
			{TextId.TEXT_CHANGE_ACCOUNT_LIMIT_DATE, "有効期限： <color=#902000>{0}</color>"},
			{TextId.DICTIONARY_UNKNOWN_NAME, "？？？？？？"},
			{TextId.MESSAGE_CONFIRM_DAILY_ITEM_SHUFFLE, "1日1回だけ、動画を見ることで日替わりアイテムの内容と購入状態をリセットできます。\n\nリセットしますか？"},
			{TextId.MESSAGE_FAILED_DAILY_ITEM_SHUFFLE, "動画のロードに失敗しました。\n通信状況をご確認の上、再度お試しください。\nそれでも解決しない場合は、アプリを再起動してお試しください。"},
			{TextId.MESSAGE_RECOVER_STAMINA, "スタミナが <color=#ff4040>+ {0}</color> 増えた！"},
			{TextId.MESSAGE_QUEST_REMAIN_STAMINA, "コンティニューしてもう一回チャレンジしますか？\n (残りスタミナ:{0})"},
			{TextId.MESSAGE_QUEST_REMAIN_STAMINA_SHOOTING, "コンティニューしてもう一回チャレンジしますか？ためたチャージ量は引き継がれます。\n (残りスタミナ:{0})"},
			{TextId.MESSAGE_QUEST_STAMINA_SHORTAGE, "スタミナが足りません。"},
			{TextId.MESSAGE_QUEST_STAMINA_SHORTAGE_PURCHASE, "スタミナが足りません。\n\nストアで購入しますか？"},
			{TextId.MESSAGE_GREETED, "他の探検者に{0}あいさつされた！\n\n{1} をゲットした！"},
			{TextId.MESSAGE_QUEST_MISSION_DESCRIPTION, "<color=#FF4008FF>{0}</color>をクリアしよう！"},
			{TextId.MESSAGE_BIRD_MISSION_HINT, "<color=#FF4008FF>{0}</color>\n\nに出現するよ！"},
			{TextId.MESSAGE_DICTIONARY_MISSION_HINT, "{0}を<color=#FF4008FF>{1}種</color>にしよう！"},
			{TextId.MESSAGE_FORCE_RELOAD_DATE, "日付が変わったため、画面を更新します。"},
			{TextId.MESSAGE_FORCE_RELOAD_TIME, "しばらくの間操作がなかったため、画面を更新します。"},
			{TextId.MESSAGE_REVIEW_REQUEST, "「{0}」を遊んでいただき、ありがとうございます。\n\nアプリをより良くするため、よろしければアプリの評価・レビューをお願いします！"},
			{TextId.MESSAGE_CONNECTION_ERROR, "通信できません。\n通信環境および端末設定をご確認の上再度お試しください。"},
			{TextId.MESSAGE_IAP_FAILED, "購入処理に失敗しました。\nお手数ですがアプリを再起動してお試しください。\n\nそれでも解決しない場合は、メニューの「お問い合わせ」からお問い合わせください。"},
			{TextId.MESSAGE_IAP_REMAIN_PRODUCT, "未完了の購入処理が残っています。\n処理を続行します。"},
			{TextId.MESSAGE_IAP_RESTORE_SUCCEED, "購入は全て正常に完了しています。"},
			{TextId.MESSAGE_IAP_RESTORE_FAILED, "リストアに失敗しました。\nお手数ですがアプリを再起動してお試しください。"},
			{TextId.MESSAGE_IAP_FINISH_RESTORE, "未完了の購入分\n\n<color=#ff4040>{0}</color>\n\nを付与しました！"},
			{TextId.MESSAGE_IAP_NOT_BILLING_RECORD, "ストアでの購入履歴がありません。\n処理をキャンセルしました。"},
			{TextId.ERROR_NETWORK_CODE, "(コード: {0})"},
			{TextId.ERROR_NETWORK_COMMON, "通信に失敗しました。"},
			{TextId.ERROR_NETWORK_RETRY_LATER, "通信に失敗しました。\n通信環境の良いところで再度お試しください。"},
			{TextId.ERROR_NETWORK_CONFIRM_RETRY, "リトライしますか？"},
			{TextId.ERROR_NETWORK_BACK_HOME, "ホームに戻ります。"},
			{TextId.ERROR_INPUT_NAME, "名前が入力されていません。"},
			{TextId.ERROR_INPUT_COMMON, "入力されていない項目があります。"},
		};
	}

	private static Dictionary<TextId, string> enStrings = null;
	private static Dictionary<TextId, string> InitializeEnStrings() {
		return new Dictionary<TextId, string>() {
			{TextId.TEXT_START, "Start"}
		};
	}
		
	/// <summary>
	/// Creates the table once and then returns the cached instance; no code here modifies it
	/// afterwards.
	/// </summary>
	private static Dictionary<TextId, string> GetStringDictionary() {
		if (jpStrings == null) {
			jpStrings = InitializeJpStrings ();
		}
		return jpStrings;
	}

	/// <summary>
	/// Example: for MESSAGE_RECOVER_STAMINA this returns the template with {0} still in it, and
	/// string.Format with 5 fills in the amount; an id missing from the table fails the ContainsKey
	/// check and returns string.Empty instead of throwing KeyNotFoundException.
	/// </summary>
	public static string GetString(TextId textId) {
		var dictionary = GetStringDictionary();
		if (!dictionary.ContainsKey (textId)) {
			return string.Empty;
		}
		return dictionary[textId];
	}
}
