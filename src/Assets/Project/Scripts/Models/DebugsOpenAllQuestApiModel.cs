using System;
/// <summary>
/// 全クエストオープン
/// </summary>
[Serializable]
public class DebugsOpenAllQuestApiModel : BaseApiModel
{
    /// <summary>
    /// リクエスト先のURL
    /// </summary>
    [NonSerialized]
    public string url = "json/debugs/openAllQuest";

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
    public Response content = new Response();

    /// <summary>
    /// レスポンスデータ
    /// </summary>
    [Serializable]
    public class Response
    {
    }
}
