/*
 * Network error helpers: any non-zero code is an error, a retry dialog either resends the same API
 * model or, when declined, shows a back-home notice whose close reloads the active scene, and
 * ForceFinish turns off the CommonColider input block.
 */
using UnityEngine;
using System;

public class NetworkUtil
{
	public enum ErrorType
	{
		SUCCESS,
		ERROR,
	}

	public static ErrorType CheckErrorCode(int errorCode)
	{
		return errorCode == 0 ? ErrorType.SUCCESS : ErrorType.ERROR;
	}

	/// <summary>
	/// エラーを表示し、リトライするならリクエストを再送する
	/// </summary>
	public static void RetryForRequest<T>(T apiModel, string errorString, Transform parent) where T : BaseApiModel
	{
		OpenRetryDialog (errorString, parent, () => {
			// Retry is called on the same model object, so the request is resent as it was built.
			apiModel.Retry ();
		}, () => {
			// リトライしない場合はホームに戻る
			CommonUIUtil.OpenCommonDialog (StringDef.GetString (StringDef.TextId.ERROR_NETWORK_BACK_HOME), parent, () => {
				// Reloads the scene by the active scene's current name.
				Singleton<SceneManager>.I.LoadScene (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
			});
		});
	}

	public static void OpenRetryDialog(string message, Transform parent, Action onRetry, Action onCancel)
	{
		// A null or empty message falls back to the generic network error; the retry question
		// follows after a blank line.
		if (string.IsNullOrEmpty (message)) {
			message = StringDef.GetString (StringDef.TextId.ERROR_NETWORK_COMMON);
		}
		string text = message + "\n\n" + StringDef.GetString (StringDef.TextId.ERROR_NETWORK_CONFIRM_RETRY);
		CommonUIUtil.OpenConfirmDialog (text, parent, onRetry, onCancel);
	}

	/// <summary>
	/// 通信・課金中の操作禁止を強制的に解除する
	/// </summary>
	public static void ForceFinish()
	{
		Singleton<CommonColider>.I.SetEnabled (false);
	}
}
