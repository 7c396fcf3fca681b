/*
 * Base for API models: holds the error response and the request-start callback, and RequestBase
 * sends through NetworkManager and hands the typed result back.
 */
using System;
/// <summary>
/// 基底モデル
/// </summary>
[Serializable]
public class BaseApiModel
{
    /// <summary>
    /// エラー情報
    /// </summary>
    [Serializable]
    public class ErrorResponse
    {
        /// <summary>
        /// エラーコード
        /// </summary>
        public int errorCode = 0;

        /// <summary>
        /// エラー情報
        /// </summary>
        public string errorString = string.Empty;

        /// <summary>
        /// エラーコード
        /// </summary>
        public NetworkErrorCode.ErrorCode ErrorCode
        {
            get
            {
                // Any int casts without a check, so server codes outside the enum come back as
                // unnamed values.
                return (NetworkErrorCode.ErrorCode)errorCode;
            }
            set
            {
                errorCode = (int)value;
            }
        }
    }

    /// <summary>
    /// リクエスト開始時に実行されるコールバック
    /// </summary>
    public System.Action onStartRequest;

    /// <summary>
    /// エラー情報
    /// </summary>
    public ErrorResponse error = new ErrorResponse();

    public void RequestBase<T1, T2>(string url, T1 param, System.Action<T2> onFinishRequest) where T2 : BaseApiModel, new()
    {
        //全てのリクエストの限定処理をここに記述する
        Singleton<NetworkManager>.I.Request<T1, T2>(url, param, (ret) =>
        {
            if (onFinishRequest != null) { onFinishRequest(ret); }

        });

        // Runs after the request is handed to NetworkManager, not before.
        if (this.onStartRequest != null) { onStartRequest(); }
    }

    /// <summary>
    /// Does nothing here; subclasses override it to resend their stored parameters.
    /// </summary>
    public virtual void Retry()
    {
    }
}
