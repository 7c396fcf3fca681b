using System;
/// <summary>
/// 虫発生条件チェック
/// </summary>
[Serializable]
public class DebugsCreateInsectEventApiModel : BaseApiModel
{
    /// <summary>
    /// リクエスト先のURL
    /// </summary>
    [NonSerialized]
    private const string REQUEST_URL = "json/mushiikusei/debugs/createInsectEvent";

    /// <summary>
    /// リクエスト終了時に実行されるコールバック
    /// </summary>
    public System.Action<DebugsCreateInsectEventApiModel> onFinishRequest;


    /// <summary>
    /// リクエストパラメータ
    /// </summary>
    public Parameter parameter = new Parameter();

    /// <summary>
    /// レスポンスデータ
    /// </summary>
    public Response content = new Response();

    public void Request(int eventId)
    {
        // Stored so Retry resends the same event id.
        this.parameter.eventId = eventId;

        this.RequestCore();
    }

    private void RequestCore()
    {
        // onFinishRequest is read on each call, so a callback replaced before Retry takes effect.
        this.RequestBase<Parameter, DebugsCreateInsectEventApiModel>(REQUEST_URL, this.parameter, this.onFinishRequest);
    }

    /// <summary>
    /// リトライ
    /// </summary>
    public override void Retry()
    {
        // Resends the last stored event id.
        this.RequestCore();
    }

    /// <summary>
    /// リクエストパラメータ
    /// </summary>
    [Serializable]
    public class Parameter
    {
        /// <summary>
        /// イベントID
        /// </summary>
        public int eventId;
    }

    /// <summary>
    /// レスポンスデータ
    /// </summary>
    [Serializable]
    public class Response
    {
    }
}
