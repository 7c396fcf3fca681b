using System;
/// <summary>
/// アイテム獲得
/// </summary>
[Serializable]
public class DebugsAddUserItemApiModel : BaseApiModel
{
    /// <summary>
    /// リクエスト先のURL
    /// </summary>
    [NonSerialized]
    private const string REQUEST_URL = "json/mushiikusei/debugs/addUserItem";

    /// <summary>
    /// リクエスト終了時に実行されるコールバック
    /// </summary>
    public System.Action<DebugsAddUserItemApiModel> onFinishRequest;


    /// <summary>
    /// リクエストパラメータ
    /// </summary>
    public Parameter parameter = new Parameter();

    /// <summary>
    /// レスポンスデータ
    /// </summary>
    public Response content = new Response();

    public void Request(int itemId, int num)
    {
        // Both values are kept in parameter so Retry resends the same item and count.
        this.parameter.itemId = itemId;
        this.parameter.num = num;

        this.RequestCore();
    }

    private void RequestCore()
    {
        // onFinishRequest is read on each call, so a callback replaced before Retry takes effect.
        this.RequestBase<Parameter, DebugsAddUserItemApiModel>(REQUEST_URL, this.parameter, this.onFinishRequest);
    }

    /// <summary>
    /// リトライ
    /// </summary>
    public override void Retry()
    {
        // Resends the last stored item id and count.
        this.RequestCore();
    }

    /// <summary>
    /// リクエストパラメータ
    /// </summary>
    [Serializable]
    public class Parameter
    {
        /// <summary>
        /// アイテムID
        /// </summary>
        public int itemId;

        /// <summary>
        /// 件数
        /// </summary>
        public int num;
    }

    /// <summary>
    /// レスポンスデータ
    /// </summary>
    [Serializable]
    public class Response
    {
    }
}
