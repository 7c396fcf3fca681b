/*
 * Runs scene changes behind a full-screen fade: LoadScene starts a coroutine that fades an Image
 * to opaque with the loading icon and text shown, loads the scene, then waits for FinishLoading
 * before fading back out. isLoading blocks new loads for the whole sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

//シーン管理
public class SceneManager : Singleton<SceneManager>
{
    [SerializeField]
    private GameObject fadeObject;
    [SerializeField]
    private GameObject loadingIconObj;
    [SerializeField]
    private GameObject loadingTextObj;

    private Image fadeImg;

    private string prevScene;
    private string nextScene;
    /// <summary>
    /// Color.black with alpha 0.1 leaves RGB unchanged and steps alpha by 0.1 per frame, so each
    /// fade takes about ten frames.
    /// </summary>
    private Color fadeSpeed;

    private bool isLoading = false;
    private bool isLoadWaiting;
    private System.Action onFinishLoadingFade;

    private void Start()
    {
        fadeImg = fadeObject.GetComponent<Image>();
        fadeSpeed = Color.black;
        fadeSpeed.a = 0.1f;
    }

    /// <summary>
    /// シーンロード
    /// </summary>
    public void LoadScene(string scene)
    {
        // Ignored while a load is running, leaving prevScene and nextScene unchanged.
        if (this.isLoading == true) { return; }

        prevScene = nextScene;
        nextScene = scene;

        this.isLoadWaiting = false;
        this.StartCoroutine("StartLoadScene");
    }

    /// <summary>
    /// シーンロードコルーチン
    /// </summary>
    private IEnumerator StartLoadScene()
    {
        isLoading = true;
        loadingIconObj.SetActive(true);
        loadingTextObj.SetActive(true);
        fadeObject.SetActive(true);

        while (fadeImg.color.a < 1)
        {
            fadeImg.color += fadeSpeed;
            yield return null;
        }

        UnityEngine.SceneManagement.SceneManager.LoadScene(nextScene);

        this.isLoadWaiting = true;
        // Waits until FinishLoading clears the flag; a FinishLoading call made before this point
        // is overwritten by the line above, and without one the load never finishes.
        while (this.isLoadWaiting == true) { yield return null; }
   
        // 少し待機
        yield return new WaitForSeconds(0.2f);

        loadingIconObj.SetActive(false);
        loadingTextObj.SetActive(false);

        while (fadeImg.color.a > 0)
        {
            fadeImg.color -= fadeSpeed;
            yield return null;
        }

        fadeObject.SetActive(false);

        if (this.onFinishLoadingFade != null) {
            this.onFinishLoadingFade();
            this.onFinishLoadingFade = null;
        }

        isLoading = false;
    }

    /// <summary>
    /// シーンロード終了
    /// </summary>
    public void FinishLoading(System.Action onFinishLoadingFade)
    {
        this.onFinishLoadingFade = onFinishLoadingFade;
        this.isLoadWaiting = false;
    }

    /// <summary>
    /// 前のシーンに戻る
    /// </summary>
    public void LoadPrevScene()
    {
        // Keeps one step of history: after loading A then B, this loads A and sets prevScene to B.
        this.LoadScene(prevScene);
    }
}
