using System;
/// <summary>
/// フレンド農場挨拶
/// </summary>
[Serializable]
public class GamesGreetFriendApiModel : BaseApiModel
{
    /// <summary>
    /// リクエスト先のURL
    /// </summary>
    [NonSerialized]
    private const string REQUEST_URL = "json/mushiikusei/games/greetFriend";

    /// <summary>
    /// リクエスト終了時に実行されるコールバック
    /// </summary>
    public System.Action<GamesGreetFriendApiModel> onFinishRequest;


    /// <summary>
    /// リクエストパラメータ
    /// </summary>
    public Parameter parameter = new Parameter();

    /// <summary>
    /// レスポンスデータ
    /// </summary>
    public Response content = new Response();

    public void Request(int targetUserInsectId)
    {
        // Stored so Retry resends the same target, not a newly chosen one.
        this.parameter.targetUserInsectId = targetUserInsectId;

        this.RequestCore();
    }

    private void RequestCore()
    {
        // onFinishRequest is read on each call, so a callback replaced before Retry takes effect.
        this.RequestBase<Parameter, GamesGreetFriendApiModel>(REQUEST_URL, this.parameter, this.onFinishRequest);
    }

    /// <summary>
    /// リトライ
    /// </summary>
    public override void Retry()
    {
        // Resends the last stored targetUserInsectId.
        this.RequestCore();
    }

    /// <summary>
    /// リクエストパラメータ
    /// </summary>
    [Serializable]
    public class Parameter
    {
        /// <summary>
        /// ターゲットユーザー虫ID
        /// </summary>
        public int targetUserInsectId;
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
