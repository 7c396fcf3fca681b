/*
 * Wraps text for a legacy UI Text by hand. The string is cut into chunks that must not be split:
 * opening brackets join the next character, closing punctuation and small kana join the previous
 * one, Latin runs stay whole and the opening color tag stays whole. Each chunk is measured by
 * assigning it to the Text and reading preferredWidth, and a newline is inserted before any chunk
 * that pushes the line past the rect width. As a side effect horizontalOverflow is set to Overflow
 * and the Text is left holding the last measured chunk, so callers must assign the returned
 * string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// テキスト関連の処理
/// </summary>
public class TextUtil
{
	// 除外する文字の配列
	private static readonly char[] HYP_FRONT = ",)]｝、。）〕〉》」』】〙〗〟’”｠»ァィゥェォッャュョヮヵヶっぁぃぅぇぉっゃゅょゎ‐゠–〜ー?!！？‼⁇⁈⁉・:;。.".ToCharArray();
	/// <summary>
	/// No chunk boundary is placed after these opening brackets.
	/// </summary>
	private static readonly char[] HYP_BACK = "(（[｛〔〈《「『【〘〖〝‘“｟«".ToCharArray();
	/// <summary>
	/// Two neighbouring characters from this set are never split, so words, numbers and simple tags
	/// stay whole.
	/// </summary>
	private static readonly char[] HYP_LATIN = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789<>=/().,".ToCharArray();

	// リッチテキスト除外用正規表現
	private static readonly string RITCH_TEXT_REPLACE = "(\\<color=[^>]*\\>|</color>|\\<size=\\d+\\>|</size>|<b>|</b>|<i>|</i>)";

	/// <summary>
	/// These are scan states for the color tag: inside the opening tag, between tags, or inside the
	/// closing tag.
	/// </summary>
	public enum RICH_TEXT_TYPE
	{
		NONE,
		BETWEEN_TAG,
		TAG_START,
		TAG_CLOSE,
	};

	/// <summary>
	/// テキストをフォーマッティング
	/// </summary>
	/// <param name="str">String.</param>
	public static string GetFormatedText(Text targetText, string str)
	{
		if (string.IsNullOrEmpty(str)) {
			return string.Empty;
		}

		RectTransform rect = targetText.GetComponent<RectTransform>();
		float targetTextWidth = rect.rect.width;
		float spaceWidth = GetSpaceWidth(targetText);

		// Overflow makes preferredWidth report the unwrapped width of one line.
		targetText.horizontalOverflow = HorizontalWrapMode.Overflow;

		StringBuilder stringBuffer = new StringBuilder();
		float currentWidth = 0f;

		foreach (string word in GetWordList(str)) {

			// 改行文字は使用しない
			currentWidth += GetTextWidth(targetText, word);
			// The chunk's width is added first; a chunk holding a newline then restarts the count
			// at 0.
			if (word == System.Environment.NewLine || word.Contains(System.Environment.NewLine)) {
				currentWidth = 0f;

			} else {
				if (word == " ") {
					// A lone space chunk gets spaceWidth added on top of its measured width.
					currentWidth += spaceWidth;
				}
				// 横幅を超えていたら改行
				if (targetTextWidth < currentWidth) {
					// The break goes before the chunk, and the width restarts at that chunk alone.
					// For example, with width 100, a running width of 90 and a 20-wide chunk, the
					// total is 110, so a newline is inserted and the count becomes 20.
					stringBuffer.Append(System.Environment.NewLine);
					currentWidth = GetTextWidth(targetText, word);
				}
			}

			// 文字を追加する
			stringBuffer.Append(word);
		}

		return stringBuffer.ToString();
	}

	/// <summary>
	/// スペース1文字の幅取得
	/// </summary>
	private static float GetSpaceWidth(Text targetText)
	{
		// スペースがある場合と、ない場合の差分
		float widthS = GetTextWidth(targetText, "m m");
		float widthN = GetTextWidth(targetText, "mm");

		// The gap between "m m" and "mm" isolates the width a space adds between glyphs.
		return widthS - widthN;
	}

	/// <summary>
	/// 文字の幅取得
	/// </summary>
	private static float GetTextWidth(Text targetText, string message)
	{
		// リッチテキストの場合は除外
		if (targetText.supportRichText) {
			// Markup is stripped so tags add no width.
			message = Regex.Replace(message, RITCH_TEXT_REPLACE, string.Empty);
		}

		targetText.text = message;
		return targetText.preferredWidth;
	}

	/// <summary>
	/// 文字リスト取得
	/// </summary>
	private static List<string> GetWordList(string targetString)
	{
		List<string> list = new List<string>();
		StringBuilder buff = new StringBuilder();

		// This sentinel stands for a missing neighbour; it matches no table, so the edges are
		// treated as plain characters.
		char characterNone = (char)0x00; //NULL
		RICH_TEXT_TYPE richTextType = RICH_TEXT_TYPE.NONE;

		for (int i = 0; i < targetString.Length; i++) {

			char currentChar = targetString[i];

			//前後の文字
			char nextChar = i < targetString.Length - 1 ? targetString[i + 1] : characterNone;
			char prevChar = i > 0 ? targetString[i - 1] : characterNone;

			// 文字を追加
			buff.Append(currentChar);

			//最後の文字
			if (i == targetString.Length - 1) {
				// The last character always flushes the buffer, so no text is lost.
				list.Add(buff.ToString());
				buff = new StringBuilder();
				continue;
			}

			// リッチテキストかどうか判定
			richTextType = GetRichTextType(richTextType, i, targetString, currentChar);
			// From '<' of an opening color tag up to its '>', and from '<' of a closing tag up to
			// its '>', no boundary is placed.
			if (richTextType == RICH_TEXT_TYPE.TAG_START) {
				continue;
			} else if (richTextType == RICH_TEXT_TYPE.TAG_CLOSE) {
				continue;
			}

			// No boundary is placed after a closing-type character or before one.
			if (CHECK_HYP_FRONT(currentChar) || CHECK_HYP_FRONT(nextChar)) {
				continue;
			}
			if (CHECK_HYP_BACK(currentChar)) {
				continue;
			}
			// For example, "ab c" gives "ab", " ", "c".
			if (IsLatin(currentChar) && IsLatin(nextChar)) {
				continue;
			}

			list.Add(buff.ToString());
			buff = new StringBuilder();
		}
		return list;
	}

	public static RICH_TEXT_TYPE GetRichTextType(RICH_TEXT_TYPE currentType, int index, string targetString, char currentCharacter)
	{
		string startTag = "<color=";
		switch (currentType) {
			case RICH_TEXT_TYPE.NONE:
				// The length check keeps Substring from throwing on a '<' near the end; only
				// "<color=" starts a tag, and any '<' between tags ends it.
				if (currentCharacter == '<' && (index + startTag.Length) <= targetString.Length) {
					string checkTag = targetString.Substring(index, startTag.Length);
					if (checkTag.Equals(startTag)) {
						return RICH_TEXT_TYPE.TAG_START;
					}
				}
				break;

			case RICH_TEXT_TYPE.BETWEEN_TAG:
				if (currentCharacter == '<') {
					return RICH_TEXT_TYPE.TAG_CLOSE;
				}
				break;

			case RICH_TEXT_TYPE.TAG_START:
				if (currentCharacter == '>') {
					return RICH_TEXT_TYPE.BETWEEN_TAG;
				}
				break;

			case RICH_TEXT_TYPE.TAG_CLOSE:
				if (currentCharacter == '>') {
					return RICH_TEXT_TYPE.NONE;
				}
				break;

			default:
				break;
		}

		return currentType;
	}

	/// <summary>
	/// 日本語が指定の文字列に引っかかるかどうか
	/// </summary>
	private static bool CHECK_HYP_FRONT(char str)
	{
		// Each check is a linear scan of its table.
		return Array.Exists(HYP_FRONT, item => item == str);
	}
	private static bool CHECK_HYP_BACK(char str)
	{
		return Array.Exists(HYP_BACK, item => item == str);
	}

	/// <summary>
	/// Latin以外の文字除外
	/// </summary>
	private static bool IsLatin(char str)
	{
		return Array.Exists(HYP_LATIN, item => item == str);
	}
}
