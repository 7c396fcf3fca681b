using System;
using System.Collections.Generic;
/// <summary>
/// ゲーム情報取得
/// </summary>
[Serializable]
public class GamesAllInfoApiModel : BaseApiModel
{
    /// <summary>
    /// リクエスト先のURL
    /// </summary>
    [NonSerialized]
    private const string REQUEST_URL = "json/mushiikusei/games/allInfo";

    /// <summary>
    /// リクエスト終了時に実行されるコールバック
    /// </summary>
    public System.Action<GamesAllInfoApiModel> onFinishRequest;


    /// <summary>
    /// リクエストパラメータ
    /// </summary>
    public Parameter parameter = new Parameter();

    /// <summary>
    /// レスポンスデータ
    /// </summary>
    public Response content = new Response();

    /// <summary>
    /// Takes no arguments; the Parameter sent has no fields, so every call asks for the same data.
    /// </summary>
    public void Request()
    {
        this.RequestCore();
    }

    private void RequestCore()
    {
        // onFinishRequest is read on each call, so a callback replaced before Retry takes effect.
        this.RequestBase<Parameter, GamesAllInfoApiModel>(REQUEST_URL, this.parameter, this.onFinishRequest);
    }

    /// <summary>
    /// リトライ
    /// </summary>
    public override void Retry()
    {
        // Sends the same empty parameter again; Retry and Request produce identical requests.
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
        /// ユーザーアイテム情報リスト
        /// </summary>
        public List<UserItemModel> userItems;

        /// <summary>
        /// ユーザー贈り物情報リスト
        /// </summary>
        public List<UserPresentModel> userPresents;

        /// <summary>
        /// ユーザー農場状態情報
        /// </summary>
        public UserFarmStatusModel userFarmStatus;

        /// <summary>
        /// ユーザー農場虫情報
        /// </summary>
        public UserFarmInsectModel userFarmInsect;

        /// <summary>
        /// お知らせバージョン
        /// </summary>
        public int noticeVersion;

        /// <summary>
        /// 機能解放状態情報リスト
        /// </summary>
        public List<FunctionReleaseStatusModel> functionReleaseStatuses;

        /// <summary>
        /// ユーザー機能別チュートリアルステータス
        /// </summary>
        public List<UserFunctionTutorialStatusModel> userFunctionTutorialStatuses;

        /// <summary>
        /// アプリ設定情報
        /// </summary>
        public AppSettingsModel appSettings;

        /// <summary>
        /// IAP商品情報
        /// </summary>
        public IapProductInfoModel iapProductInfo;

        /// <summary>
        /// 動画を見れるか
        /// </summary>
        public bool canUseMovie;

        /// <summary>
        /// フレンドユーザー農場虫情報
        /// </summary>
        public FriendUserFarmInsectModel friendUserFarmInsect;
    }
}
