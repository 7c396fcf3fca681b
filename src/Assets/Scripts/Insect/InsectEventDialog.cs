/*
 * Presents one insect event as a timed reveal and then reports the player's choice. Initialize
 * fills the texts and builds either the enemy image or the disaster sprite list, then hides every
 * part and starts the title after one second. Delayed invokes and iTween completion callbacks then
 * chain the steps. The title pops in first. Enemy and disaster types then pop in their image, and
 * every type ends by showing its buttons. A button click records `choice` and raises onForward.
 * The caller then passes the server response to ShowEventResult, which shows a message, may
 * animate the success rate, fades in a black cover and finally raises onExecuteEvent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

/// <summary>
/// 虫イベントダイアログ
/// </summary>
public class InsectEventDialog : Dialog {
  //=========================================================================
  // Const
  //=========================================================================
  /// <summary>
  /// 虫イラストの幅
  /// </summary>
  public const float INSECT_IMAGE_WIDTH = 300;

  /// <summary>
  /// 天変地異イラスト更新時間
  /// </summary>
  public const float UPDATE_DISASTER_IMAGE_DURATION = 0.2f;

  //=========================================================================
  // Field
  //=========================================================================
  //------------------------------------
  // SerializedField
  //------------------------------------
  /// <summary>
  /// タイトルテキスト
  /// </summary>
  [SerializeField]
  private TextMeshProUGUI titleText = null;

  /// <summary>
  /// 敵テキスト
  /// </summary>
  [SerializeField]
  private TextMeshProUGUI enemyNameText = null;

  /// <summary>
  /// エフェクトイメージ
  /// </summary>
  [SerializeField]
  private Image effectImage = null;

  /// <summary>
  /// 敵イメージグループオブジェクト
  /// </summary>
  [SerializeField]
  private GameObject enemyImageGroupObj = null;

  /// <summary>
  /// 天変地異イメージ
  /// </summary>
  [SerializeField]
  private Image disasterImage = null;

  /// <summary>
  /// 成功率タイトルテキスト
  /// </summary>
  [SerializeField]
  private TextMeshProUGUI successRateTitleText = null;

  /// <summary>
  /// 成功率テキスト
  /// </summary>
  [SerializeField]
  private TextMeshProUGUI successRateText = null;

  /// <summary>
  /// ハートイメージ
  /// </summary>
  [SerializeField]
  private Image heartImage = null;

  /// <summary>
  /// ハートテキスト
  /// </summary>
  [SerializeField]
  private TextMeshProUGUI heartText = null;

  /// <summary>
  /// 次へボタン
  /// </summary>
  [SerializeField]
  private Button forwardButton = null;

  /// <summary>
  /// 次へボタンテキスト
  /// </summary>
  [SerializeField]
  private TextMeshProUGUI forwardButtonText = null;

  /// <summary>
  /// 次へボタングループオブジェクト
  /// </summary>
  [SerializeField]
  private GameObject forwardButtonsGroupObj = null;

  /// <summary>
  /// 次へ1ボタン
  /// </summary>
  [SerializeField]
  private Button forward1Button = null;

  /// <summary>
  /// 次へ1ボタンテキスト
  /// </summary>
  [SerializeField]
  private TextMeshProUGUI forward1ButtonText = null;

  /// <summary>
  /// 次へ1ボタン詳細テキスト
  /// </summary>
  [SerializeField]
  private TextMeshProUGUI forward1ButtonDetailText = null;

  /// <summary>
  /// 次へ2ボタン
  /// </summary>
  [SerializeField]
  private Button forward2Button = null;

  /// <summary>
  /// 次へ2ボタンテキスト
  /// </summary>
  [SerializeField]
  private TextMeshProUGUI forward2ButtonText = null;

  /// <summary>
  /// 次へ2ボタン詳細テキスト
  /// </summary>
  [SerializeField]
  private TextMeshProUGUI forward2ButtonDetailText = null;

  /// <summary>
  /// 次へ3ボタン
  /// </summary>
  [SerializeField]
  private Button forward3Button = null;

  /// <summary>
  /// 次へ3ボタンテキスト
  /// </summary>
  [SerializeField]
  private TextMeshProUGUI forward3ButtonText = null;

  /// <summary>
  /// 次へ3ボタン詳細テキスト
  /// </summary>
  [SerializeField]
  private TextMeshProUGUI forward3ButtonDetailText = null;

  /// <summary>
  /// 黒背景
  /// </summary>
  [SerializeField]
  private Image blackColider = null;

  //------------------------------------
  // Private
  //------------------------------------
  /// <summary>
  /// 敵虫画像
  /// </summary>
  private InsectImage enemyInsectImage = null;

  /// <summary>
  /// 敵鳥画像
  /// </summary>
  private BirdImage enemyBirdImage = null;

  /// <summary>
  /// イベントモデル
  /// </summary>
  InsectEventModel insectEventModel = null;

  /// <summary>
  /// 虫イベントタイプ
  /// </summary>
  private InsectEventType.TYPE insectEventType;

  /// <summary>
  /// 天変地異スプライト
  /// </summary>
  private List<Sprite> disasterImageSprites = null;

  /// <summary>
  /// 敵アニメーションフラグ
  /// </summary>
  private bool isEnemyAnimation = false;

  /// <summary>
  /// 天変地異イラストインデックス
  /// </summary>
  private int disasterImageIndex = 0;

  /// <summary>
  /// 時間
  /// </summary>
  private float time = 0;

  /// <summary>
  /// 天変地異アニメーション時間
  /// </summary>
  private float disasterAnimationTime = 0;

  /// <summary>
  /// 選択ID
  /// </summary>
  private int choice = 1;

  /// <summary>
  /// 選択結果
  /// </summary>
  InsectsExecuteEventApiModel.Response response = null;

  //------------------------------------
  // Public
  //------------------------------------
  public Action<InsectEventModel, int> onForward;

  /// <summary>
  /// Raised only from OnCompleteColiderFadeIn, after the black cover reaches full alpha, and it
  /// carries the response stored by ShowEventResult.
  /// </summary>
  public Action<InsectsExecuteEventApiModel.Response> onExecuteEvent;

  //=========================================================================
  // Method
  //=========================================================================
  public static InsectEventDialog CreateObject(Transform transform)
  {
    // Instantiates the dialog prefab from its resource path under the given parent and returns its
    // InsectEventDialog component.
    return ObjectUtil.CreateObjectFromPath<InsectEventDialog>("Prefabs/Game/Insect/InsectEventDialog", transform);
  }

  // Update
  public void Update()
  {
    // isEnemyAnimation stays false until OnCompleteEnemyImageAnimation sets it, so nothing
    // animates per frame while the intro sequence is still running.
    if (!isEnemyAnimation)
    {
      return;
    }

    // `time` is the total time elapsed since the enemy finished popping in, and the standing
    // animation receives that total rather than the per-frame delta.
    time += Time.deltaTime;

    if (insectEventType == InsectEventType.TYPE.ENEMY)
    {
      // SetEnemyImageFromInsectGrowthModel creates at most one of the two images, depending on the
      // enemy type number. If it creates neither, this branch does nothing.
      if (enemyInsectImage != null)
      {
        enemyInsectImage.UpdateStandingAnimation(time);
      }
      else if (enemyBirdImage != null)
      {
        enemyBirdImage.UpdateStandingAnimation(time);
      }
    }
    else if (insectEventType == InsectEventType.TYPE.DISASTER)
    {
      // Disaster events reuse the isEnemyAnimation flag, so their frames only start cycling after
      // the image group's pop-in completes.
      UpdateDisasterImage();
    }
  }
  
  /// <summary>
  /// 初期化
  /// </summary>
  public void Initialize(InsectEventModel insectEventModel)
  {
    //----------------------------
    // 初期化
    //----------------------------
    this.insectEventModel = insectEventModel;
    // The event type is resolved once here, and every later step in the sequence branches on this
    // stored value.
    insectEventType = InsectEventType.GetType(insectEventModel.type);

    // タイトルテキスト作成
    titleText.text = insectEventType.GetAppearTitleText();

    // 次へボタンテキスト作成
    if (insectEventType.Is3ForwardButtonType())
    {
      // Three-button types need at least three entries in both text lists, because entries 0 to 2
      // are read by index.
      List<string> forwardButtonTexts = insectEventType.Get3ForwardButtonText();
      forward1ButtonText.text = forwardButtonTexts[0];
      forward2ButtonText.text = forwardButtonTexts[1];
      forward3ButtonText.text = forwardButtonTexts[2];

      List<string> forwardButtonDetailTexts = insectEventType.Get3ForwardButtonDetailText();
      forward1ButtonDetailText.text = forwardButtonDetailTexts[0];
      forward2ButtonDetailText.text = forwardButtonDetailTexts[1];
      // Only the third detail text is formatted; its placeholder receives useHeartForHelp, the
      // heart amount tied to option 3.
      forward3ButtonDetailText.text = string.Format(forwardButtonDetailTexts[2], this.insectEventModel.useHeartForHelp);
    }
    else
    {
      // Single-button types use only forwardButton, whose click goes through OnClickForwardButton.
      forwardButtonText.text = insectEventType.GetForwardButtonText();
    }

    // 敵/天変地異名テキスト作成
    if (insectEventType.IsShowEventName())
    {
      // When the type does not show a name, enemyNameText keeps whatever text it already had.
      enemyNameText.text = this.insectEventModel.name;
    }

    // 敵/天変地異イラスト作成
    if (insectEventType == InsectEventType.TYPE.ENEMY)
    {
      // The enemy image is built now but stays invisible, because enemyImageGroupObj is
      // deactivated below until StartEnemyImageAnimation.
      SetEnemyImageFromInsectGrowthModel();
    }
    else if (insectEventType == InsectEventType.TYPE.DISASTER)
    {
      // These sprites are cached for UpdateDisasterImage, which indexes into them; the list must
      // hold at least one sprite.
      disasterImageSprites = InsectUtil.GetInsectEventDisasterSprites(this.insectEventModel);
    }

    // ハートテキスト作成
    heartText.text = Singleton<GameDataManager>.I.userFarmInsectModel.heart.ToString();

    // 成功率テキスト作成
    successRateText.text = this.insectEventModel.aliveRate + "%";

    //----------------------------
    // 非アクティブ
    //----------------------------
    titleText.gameObject.SetActive(false);
    // Every part starts hidden so the chained animations can reveal them one by one. disasterImage
    // is later activated by UpdateDisasterImage itself.
    enemyNameText.gameObject.SetActive(false);
    enemyImageGroupObj.SetActive(false);
    disasterImage.gameObject.SetActive(false);
    effectImage.gameObject.SetActive(false);
    successRateTitleText.gameObject.SetActive(false);
    successRateText.gameObject.SetActive(false);
    heartImage.gameObject.SetActive(false);
    heartText.gameObject.SetActive(false);
    forwardButton.gameObject.SetActive(false);
    forwardButtonsGroupObj.SetActive(false);
    // The black cover stays hidden until StartColiderFadeInAnimation, which is the final step
    // before onExecuteEvent.
    blackColider.gameObject.SetActive(false);

    //----------------------------
    // パラメータ初期化
    //----------------------------
    disasterAnimationTime = 0;
    // Clearing the flag keeps Update idle until the enemy image animation completes again.
    isEnemyAnimation = false;

    //----------------------------
    // タイトルテキストアニメーション開始
    //----------------------------
    CommonUIUtil.InvokeAction(this, StartTitleTextAnimation, 1);
  }

  // 敵虫/敵鳥イメージを虫の成長モデルから生成する
  private void SetEnemyImageFromInsectGrowthModel()
  {
    // スケール値
    float scale = 1.0f;
    // This sets the resting scale of 1. StartEnemyImageAnimation later sets the scale to 0 and
    // tweens it back to this value.
    enemyImageGroupObj.transform.localScale = new Vector2(scale, scale);

    // The same imageParams number selects the enemy type and builds the asset folder; for example,
    // 3 gives "Enemy/3/".
    int enemyType = insectEventModel.imageParams;
    string directoryPath = "Enemy/" + enemyType + "/";

    // Both creators receive these values: 100 frames and no extra position adjustment.
    int totalFrame = 100;
    Vector2 adjustTransform = new Vector2(0, 0);

    InsectEventEnemyType.TYPE inserectEventEnemyType = InsectEventEnemyType.GetType(enemyType);
    // The type number picks the image class: 1 creates an insect image, 2 creates a bird image,
    // and any other value creates no image.
    int enemyTypeNumber = InsectEventEnemyTypeExtend.GetEnemyType(inserectEventEnemyType);
    switch (enemyTypeNumber)
    {
      case 1:
        // After creation, the whole group is moved vertically by the image's own dictionary adjust
        // offset while X stays at 0.
        enemyInsectImage = InsectUtil.CreateInsectImage(InsectEventEnemyTypeExtend.GetPrefabFileName(inserectEventEnemyType), directoryPath, totalFrame, INSECT_IMAGE_WIDTH, adjustTransform, enemyImageGroupObj.transform);

        // 図鑑のオフセットを加算
        enemyImageGroupObj.transform.localPosition = new Vector2(0, enemyInsectImage.GetDictionaryAdjustOffsetY());
        break;
      case 2:
        // Bird enemies get the same treatment as insect enemies, using the bird image's own
        // offset.
        enemyBirdImage = BirdUtil.CreateBirdImage(InsectEventEnemyTypeExtend.GetPrefabFileName(inserectEventEnemyType), directoryPath, totalFrame, INSECT_IMAGE_WIDTH, adjustTransform, enemyImageGroupObj.transform);

        // 図鑑のオフセットを加算
        enemyImageGroupObj.transform.localPosition = new Vector2(0, enemyBirdImage.GetDictionaryAdjustOffsetY());
        break;
      default:
        break;
    }
  }

  // 天変地異イメージ更新
  private void UpdateDisasterImage()
  {
    // The image is activated lazily on the first animated frame, so it only appears after the
    // intro sequence.
    if (!disasterImage.gameObject.activeSelf)
    {
      disasterImage.gameObject.SetActive(true);
    }

    disasterAnimationTime += Time.deltaTime;
    // The frame advances only when 0.2 seconds have accumulated. At 60 fps that is about 12
    // frames, and Update returns early on the frames in between.
    if (disasterAnimationTime < UPDATE_DISASTER_IMAGE_DURATION)
    {
      return;
    }

    // The current index is shown first and then advanced, so the first sprite appears only after
    // the first 0.2 seconds.
    disasterImage.sprite = disasterImageSprites[disasterImageIndex];

    disasterAnimationTime = 0;
    disasterImageIndex ++;
    // The index wraps back to 0 after the last sprite; with three sprites the shown sequence is 0,
    // 1, 2, 0, and so on.
    if (disasterImageSprites.Count <= disasterImageIndex)
    {
      disasterImageIndex = 0;
    }
  }

  // タイトルテキストアニメーション開始
  public void StartTitleTextAnimation()
  {
    // BGM停止
    Singleton<SoundManager>.I.StopBGM(0.0f);

    // 表示
    titleText.gameObject.SetActive(true);

    // スケールアニメーションの初期値
    titleText.transform.localScale = new Vector2(0, 0);

    // SEアニメーション
    CommonUIUtil.InvokeAction(this, PlayTitleTextAnimationSE, 0.3f);

    // アニメーション
    iTween.ScaleTo(titleText.gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutBounce, "oncomplete", "OnCompleteTitleTextAnimation", "oncompletetarget", gameObject));
  }

  // タイトルテキストアニメーションSE再生
  public void PlayTitleTextAnimationSE()
  {
    // This runs 0.3 seconds after the title starts, the same length as the title's scale tween, so
    // the sound lands as the pop-in ends.
    Singleton<SoundManager>.I.PlaySE(SoundManager.SE.mission_received, false, 0.0f);
  }

  // タイトルテキストアニメーション終了時
  public void OnCompleteTitleTextAnimation()
  {
    // 表示
    if (insectEventType == InsectEventType.TYPE.ENEMY || insectEventType == InsectEventType.TYPE.DISASTER)
    {
      // Enemy and disaster types show the name now and pop in their image one second later. Other
      // types skip the image and go to the buttons instead.
      enemyNameText.gameObject.SetActive(true);

      // 敵イメージアニメーション
      CommonUIUtil.InvokeAction(this, StartEnemyImageAnimation, 1);
    }
    else
    {
      // Types without an enemy image reach the buttons directly, so Update never animates anything
      // for them.
      CommonUIUtil.InvokeAction(this, ShowForwardButton, 1);
    }
  }

  // 敵イメージアニメーション開始
  public void StartEnemyImageAnimation()
  {
    // 表示
    enemyImageGroupObj.SetActive(true);

    // スケールアニメーションの初期値
    enemyImageGroupObj.transform.localScale = new Vector2(0, 0);

    // The group scales from 0 to 1 in 0.3 seconds with a bounce. iTween finds the completion
    // method by its name string on this GameObject, so renaming it breaks the chain.
    iTween.ScaleTo(enemyImageGroupObj, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutBounce, "oncomplete", "OnCompleteEnemyImageAnimation", "oncompletetarget", gameObject));
  }

  // 敵イメージアニメーション終了時
  public void OnCompleteEnemyImageAnimation()
  {
    enemyNameText.gameObject.SetActive(true);
    // Setting this flag starts Update's per-frame standing animation or disaster frame cycling.
    isEnemyAnimation = true;

    // The background effect starts its looping rotation at the same moment the enemy comes to
    // rest.
    AnimationUtil.StartLoopRotateAnimation(effectImage.gameObject);

    // The buttons appear one second after the enemy settles, which gives the player a beat to see
    // it.
    CommonUIUtil.InvokeAction(this, ShowForwardButton, 1);
  }

  // 次へボタン表示
  public void ShowForwardButton()
  {
    // 次へボタン表示
    if (insectEventType.Is3ForwardButtonType())
    {
      // Three-button types reveal the success rate, the heart count and the button group together.
      // Single-button types reveal only their one button.
      successRateTitleText.gameObject.SetActive(true);
      successRateText.gameObject.SetActive(true);
      heartImage.gameObject.SetActive(true);
      heartText.gameObject.SetActive(true);
      forwardButtonsGroupObj.SetActive(true);
    }
    else
    {
      forwardButton.gameObject.SetActive(true);
    }

    // Any tutorial opens only after the buttons are visible, so its balloons sit over the
    // completed layout.
    ShowTutorial();
  }

  // チュートリアル表示
  private void ShowTutorial()
  {
    // Function tutorials are offered only after the main tutorial is complete, and each one only
    // while its own function tutorial is unfinished. The callbacks are empty, so this dialog does
    // not wait on them.
    if (TutorialLogic.IsCompleteTutorial())
    {
      if (insectEventType == InsectEventType.TYPE.ENEMY && !TutorialLogic.IsFinishFunctionTutorial(GameDef.FUNCTION_TUTORIAL_ID.INSECT_EVENT_ENEMY))
      {
        CommonUIUtil.OpenStoryBaloonDialog(FunctionTutorialStoryType.TYPE.INSECT_EVENT_ENEMY_EXPLANATION.GetTutorialStoryScenes(), transform, () =>
        {
        });
      }
      else if (insectEventType == InsectEventType.TYPE.DISASTER && !TutorialLogic.IsFinishFunctionTutorial(GameDef.FUNCTION_TUTORIAL_ID.INSECT_EVENT_DISASTER))
      {
        CommonUIUtil.OpenStoryBaloonDialog(FunctionTutorialStoryType.TYPE.INSECT_EVENT_DISASTER_EXPLANATION.GetTutorialStoryScenes(), transform, () =>
        {
        });
      }
    }
  }

  // 選択処理
  private void ChoiceForwardButton(int choice)
  {
    // The stored choice is read again by ShowEventResult to pick the matching success or failure
    // text.
    this.choice = choice;

    // The chosen button stays visible but becomes non-interactable, and the other two are hidden,
    // which blocks a second choice. A value outside 1 to 3 changes no buttons but still raises
    // onForward.
    switch (this.choice)
    {
      case 1: // ハートを使わずマットを全部使う
        forward1Button.interactable = false;
        forward2Button.gameObject.SetActive(false);
        forward3Button.gameObject.SetActive(false);
        break;
      case 2: // マットを使わずハートを全部使う
        forward2Button.interactable = false;
        forward1Button.gameObject.SetActive(false);
        forward3Button.gameObject.SetActive(false);
        break;
      case 3: // ハートもマットも使う
        forward3Button.interactable = false;
        forward1Button.gameObject.SetActive(false);
        forward2Button.gameObject.SetActive(false); 
        break;
      default:
        break;
    }

    if (onForward != null)
    {
      onForward(insectEventModel, this.choice);
    }
  }  

  // イベント結果表示
  public void ShowEventResult(InsectsExecuteEventApiModel.Response response)
  {
    // The response is kept for the success rate tween, its completion and the final onExecuteEvent
    // call.
    this.response = response;

    // Only enemy and disaster types show a result message. Other types go straight to the black
    // fade.
    if (insectEventType == InsectEventType.TYPE.ENEMY || insectEventType == InsectEventType.TYPE.DISASTER)
    {
      string resultMessageText;
      if (this.response.isChoiceSuccess)
      {
        // The result text depends on both the event type and the stored choice; for example,
        // choice 2 selects the success text for the hearts-only option.
        resultMessageText = "作戦成功！\n\n" + insectEventType.GetEventChoiceSuccessText(choice);
      }
      else
      {
        resultMessageText = "作戦失敗！\n\n" + insectEventType.GetEventChoiceFailedText(choice);
      }

      CommonUIUtil.OpenCommonDialog(resultMessageText, transform, () =>
      {
        // Success animates the rate before fading, and failure fades at once. Both paths end in
        // StartColiderFadeInAnimation and so in onExecuteEvent.
        if (this.response.isChoiceSuccess)
        {
          // 成功率上昇アニメーション開始
          StartSuccessRateAnimation();
        }
        else
        {          
          // 背景の黒幕下から暗く
          StartColiderFadeInAnimation();
        }
      });
    }
    else
    {
      // 背景の黒幕下から暗く
      StartColiderFadeInAnimation();
    }
  }

  // 成功率上昇アニメーション開始
  private void StartSuccessRateAnimation()
  {
    // The rate tweens linearly over one second, from the model's aliveRate to the response's
    // aliveRate. For example, going from 40 to 70 shows the text climbing through the whole
    // numbers in between.
    iTween.ValueTo(successRateText.gameObject, iTween.Hash("from", insectEventModel.aliveRate, "to", response.aliveRate, "time", 1.0f, "easetype", iTween.EaseType.linear, "onupdate", "OnUpdateSuccessRateAnimation", "onupdatetarget", gameObject, "oncomplete", "OnCompleteSuccessRateAnimation", "oncompletetarget", gameObject));
  }

  // 成功率上昇アニメーションアップデート時
  private void OnUpdateSuccessRateAnimation(float value)
  {
    // The int cast truncates, so 69.8 displays as "69%". This is why the completion handler writes
    // the exact final value.
    successRateText.text = (int)value + "%";
  }

  // 成功率上昇アニメーション終了時
  public void OnCompleteSuccessRateAnimation()
  {
    // The text is set to the exact target so the last truncated update can't leave it short, and
    // the fade starts half a second later.
    successRateText.text = response.aliveRate + "%";

    // 背景の黒幕下から暗く
    CommonUIUtil.InvokeAction(this, StartColiderFadeInAnimation, 0.5f);
  }

  // 背景の黒幕下から暗くアニメーション開始
  private void StartColiderFadeInAnimation()
  {
    // The cover is activated at alpha 0 before the tween starts, so it never appears opaque for a
    // frame.
    blackColider.gameObject.SetActive(true);
    blackColider.SetAlpha(0.0f);

    // Alpha rises linearly from 0 to 1 over 0.5 seconds through OnUpdateBlackColiderValue.
    iTween.ValueTo(blackColider.gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "OnUpdateBlackColiderValue", "onupdatetarget", gameObject, "oncomplete", "OnCompleteColiderFadeIn", "oncompletetarget", gameObject));
  }

  // 背景の黒幕下から暗くアニメーションアップデート時
  public void OnUpdateBlackColiderValue(float value)
  {
    blackColider.SetAlpha(value);
  }

  // 背景の黒幕下から暗くアニメーション終了時
  public void OnCompleteColiderFadeIn()
  {
    // Alpha is forced to exactly 1 in case the last tween update stopped short of it.
    blackColider.SetAlpha(1.0f);

    if (onExecuteEvent != null)
    {
      // This is the end of the dialog's sequence. The caller receives the same response object
      // that was passed to ShowEventResult.
      onExecuteEvent(response);
    }
  }

  // 次へボタン押下時
  public void OnClickForwardButton()
  {
    // The single-button path always reports choice 1, and it neither disables nor hides the
    // button.
    choice = 1;

    if (onForward != null)
    {
      onForward(insectEventModel, choice);
    }
  }

  // 次へ1ボタン押下時
  public void OnClickForward1Button()
  {
    // Choices 1 to 3 map to the options described in ChoiceForwardButton: mats only, hearts only,
    // or both.
    ChoiceForwardButton(1);
  }

  // 次へ2ボタン押下時
  public void OnClickForward2Button()
  {
    ChoiceForwardButton(2);
  }

  // 次へ3ボタン押下時
  public void OnClickForward3Button()
  {
    ChoiceForwardButton(3);
  }
}
