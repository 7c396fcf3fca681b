/*
 * Drives the home scene. Start sets up music, screen size and the header, then requests all game
 * data. On success the response fills the GlobalGameData and GameDataManager singletons, the UI,
 * field and in-app purchases are initialized, and the home sequence or the tutorial entry runs.
 * Purchases and restores flow through IAPManager callbacks, with two flags tracking an open
 * transaction or a forwarded product. The pending item id is saved to preferences so that
 * DepositForPurchase can send the matching server request. Resuming from pause may reload the
 * scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;

public class GameRoot : MonoBehaviour
{
    [SerializeField] private SetCanvasBounds setCanvasBounds;
    [SerializeField] private GameObject blackColider;
    [SerializeField] private GameField gameField;
    [SerializeField] private GameUI gameUi;
    [SerializeField] private UserHeaderInfo userHeaderInfo;

    private bool isGameStarted = false;
    /// <summary>
    /// This is true while a purchase, restore or resumed purchase is open. ConfirmPendingPurchase
    /// acts only while it is true, and InitializeIap and the failure callbacks reset it.
    /// </summary>
    private bool isIapProccessing = false;
    /// <summary>
    /// This is true while a leftover or restored product is being forwarded. It makes
    /// DepositForPurchase send a restore request instead of a buy, and it stops
    /// ForwardRemainPurchase from starting a second forward.
    /// </summary>
    private bool isRestoreProccessing = false;

    /// <summary>
    /// MinValue means no pause has been recorded, so a resume without an earlier pause does nothing
    /// past clearing the link flag.
    /// </summary>
    private DateTime pausedTime = DateTime.MinValue;

    public void OnApplicationPause(bool isPause)
    {
        if (isPause) {
            pausedTime = DateTime.Now;
        } else {
            // 外部リンククリック中フラグを無効化
            Singleton<GameDataManager>.I.isClickLink = false;

            // This guard lets a resume with no recorded pause return early.
            if (pausedTime == DateTime.MinValue) {
                return;
            }

            // 画面を表示した段階で行う
            gameUi.ReloadAdBanner();

            DateTime appBackTime = DateTime.Now;
            TimeSpan pausedSpan = appBackTime - pausedTime;
            // Worked example: paused 1000 s reloads. Paused 600 s reloads only if the calendar day
            // changed, such as 23:55 to 00:05. Under 180 s nothing reloads.
            int pausedSecond = (int)pausedSpan.TotalSeconds;
            if (900 <= pausedSecond) {
                ReloadScene();
            } else if (180 <= pausedSecond) {
                // These are local calendar date parts; crossing midnight during a pause of 3 to 15
                // minutes destroys the banner before reloading.
                if ((pausedTime.Year != appBackTime.Year) || (pausedTime.Month != appBackTime.Month) || (pausedTime.Day != appBackTime.Day)) {
                    gameUi.DestroyAdBanner();
                    ReloadScene();
                }
            }
        }
    }

    // Sceneの1フレーム目はFinishLoading()を行わない
    private void Start()
    {
        // ホームBGMをかける
        Singleton<SoundManager>.I.PlayBGM(SoundManager.BGM.home, true, null);

        // The screen rect is stored globally before any UI is built from the server response.
        Singleton<GlobalGameData>.I.screenSize = setCanvasBounds.GetScreenRect();

        InitializeHeader();
        // The flag is reset here and set to true only after a successful game-data response.
        isGameStarted = false;
        RequestGameAllInfo();
        // FinishLoading is called right after the request is issued, without waiting for the
        // response.
        Singleton<SceneManager>.I.FinishLoading(()=> {});
    }

    public void InitializeHeader()
    {
        Singleton<GameDataManager>.I.userHeaderInfo = userHeaderInfo;
        Singleton<GameDataManager>.I.userHeaderInfo.Initialize();
    }

    /// <summary>
    /// Wires UI events to this class's reload, purchase and restore handlers. It runs on each
    /// successful game-data response and replaces any handlers set earlier.
    /// </summary>
    private void InitializeGameUi()
    {
        gameUi.Initialize();
        gameUi.onReloadScene = () => {
            ReloadScene();
        };

        gameUi.onStartRestore = () => {
            RestoreProduct();
        };

        // Completion of either a purchase or a restore closes the pending store transaction
        // through ConfirmPendingPurchase.
        gameUi.onFinishPurchase = (IapProductType.TYPE iapProductType) => {
            ConfirmPendingPurchase(iapProductType);
        };

        gameUi.onFinishRestore = (IapProductType.TYPE iapProductType) => {
            ConfirmPendingPurchase(iapProductType);
        };

        gameUi.onCancelPurchase = () => {
            CancelPurchase();
            NetworkUtil.ForceFinish();
        };

        // With an empty product list the IAP manager is not initialized at all.
        gameUi.onCheckRemainProduct = () => {
            List<string> productIds = IapLogic.GetProductIds();
            if (productIds.Count <= 0) {
                return;
            }
            Singleton<IAPManager>.I.Initialize(productIds);
        };

        // If a product from an earlier unfinished transaction exists, the user is taken through
        // finishing it instead of starting a new purchase.
        gameUi.onPurchaseShopFeedItem = (ShopFeedItemModel model) => {
            if (Singleton<GlobalGameData>.I.remainProduct != null) {
                ForwardRemainPurchase(Singleton<GlobalGameData>.I.remainProduct);
            } else {
                // The item id is saved before buying because DepositForPurchase reads it back
                // after the store reports success.
                UserPrefsManager.SavePurchaseShopFeedItemId(model.id);
                // The store product for a feed item is chosen by the item's price.
                IapProductType.TYPE iapProductType = IapProductType.GetType(model.price);
                Product product = IapLogic.GetProductFromId(iapProductType);
                PurchaseProduct(product.definition.id);
            }
        };

        gameUi.onPurchaseInsectRelease = (InsectGrowthModel model) => {
            if (Singleton<GlobalGameData>.I.remainProduct != null) {
                ForwardRemainPurchase(Singleton<GlobalGameData>.I.remainProduct);
            } else {
                // The insect id is saved for DepositForPurchase, following the same pattern as
                // feed items.
                UserPrefsManager.SavePurchaseReleaseInsectId(model.insect.id);
                Product product = IapLogic.GetProductFromId(IapProductType.TYPE.RELEASE_INSECT);
                PurchaseProduct(product.definition.id);
            }
        };

        gameUi.onForwardProcess = () => {
            ExecuteHomeProcesses();
        };
    }

    public void InitializeGameField()
    {
        gameField.Initialize();
    }

    /// <summary>
    /// Runs home-screen steps one at a time: notice, insect event, insect balloon tutorial, friend
    /// tutorial, store review request, then FinishHomeProcesses. Each step that opens a dialog
    /// returns, then re-enters or finishes from the dialog's callback. Without a farm insect, the
    /// larva list is requested instead.
    /// </summary>
    private void ExecuteHomeProcesses()
    {
        // お知らせを強制表示
        int noticeVersion = UserPrefsManager.GetNoticeVersion();
        // A stored value of -1 means no notice has been seen yet. Worked example: stored 3 and
        // server 4 shows the notice and saves 4; on re-entry 4 is not below 4, so the sequence
        // moves on.
        if ((noticeVersion == -1) || (noticeVersion < Singleton<GameDataManager>.I.gameAllResponse.noticeVersion)) {
            gameUi.ShowNoticeDialog(()=> {
                ExecuteHomeProcesses();
            });

            // SharedPreferencesへお知らせバージョン保存
            UserPrefsManager.SaveNoticeVersion(Singleton<GameDataManager>.I.gameAllResponse.noticeVersion);
            return;
        }

        if (FarmUtil.IsExistUserFarmInsect(Singleton<GameDataManager>.I.userFarmInsectModel)) {
            // 昆虫イベントチェック
            if (FarmUtil.IsExistInsectEvent(Singleton<GameDataManager>.I.userFarmInsectModel.insectEvent)) {
                gameUi.ShowInsectEvent(Singleton<GameDataManager>.I.userFarmInsectModel.insectEvent, () => {
                    // The event is cleared before re-entry so the same event is not shown again.
                    Singleton<GameDataManager>.I.userFarmInsectModel.insectEvent = null;
                    ExecuteHomeProcesses();
                });
                return;
            } else {
                // 昆虫に吹き出しできる機能チュートリアル
                if (!(TutorialLogic.IsFinishFunctionTutorial(GameDef.FUNCTION_TUTORIAL_ID.INSECT_BALLOON))) {
                    if (gameField.IsGameInsectShowBalloon()) {
                        // 機能チュートリアル初回表示（昆虫の説明文）
                        CommonUIUtil.OpenStoryBaloonDialog(FunctionTutorialStoryTypeExtend.GetTutorialStoryScenes(FunctionTutorialStoryType.TYPE.INSECT_BALLOON_EXPLANATION), transform, () => {
                            // The status is sent before finishing; this path calls
                            // FinishHomeProcesses directly and skips the review step this time.
                            gameUi.RequestUsersUpdateFunctionTutorialStatus(8, () => {
                                FinishHomeProcesses();
                            });
                        });
                        return;
                    }
                }

                if (!(TutorialLogic.IsFinishFunctionTutorial(GameDef.FUNCTION_TUTORIAL_ID.FRIEND))) {
                    if (FarmUtil.IsExistFriendUserFarmInsect(Singleton<GameDataManager>.I.friendUserFarmInsectModel)) {
                        // 機能チュートリアル初回表示（フレンドの説明文）
                        CommonUIUtil.OpenStoryBaloonDialog(FunctionTutorialStoryTypeExtend.GetTutorialStoryScenes(FunctionTutorialStoryType.TYPE.FRIEND_EXPLANATION), transform, () => {
                            FinishHomeProcesses();
                        });
                        return;
                    }
                }
            }
        } else {
            // Without a farm insect, the later steps are skipped and only the larva list is
            // requested.
            gameUi.RequestInsectsGetLarvaList(()=> {
                FinishHomeProcesses();
            });
            return;
        }

        // ストア評価のリクエスト
        if (UserPrefsManager.GetReviewRequest() != 1) {
            if (TutorialLogic.IsFinishFunctionTutorial(GameDef.FUNCTION_TUTORIAL_ID.INSECT_EVOLVE)) {

                // 使用しているOSからAppReviewURLを取得する
                OsType.TYPE osType = OsType.GetType();
                string appReviewUrl = osType.GetStoreUrl(Singleton<GlobalGameData>.I.appSettings);

                // お褒めの言葉ダイアログを表示する
                AppReviewDialog appReviewDialog = CreateAppReviewDialog(Singleton<GlobalGameData>.I.appSettings.appReviewStrings, appReviewUrl);
                return;
            }
        }

        FinishHomeProcesses();
    }

    private void ReloadScene()
    {
        gameUi.ReloadScene();
        CommonUIUtil.ChangeScene(GameDef.SCENE_NAME.Game);
    }

    /// <summary>
    /// Reinitializing IAP here also clears both processing flags and remainProduct.
    /// </summary>
    private void FinishHomeProcesses()
    {
        List<string> productIds = IapLogic.GetProductIds();
        InitializeIap(productIds);
    }

    /// <summary>
    /// Opens the review dialog and hides the header and ad banner while it is open. Either answer
    /// saves the flag, restores both, and resumes the home sequence.
    /// </summary>
    public AppReviewDialog CreateAppReviewDialog(List<string> appReviewStrings, string url)
    {
        AppReviewDialog appReviewDialog = AppReviewDialog.CreateObject(transform);
        appReviewDialog.Initialize(appReviewStrings);
        appReviewDialog.OpenDialog();
        // Yes opens the store page first; both buttons then save 1 so the dialog is never offered
        // again.
        appReviewDialog.onClickYes = () => {
            // URLを開く
            Application.OpenURL(url);

            // ユーザー設定にappReviewDialogはYESかNOを押した時は二度と呼ばれないようにFLG保存
            UserPrefsManager.SaveReviewRequest(1);

            // headerMenu表示
            Singleton<GameDataManager>.I.ShowHeader();

            gameUi.ShowAdBanner();
            ExecuteHomeProcesses();
        };

        appReviewDialog.onClickNo = () => {
            // ユーザー設定にappReviewDialogはYESかNOを押した時は二度と呼ばれないようにFLG保存
            UserPrefsManager.SaveReviewRequest(1);

            // headerMenu表示
            Singleton<GameDataManager>.I.ShowHeader();

            gameUi.ShowAdBanner();
            ExecuteHomeProcesses();
        };

        // headerMenu非表示
        Singleton<GameDataManager>.I.HideHeader();
        gameUi.HideAdBanner();
        return appReviewDialog;
    }

    private void ShowEnterTutorial()
    {
        int tutorialStatus = UserPrefsManager.GetTutorialStatus();
        // The stored int is cast to the tutorial enum; a status with no case below shows nothing.
        switch ((TutorialLogic.TUTORIAL_STATUS)tutorialStatus)
        {
            case TutorialLogic.TUTORIAL_STATUS.TEMP_REGISTER_FINISHED:
                // The larva list is requested only if the story ends and there is still no farm
                // insect.
                CommonUIUtil.OpenStoryBaloonDialog(TutorialStoryTypeExtend.GetTutorialStoryScenes(TutorialStoryType.TYPE.HOME_FIRST_LARVA_LIST), transform, () => {
                    if (!FarmUtil.IsExistUserFarmInsect(Singleton<GameDataManager>.I.userFarmInsectModel)) {
                        gameUi.RequestInsectsGetLarvaList(()=> {
                            FinishHomeProcesses();
                        });
                    }
                });
                break;
            case TutorialLogic.TUTORIAL_STATUS.FIRST_INSECT_RELEASED:
                if (!FarmUtil.IsExistUserFarmInsect(Singleton<GameDataManager>.I.userFarmInsectModel)) {
                    gameUi.RequestInsectsGetLarvaList(()=> {
                        FinishHomeProcesses();
                    });
                }
                break;
            case TutorialLogic.TUTORIAL_STATUS.FIRST_INSECT_BREEDED:
                CommonUIUtil.OpenStoryBaloonDialog(TutorialStoryTypeExtend.GetTutorialStoryScenes(TutorialStoryType.TYPE.HOME_FIRST_FEED), transform, () => {
                    gameUi.ShowFeedGuideArrow();
                });
                break;
            case TutorialLogic.TUTORIAL_STATUS.FIRST_SHOP_FINISHED:
                CommonUIUtil.OpenStoryBaloonDialog(TutorialStoryTypeExtend.GetTutorialStoryScenes(TutorialStoryType.TYPE.FINISH_FIRST_SHOP), transform, () => {
                    gameUi.ShowFeedGuideArrow();
                });
                break;
            case TutorialLogic.TUTORIAL_STATUS.FIRST_FEED_FINISHED:
                CommonUIUtil.OpenStoryBaloonDialog(TutorialStoryTypeExtend.GetTutorialStoryScenes(TutorialStoryType.TYPE.FINISH_FIRST_FEED), transform, () => {
                    gameUi.ShowUserNameRegisterDialog();
                });
                break;
            default:
                break;
        }
    }

    // HTTP通信リクエスト開始時に呼ばれる
    private void StartRequest()
    {
        // 操作を禁止する処理を入れる
        Singleton<CommonColider>.I.SetEnabled(true);
        // Besides the shared collider, this scene's black overlay blocks input while a request
        // runs.
        blackColider.SetActive(true);
    }

    // HTTP通信完了時に呼ばれる
    private void FinishRequest()
    {
        // 操作を禁止する処理を解除する
        Singleton<CommonColider>.I.SetEnabled(false);
        blackColider.SetActive(false);
    }

    // 戻り値に含まれるエラーコードによって処理を切り分ける
    // HTTP通信に成功した場合のみ、通信前App側と通信後App側で不整合が起きる可能性のある
    // 処理はコールバックに含める
    private void ProcessForRequestResult<T>(T apiModel, T retModel, Action onSuccess=null, Action onError=null) where T : BaseApiModel, new()
    {
        // Errors without an onError handler go to RetryForRequest with the original request model.
        NetworkUtil.ErrorType errorType = NetworkUtil.CheckErrorCode(retModel.error.errorCode);
        switch (errorType)
        {
            case NetworkUtil.ErrorType.SUCCESS:
                // リクエスト成功時の処理
                if (onSuccess != null) {
                    onSuccess();
                }
                break;
            default:
                // エラー時の処理
                if (onError != null) {
                    onError();
                } else {
                    NetworkUtil.RetryForRequest<T>(apiModel, retModel.error.errorString, transform);
                }
                break;
        }

        // FinishRequest runs after either branch, so input is unblocked even when a request fails.
        FinishRequest();
    }

    public void RequestGameAllInfo()
    {
        GamesAllInfoApiModel apiModel = new GamesAllInfoApiModel();
        apiModel.onStartRequest = StartRequest;
        // The response goes through ProcessForRequestResult with no onError, so any error triggers
        // the retry flow.
        apiModel.onFinishRequest = (GamesAllInfoApiModel ret) => {
            ProcessForRequestResult<GamesAllInfoApiModel>(apiModel, ret, ()=> {
                // アバター生成時に利用するユーザー情報取得
                Singleton<GlobalGameData>.I.user = ret.content.user;
                Singleton<GlobalGameData>.I.userItems = ret.content.userItems;
                Singleton<GlobalGameData>.I.userPresents = ret.content.userPresents;

                Singleton<GlobalGameData>.I.functionReleaseStatuses = ret.content.functionReleaseStatuses;
                Singleton<GlobalGameData>.I.userFunctionTutorialStatuses = ret.content.userFunctionTutorialStatuses;
                Singleton<GlobalGameData>.I.iapProductInfo = ret.content.iapProductInfo;
                Singleton<GlobalGameData>.I.appSettings = ret.content.appSettings;

                // 外部リンククリック中フラグを無効化
                Singleton<GameDataManager>.I.isClickLink = false;

                // ヘッダー情報を更新
                Singleton<GameDataManager>.I.userHeaderInfo.UpdateHeaderInfo();

                // The full response and the farm models are stored before the UI is built, because
                // the UI and field read them through GameDataManager.
                Singleton<GameDataManager>.I.gameAllResponse = ret.content;
                Singleton<GameDataManager>.I.userFarmStatusModel = ret.content.userFarmStatus;
                Singleton<GameDataManager>.I.userFarmInsectModel = ret.content.userFarmInsect;
                Singleton<GameDataManager>.I.friendUserFarmInsectModel = ret.content.friendUserFarmInsect;

                int tutorialStatus = UserPrefsManager.GetTutorialStatus();
                // チュートリアルステータスがDB上で進んでいる場合、チュートリアルステータスを同期する
                if (ret.content.user.tutorialStep != tutorialStatus) {
                    UserPrefsManager.SaveTutorialStatus(ret.content.user.tutorialStep);
                }

                // The UI and field are initialized before the home steps or tutorial run, because
                // both read and drive them.
                InitializeGameUi();
                InitializeGameField();
                gameUi.UpdateHeaderInsectInfo();
                InitializeIap(IapLogic.GetProductIds());
                isGameStarted = true;

                // チュートリアル完了している場合
                if (TutorialLogic.IsCompleteTutorial()) {
                    ExecuteHomeProcesses();
                } else {
                    // チュートリアル未完了
                    ShowEnterTutorial();
                }
            });
        };
        apiModel.Request();
    }

    /// <summary>
    /// Resets both flags and remainProduct, points all six IAPManager callbacks at this instance,
    /// then starts initialization. Each call replaces the earlier callbacks.
    /// </summary>
    private void InitializeIap(List<string> productIds)
    {
        isIapProccessing = false;
        isRestoreProccessing = false;
        Singleton<GlobalGameData>.I.remainProduct = null;
        Singleton<IAPManager>.I.onCompleteInitialize = (Product[] products, Product processedProduct) => {
            OnCompleteIapInitialize(products, processedProduct);
        };
        Singleton<IAPManager>.I.onPurchaseSucceed = (Product product) => {
            OnPurchaseSucceed(product);
        };
        Singleton<IAPManager>.I.onPurchaseFailed = (Product product, PurchaseFailureReason reason) => {
            OnPurchaseFailed(product, reason);
        };
        Singleton<IAPManager>.I.onPurchased = (Product processedProduct, bool isProccessing) => {
            OnPurchased(processedProduct, isProccessing);
        };
        Singleton<IAPManager>.I.onRestoreSucceed = (Product purchasedProduct) => {
            OnRestoreSucceed(purchasedProduct);
        };
        Singleton<IAPManager>.I.onRestoreFailed = () => {
            OnRestoreFailed();
        };
        Singleton<IAPManager>.I.Initialize(productIds);
    }

    /// <summary>
    /// With no connection, this shows a dialog and does nothing more. Otherwise, if the store
    /// accepts the request, input is blocked and the transaction is marked open; OnPurchaseFailed
    /// lifts the block.
    /// </summary>
    private void PurchaseProduct(string productId)
    {
        // インターネット接続チェック
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            CommonUIUtil.OpenCommonDialog(StringDef.GetString(StringDef.TextId.MESSAGE_CONNECTION_ERROR), transform, ()=> {});
            return;
        }

        string purchaseOption = IapLogic.GetPurchaseOption(productId);
        bool isResult = Singleton<IAPManager>.I.PurchaseItem(productId, transform, purchaseOption);
        if (isResult) {
            isIapProccessing = true;
            // 操作を禁止する処理を入れる
            Singleton<CommonColider>.I.SetEnabled(true);
        } else {
            CommonUIUtil.OpenCommonDialog(StringDef.GetString(StringDef.TextId.MESSAGE_IAP_FAILED), transform, ()=> {});
        }
    }

    /// <summary>
    /// Mirrors PurchaseProduct's connection check. OnRestoreSucceed and OnRestoreFailed lift the
    /// input block.
    /// </summary>
    private void RestoreProduct()
    {
        // インターネット接続チェック
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            CommonUIUtil.OpenCommonDialog(StringDef.GetString(StringDef.TextId.MESSAGE_CONNECTION_ERROR), transform, ()=> {});
            return;
        }

        // リストア
        Singleton<IAPManager>.I.RestoreItem();
        isIapProccessing = true;
        // 操作を禁止する処理を入れる
        Singleton<CommonColider>.I.SetEnabled(true);
    }

    /// <summary>
    /// Asks the user to finish a product left from an earlier transaction. Only the five listed
    /// product types are handled; other types do nothing.
    /// </summary>
    private void ForwardRemainPurchase(Product processedProduct)
    {
        if (isRestoreProccessing) {
            return;
        }

        // ストア別の課金商品IDで判別
        IapProductType.TYPE iapProductType = IapProductType.GetTypeFromProductId(processedProduct.definition.id, Singleton<GlobalGameData>.I.iapProductInfo);
        switch (iapProductType)
        {
            case IapProductType.TYPE.FEED_ITEM_1_SINGLE:
            case IapProductType.TYPE.FEED_ITEM_1_MULTI:
            case IapProductType.TYPE.FEED_ITEM_2_SINGLE:
            case IapProductType.TYPE.FEED_ITEM_2_MULTI:
            case IapProductType.TYPE.RELEASE_INSECT:
                // The flag is set before the dialog, so further calls return early until the
                // forward fails or DepositForPurchase clears it.
                isRestoreProccessing = true;
                CommonUIUtil.OpenCommonDialog(StringDef.GetString(StringDef.TextId.MESSAGE_IAP_REMAIN_PRODUCT), transform, () => {
                    // ストア別の課金商品IDから商品を取得して継続処理
                    string productId = processedProduct.definition.id;
                    string purchaseOption = IapLogic.GetPurchaseOption(productId);
                    bool isResult = Singleton<IAPManager>.I.ForwardRemainProcess(productId, transform, purchaseOption);
                    if (isResult) {
                        isIapProccessing = true;
                        // 操作を禁止する処理を入れる
                        Singleton<CommonColider>.I.SetEnabled(true);
                    } else {
                        // If the store rejects the forward, the flag is cleared so that the
                        // product can be forwarded again.
                        isRestoreProccessing = false;
                        CommonUIUtil.OpenCommonDialog(StringDef.GetString(StringDef.TextId.MESSAGE_IAP_FAILED), transform, ()=> {});
                    }
                });
                break;
            default:
                break;
        }
    }

    private void CancelPurchase()
    {
        Singleton<IAPManager>.I.CancelPurchase();
    }

    // 購入可能な商品はAppStoreから取得する。
    // サーバーへ商品購入を依存させる
    private void DepositForPurchase(Product product)
    {
        // ストア別の課金商品IDで判別
        IapProductType.TYPE iapProductType = IapProductType.GetTypeFromProductId(product.definition.id, Singleton<GlobalGameData>.I.iapProductInfo);
        // A forwarded product sends a restore request for its type and clears the forward state,
        // instead of buying the item again.
        if (isRestoreProccessing) {
            gameUi.RequestBillingRestore(iapProductType);
            isRestoreProccessing = false;
            Singleton<GlobalGameData>.I.remainProduct = null;
            return;
        }

        switch (iapProductType)
        {
            case IapProductType.TYPE.FEED_ITEM_1_SINGLE:
            case IapProductType.TYPE.FEED_ITEM_1_MULTI:
            case IapProductType.TYPE.FEED_ITEM_2_SINGLE:
            case IapProductType.TYPE.FEED_ITEM_2_MULTI:
                // This reads the id saved when the purchase started; the server buy uses that
                // saved id, not one taken from the store product.
                int shopFeedItemId = UserPrefsManager.GetPurchaseShopFeedItemId();
                gameUi.RequestShopsBuy(shopFeedItemId);
                break;
            case IapProductType.TYPE.RELEASE_INSECT:
                int insectId = UserPrefsManager.GetPurchaseReleaseInsectId();
                gameUi.RequestInsectsRelease(insectId);
                break;
            default:
                break;
        }
    }

    // サーバーへの課金リクエスト成功後に、継続中のトランザクションを終了する
    // サーバー側で完了後のみ有効化する
    public void ConfirmPendingPurchase(IapProductType.TYPE iapProductType)
    {
        // This is ignored when no transaction is open, so a second completion for the same
        // purchase cannot confirm twice.
        if (!isIapProccessing) {
            return;
        }

        // 操作を許可する処理を入れる前にUserPrefsManagerを書き込む
        IapProductTypeExtend.FinishPurchase(iapProductType);
        Singleton<IAPManager>.I.ConfirmPendingPurchase();
        isIapProccessing = false;
    }

    private void OnCompleteIapInitialize(Product[] products, Product processedProduct)
    {
        Singleton<GlobalGameData>.I.products = products;
        // A null processedProduct leaves remainProduct as it is, which InitializeIap has already
        // cleared.
        if (processedProduct != null) {
            Singleton<GlobalGameData>.I.remainProduct = processedProduct;
        }
        gameUi.UpdateProductInfo();
    }

    private void OnPurchased(Product processedProduct, bool isProccessing)
    {
        // A product reported while no purchase is in progress is kept as remainProduct, so the
        // next purchase attempt forwards it first.
        if (!isProccessing) {
            if (processedProduct != null) {
                Singleton<GlobalGameData>.I.remainProduct = processedProduct;
            }
        }
    }

    private void OnPurchaseSucceed(Product product)
    {
        // 課金リクエスト
        DepositForPurchase(product);
    }

    // 購入失敗時にコールされる
    private void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        // A cancellation by the user shows no message.
        if (reason != PurchaseFailureReason.UserCancelled) {
            CommonUIUtil.OpenCommonDialog(StringDef.GetString(StringDef.TextId.MESSAGE_IAP_FAILED), transform, ()=> {});
        }
        // The failed product becomes remainProduct, so the next purchase attempt offers to finish
        // it.
        Singleton<GlobalGameData>.I.remainProduct = product;
        isIapProccessing = false;
        // 操作を禁止する処理を解除する
        Singleton<CommonColider>.I.SetEnabled(false);
    }

    private void OnRestoreSucceed(Product purchasedProduct)
    {
        Singleton<CommonColider>.I.SetEnabled(false);
        // A null product means the store gave no single product, so only a success message is
        // shown. Otherwise the product is forwarded, and isIapProccessing stays true until
        // ConfirmPendingPurchase.
        if (purchasedProduct == null) {
            // コールバックの一つ上位の戻り値で成否を判定するメソッドまたは引数に対応していないストアで呼ばれるコールバック
            isIapProccessing = false;
            CommonUIUtil.OpenCommonDialog(StringDef.GetString(StringDef.TextId.MESSAGE_IAP_RESTORE_SUCCEED), transform, ()=> {});
        } else {
            ForwardRemainPurchase(purchasedProduct);
        }
    }

    private void OnRestoreFailed()
    {
        Singleton<CommonColider>.I.SetEnabled(false);
        // A failed restore closes the transaction and unblocks input before the failure message is
        // shown.
        isIapProccessing = false;
        CommonUIUtil.OpenCommonDialog(StringDef.GetString(StringDef.TextId.MESSAGE_IAP_RESTORE_FAILED), transform, ()=> {});
    }
}
