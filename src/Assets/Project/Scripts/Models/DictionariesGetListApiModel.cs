using System;
using System.Collections.Generic;
/// <summary>
/// 虫図鑑一覧
/// </summary>
[Serializable]
public class DictionariesGetListApiModel : BaseApiModel
{
    /// <summary>
    /// リクエスト先のURL
    /// </summary>
    [NonSerialized]
    private const string REQUEST_URL = "json/mushiikusei/dictionaries/getList";

    /// <summary>
    /// リクエスト終了時に実行されるコールバック
    /// </summary>
    public System.Action<DictionariesGetListApiModel> onFinishRequest;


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
        this.RequestBase<Parameter, DictionariesGetListApiModel>(REQUEST_URL, this.parameter, this.onFinishRequest);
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
        /// 発見済み数
        /// </summary>
        public int insectRegisteredNum;

        /// <summary>
        /// 辞典虫情報リスト
        /// </summary>
        public List<DictionaryInsectModel> dictionaryInsects;
    }
}
