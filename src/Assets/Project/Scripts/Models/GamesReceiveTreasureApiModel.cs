using System;
/// <summary>
/// 宝物受け取り
/// </summary>
[Serializable]
public class GamesReceiveTreasureApiModel : BaseApiModel
{
    /// <summary>
    /// リクエスト先のURL
    /// </summary>
    [NonSerialized]
    private const string REQUEST_URL = "json/mushiikusei/games/receiveTreasure";

    /// <summary>
    /// リクエスト終了時に実行されるコールバック
    /// </summary>
    public System.Action<GamesReceiveTreasureApiModel> onFinishRequest;


    /// <summary>
    /// リクエストパラメータ
    /// </summary>
    public Parameter parameter = new Parameter();

    /// <summary>
    /// レスポンスデータ
    /// </summary>
    public Response content = new Response();

    /// <summary>
    /// Takes no arguments; the Parameter sent has no fields.
    /// </summary>
    public void Request()
    {
        this.RequestCore();
    }

    private void RequestCore()
    {
        // onFinishRequest is read on each call, so a callback replaced before Retry takes effect.
        this.RequestBase<Parameter, GamesReceiveTreasureApiModel>(REQUEST_URL, this.parameter, this.onFinishRequest);
    }

    /// <summary>
    /// リトライ
    /// </summary>
    public override void Retry()
    {
        // Sends the same empty parameter again.
        this.RequestCore();
    }

    /// <summary>
    /// リクエストパラメータ
    /// </summary>
    [Serializable]
    public class Parameter
    {
    }

    /// <summary>
    /// レスポンスデータ
    /// </summary>
    [Serializable]
    public class Response
    {
        /// <summary>
        /// ユーザー情報
        /// </summary>
        public UserModel user;

        /// <summary>
        /// 報酬情報
        /// </summary>
        public RewardModel gotReward;
    }
}
