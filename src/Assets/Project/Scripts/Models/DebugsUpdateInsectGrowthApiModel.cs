using System;
/// <summary>
/// ゲーム内成長値更新
/// </summary>
[Serializable]
public class DebugsUpdateInsectGrowthApiModel : BaseApiModel
{
    /// <summary>
    /// リクエスト先のURL
    /// </summary>
    [NonSerialized]
    private const string REQUEST_URL = "json/mushiikusei/debugs/updateInsectGrowth";

    /// <summary>
    /// リクエスト終了時に実行されるコールバック
    /// </summary>
    public System.Action<DebugsUpdateInsectGrowthApiModel> onFinishRequest;


    /// <summary>
    /// リクエストパラメータ
    /// </summary>
    public Parameter parameter = new Parameter();

    /// <summary>
    /// レスポンスデータ
    /// </summary>
    public Response content = new Response();

    public void Request(int growth)
    {
        // Stored so Retry resends the same growth value.
        this.parameter.growth = growth;

        this.RequestCore();
    }

    private void RequestCore()
    {
        // onFinishRequest is read on each call, so a callback replaced before Retry takes effect.
        this.RequestBase<Parameter, DebugsUpdateInsectGrowthApiModel>(REQUEST_URL, this.parameter, this.onFinishRequest);
    }

    /// <summary>
    /// リトライ
    /// </summary>
    public override void Retry()
    {
        // Resends the last stored growth value.
        this.RequestCore();
    }

    /// <summary>
    /// リクエストパラメータ
    /// </summary>
    [Serializable]
    public class Parameter
    {
        /// <summary>
        /// 成長値
        /// </summary>
        public int growth;
    }

    /// <summary>
    /// レスポンスデータ
    /// </summary>
    [Serializable]
    public class Response
    {
    }
}
