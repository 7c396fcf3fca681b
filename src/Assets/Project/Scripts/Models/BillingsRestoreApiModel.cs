using System;
using System.Collections.Generic;
/// <summary>
/// 課金アイテム復元
/// </summary>
[Serializable]
public class BillingsRestoreApiModel : BaseApiModel
{
    /// <summary>
    /// リクエスト先のURL
    /// </summary>
    [NonSerialized]
    private const string REQUEST_URL = "json/mushiikusei/billings/restore";

    /// <summary>
    /// リクエスト終了時に実行されるコールバック
    /// </summary>
    public System.Action<BillingsRestoreApiModel> onFinishRequest;


    /// <summary>
    /// リクエストパラメータ
    /// </summary>
    public Parameter parameter = new Parameter();

    /// <summary>
    /// レスポンスデータ
    /// </summary>
    public Response content = new Response();

    /// <summary>
    /// productId is kept in parameter so Retry resends the same product.
    /// </summary>
    public void Request(string productId)
    {
        this.parameter.productId = productId;

        this.RequestCore();
    }

    /// <summary>
    /// Shared by Request and Retry. onFinishRequest is read on each call, so a callback changed
    /// before Retry is the one used.
    /// </summary>
    private void RequestCore()
    {
        this.RequestBase<Parameter, BillingsRestoreApiModel>(REQUEST_URL, this.parameter, this.onFinishRequest);
    }

    /// <summary>
    /// リトライ
    /// </summary>
    public override void Retry()
    {
        // Resends the last stored parameter without changing it.
        this.RequestCore();
    }

    /// <summary>
    /// リクエストパラメータ
    /// </summary>
    [Serializable]
    public class Parameter
    {
        /// <summary>
        /// プロダクトID
        /// </summary>
        public string productId;
    }

    /// <summary>
    /// レスポンスデータ
    /// </summary>
    [Serializable]
    public class Response
    {
        /// <summary>
        /// 報酬アイテム情報
        /// </summary>
        public ItemModel targetItem;

        /// <summary>
        /// 報酬餌情報
        /// </summary>
        public FeedItemModel targetFeedItem;

        /// <summary>
        /// 報酬アイテム数
        /// </summary>
        public int targetItemNum;

        /// <summary>
        /// ユーザーアイテム情報リスト
        /// </summary>
        public List<UserItemModel> userItems;

        /// <summary>
        /// ユーザー餌情報リスト
        /// </summary>
        public List<UserFeedItemModel> userFeedItems;
    }
}
