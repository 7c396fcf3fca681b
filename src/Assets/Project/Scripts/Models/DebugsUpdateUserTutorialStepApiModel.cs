using System;
/// <summary>
/// チュートリアルステップ更新
/// </summary>
[Serializable]
public class DebugsUpdateUserTutorialStepApiModel : BaseApiModel
{
    /// <summary>
    /// リクエスト先のURL
    /// </summary>
    [NonSerialized]
    private const string REQUEST_URL = "json/mushiikusei/debugs/updateUserTutorialStep";

    /// <summary>
    /// リクエスト終了時に実行されるコールバック
    /// </summary>
    public System.Action<DebugsUpdateUserTutorialStepApiModel> onFinishRequest;


    /// <summary>
    /// リクエストパラメータ
    /// </summary>
    public Parameter parameter = new Parameter();

    /// <summary>
    /// レスポンスデータ
    /// </summary>
    public Response content = new Response();

    public void Request(int tutorialStep)
    {
        // Stored so Retry resends the same tutorial step.
        this.parameter.tutorialStep = tutorialStep;

        this.RequestCore();
    }

    private void RequestCore()
    {
        // onFinishRequest is read on each call, so a callback replaced before Retry takes effect.
        this.RequestBase<Parameter, DebugsUpdateUserTutorialStepApiModel>(REQUEST_URL, this.parameter, this.onFinishRequest);
    }

    /// <summary>
    /// リトライ
    /// </summary>
    public override void Retry()
    {
        // Resends the last stored tutorial step.
        this.RequestCore();
    }

    /// <summary>
    /// リクエストパラメータ
    /// </summary>
    [Serializable]
    public class Parameter
    {
        /// <summary>
        /// チュートリアルステップ
        /// </summary>
        public int tutorialStep;
    }

    /// <summary>
    /// レスポンスデータ
    /// </summary>
    [Serializable]
    public class Response
    {
    }
}
