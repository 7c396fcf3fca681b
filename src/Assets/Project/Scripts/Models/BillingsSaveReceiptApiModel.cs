using System;
/// <summary>
/// 課金アイテムレシート保存
/// </summary>
[Serializable]
public class BillingsSaveReceiptApiModel : BaseApiModel
{
    /// <summary>
    /// リクエスト先のURL
    /// </summary>
    [NonSerialized]
    private const string REQUEST_URL = "json/mushiikusei/billings/saveReceipt";

    /// <summary>
    /// リクエスト終了時に実行されるコールバック
    /// </summary>
    public System.Action<BillingsSaveReceiptApiModel> onFinishRequest;


    /// <summary>
    /// リクエストパラメータ
    /// </summary>
    public Parameter parameter = new Parameter();

    /// <summary>
    /// レスポンスデータ
    /// </summary>
    public Response content = new Response();

    /// <summary>
    /// All five values are kept in parameter so Retry resends the same receipt and transaction.
    /// </summary>
    public void Request(string productId, float yen, string transactionId, string receipt, string option)
    {
        this.parameter.productId = productId;
        this.parameter.yen = yen;
        this.parameter.transactionId = transactionId;
        this.parameter.receipt = receipt;
        this.parameter.option = option;

        this.RequestCore();
    }

    private void RequestCore()
    {
        // onFinishRequest is read here on each call, so a callback set before Retry takes effect.
        this.RequestBase<Parameter, BillingsSaveReceiptApiModel>(REQUEST_URL, this.parameter, this.onFinishRequest);
    }

    /// <summary>
    /// リトライ
    /// </summary>
    public override void Retry()
    {
        // Resends the stored receipt unchanged.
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

        /// <summary>
        /// 金額
        /// </summary>
        public float yen;

        /// <summary>
        /// トランザクションID
        /// </summary>
        public string transactionId;

        /// <summary>
        /// レシート
        /// </summary>
        public string receipt;

        /// <summary>
        /// オプション
        /// </summary>
        public string option;
    }

    /// <summary>
    /// レスポンスデータ
    /// </summary>
    [Serializable]
    public class Response
    {
    }
}
