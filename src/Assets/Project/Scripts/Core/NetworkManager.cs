/*
 * Sends the game's API calls as JSON POST requests and passes each caller a model. Both Request
 * overloads start the same coroutine. The coroutine posts to the default host with the saved user
 * token in a header, waits for the reply, and then calls onFinish. On failure onFinish gets a new
 * T holding a network error code and message. On success it gets the body parsed as T, and
 * m_TokenTemp is updated from the reply.
 */
using UnityEngine;
using UnityEngine.Networking;
using System;
using System.Collections;
using System.Text;

// 通信管理
public class NetworkManager : Singleton<NetworkManager>
{
    // 接続先(NetworkDef.AppHostsのキー)
    private const string DEFAULT_HOST_KEY = "producion";

    // 直前のレスポンスで返却されたトークン
    public string m_TokenTemp { get; private set; }

    public NetworkHost GetHost(string key)
    {
        // A null or empty key falls back to DEFAULT_HOST_KEY, and SendRequest always passes null,
        // so every request goes to that host.
        if (string.IsNullOrEmpty(key)) { key = DEFAULT_HOST_KEY; }
        return NetworkDef.CreateNetworkHost(key);
    }

    /// <summary>
    /// パラメタ付きリクエスト
    /// </summary>
    public void Request<T1, T2>(string url, T1 param, Action<T2> onFinish) where T2 : BaseApiModel, new()
    {
        StartCoroutine(SendRequest<T2>(url, JsonUtility.ToJson(param), onFinish));
    }

    /// <summary>
    /// パラメタなしリクエスト
    /// </summary>
    public void Request<T>(string url, Action<T> onFinish) where T : BaseApiModel, new()
    {
        // With no parameters the body is an empty JSON object rather than no body at all.
        StartCoroutine(SendRequest<T>(url, "{}", onFinish));
    }

    private IEnumerator SendRequest<T>(string url, string json, Action<T> onFinish) where T : BaseApiModel, new()
    {
        UnityWebRequest request = new UnityWebRequest(GetHost(null).appHost + url, UnityWebRequest.kHttpVerbPOST);
        request.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(json));
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader(NetworkDef.TOKENKEY, UserPrefsManager.GetUserToken());
        request.timeout = (int)NetworkDef.APP_REQUEST_TIMEOUT_INTERVAL;

        Debug.Log("[Request] " + url + " " + json);

        yield return request.SendWebRequest();

        T ret;
        if (request.isNetworkError || request.isHttpError)
        {
            Debug.Log("[Error] " + url + " " + request.error);
            ret = new T();
            // An HTTP status of 400 or more also takes this path, so an error reply's body is
            // never parsed; the message carries the status code instead.
            ret.error.ErrorCode = NetworkErrorCode.ErrorCode.NetworkError;
            ret.error.errorString = StringDef.GetString(StringDef.TextId.ERROR_NETWORK_COMMON) + "\n"
                + string.Format(StringDef.GetString(StringDef.TextId.ERROR_NETWORK_CODE), request.responseCode);
        }
        else
        {
            Debug.Log("[Response] " + url + " " + request.downloadHandler.text);
            ret = JsonUtility.FromJson<T>(request.downloadHandler.text);
            // The token header is read only here, so after a failed call m_TokenTemp still holds
            // the previous reply's value, or null if that reply had none.
            m_TokenTemp = request.GetResponseHeader(NetworkDef.TOKENKEY);
        }

        request.Dispose();

        onFinish(ret);
    }
}
