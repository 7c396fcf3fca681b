using System;
using System.Collections.Generic;
/// <summary>
/// 背景一覧
/// </summary>
[Serializable]
public class GamesGetFarmBgListApiModel : BaseApiModel
{
    /// <summary>
    /// リクエスト先のURL
    /// </summary>
    [NonSerialized]
    private const string REQUEST_URL = "json/mushiikusei/games/getFarmBgList";

    /// <summary>
    /// リクエスト終了時に実行されるコールバック
    /// </summary>
    public System.Action<GamesGetFarmBgListApiModel> onFinishRequest;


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
        this.RequestBase<Parameter, GamesGetFarmBgListApiModel>(REQUEST_URL, this.parameter, this.onFinishRequest);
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
        /// 登録済みカウント数
        /// </summary>
        public int registeredCount;

        /// <summary>
        /// 農場背景情報リスト
        /// </summary>
        public List<FarmBgModel> farmBgs;
    }
}
