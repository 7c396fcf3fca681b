/*
 * Drives the game screen's UI layer. It wires the header, feed-info and dialog callbacks, turns
 * button taps into server API requests, and opens the matching dialog from each successful
 * response. Every Request method has the same shape: it builds an ApiModel, sets onStartRequest to
 * StartRequest, and routes onFinishRequest through ProcessForRequestResult, which runs a success
 * or error callback and then calls FinishRequest. Dialogs are created under this transform and
 * kept in fields that their close callbacks mostly clear. While a dialog is open the shared header
 * and ad banner are usually hidden. Work that changes farm state often ends by raising
 * onReloadScene, and purchase outcomes leave through the public Action fields.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class GameUI : MonoBehaviour
{
	// ==============================
	// Actions
	// ==============================
	public Action<IapProductType.TYPE> onFinishRestore;
	/// <summary>
	/// Raised by the feed dialog's onShopBuyPurchase callback with the chosen shop item. No
	/// purchase is made in this class; the model is only handed to the subscriber.
	/// </summary>
	public Action<ShopFeedItemModel> onPurchaseShopFeedItem;
	/// <summary>
	/// Raised from the larva list's purchase-to-release button after
	/// GameDataManager.targetInsectGrowthModel has been set, so the subscriber can read the same
	/// target from there.
	/// </summary>
	public Action<InsectGrowthModel> onPurchaseInsectRelease;
	public Action onStartRestore;
	/// <summary>
	/// Raised by RequestInsectsRelease and RequestShopsBuy on success and also on error code 9005.
	/// onCancelPurchase is raised only when the retry dialog of those two requests is cancelled.
	/// </summary>
	public Action<IapProductType.TYPE> onFinishPurchase;
	public Action onCancelPurchase;
	public Action onCheckRemainProduct;

	public Action onForwardProcess;



	// ==============================
	// Serialize Fields
	// ==============================
	[SerializeField] GameField gameField;
	[SerializeField] GameHeaderInsectInfo gameHeaderInsectInfo;
	[SerializeField] GameFeedInfo gameFeedInfo;

	[SerializeField] GameObject mainButtonsGroupObj;
	[SerializeField] GameObject subButtonsGroupObj;
	[SerializeField] Button menuButton;
	[SerializeField] Button dictionaryButton;
	[SerializeField] Button debugButton;
	[SerializeField] Button presentButton;
	[SerializeField] Image presentNoticeImage;

	/// <summary>
	/// Parent for the feed guide arrow, which ShowFeedGuideArrow creates on first use. Showing and
	/// hiding the arrow is done by toggling this object.
	/// </summary>
	[SerializeField] GameObject feedArrowImageGroupObj;
	/// <summary>
	/// Every banner call goes through this view. Dialog creators hide the banner and their close
	/// callbacks show it again, and ReloadScene destroys it.
	/// </summary>
	[SerializeField] AdMobBannerView adMobBannerView;


	// ==============================
	// Privates
	// ==============================
	// オブジェクト
	GuideArrowImage feedGuideArrowImage;

	// ダイアログ
	UserNameRegisterDialog userNameRegisterDialog;
	/// <summary>
	/// Most of these fields are set back to null in their dialog's close, OK or finish callback.
	/// UpdateProductInfo, IsShowFeedDialog and several request handlers test them for null to tell
	/// whether a dialog is open. presentListDialog and userNameRegisterDialog are not cleared
	/// anywhere here.
	/// </summary>
	InsectLarvaListDialog insectLarvaListDialog;
	InsectReleaseDialog insectReleaseDialog;
	InsectLevelUpDialog insectLevelUpDialog;
	InsectEvolveDialog insectEvolveDialog;
	InsectReceivePresentDialog insectReceivePresentDialog;
	InsectStoryDialog insectStoryDialog;
	InsectEventDialog insectEventDialog;
	InsectEventResultDialog insectEventResultDialog;
	FriendInsectGreetDialog friendInsectGreetDialog;
	FarmBgListDialog farmBgListDialog;
	FeedDialog feedDialog;
	DictionaryView dictionaryView;
	PresentListDialog presentListDialog;
	WebViewDialog noticeWebViewDialog;
	MenuDialog menuDialog;


	// ==============================
	// Callbacks
	// ==============================
	public System.Action onReloadScene;


	// ==============================
	// Public Methods
	// ==============================
	public void Initialize()
	{
		// ヘッダーの初期化
		gameHeaderInsectInfo.Initialize();
		// Growth toward a level-up reported by the header shows the growth balloon on the field
		// insect.
		gameHeaderInsectInfo.onGrowthForLevelUp = () =>
		{
			gameField.ShowGameInsectGrowthBalloon();
		};

		// えさ情報の初期化
		gameFeedInfo.Initialize();
		// Tapping the feed info requests the shop list. The feed dialog itself is built only when
		// the Shops/GetList response succeeds.
		gameFeedInfo.onFeed = () =>
		{
			// えさ画面オープン
			RequestShopsGetList(FeedDialog.TAB_TYPE.SET);
		};
		
		// チュートリアルの初期化
		if (!TutorialLogic.IsCompleteTutorial())
		{
			// While the tutorial is unfinished, the sub buttons and menu stay hidden and the
			// present button keeps whatever state the scene gave it.
			subButtonsGroupObj.SetActive(false);
			menuButton.gameObject.SetActive(false);
		}
		else
		{
			subButtonsGroupObj.SetActive(true);
			menuButton.gameObject.SetActive(true);

			// プレゼント受取ボタンの表示
			bool isShow = 0 < Singleton<GameDataManager>.I.gameAllResponse.userPresents.Count;
			// The present button and notice appear only when the initial full response holds at
			// least one present. For example, a count of 0 hides both and a count of 2 shows both.
			this.ShowPresentNoticeButton (isShow);
		}

		// デバッグボタンの非表示
		debugButton.gameObject.SetActive(false);

		// コインを進化前に加算する必要がないが、画面が停止するので、空の処理を挿入
		Singleton<GameDataManager>.I.userHeaderInfo.onFinishAddCoin = () =>
		{
		};
		// After Initialize the header is visible and the banner is shown. The dialog creators
		// below hide them, and their close callbacks bring them back.
		Singleton<GameDataManager>.I.ShowHeader();

		// バナー表示
		this.ShowAdBanner ();
	}

	/// <summary>
	/// The button and its notice image always share one visibility. RequestUserPresentReceive calls
	/// this again after each receive, so both disappear once the present list is empty.
	/// </summary>
	public void ShowPresentNoticeButton(bool isShow)
	{
		this.presentButton.gameObject.SetActive (isShow);
		this.presentNoticeImage.gameObject.SetActive (isShow);
	}

	public InsectLarvaListDialog CreateInsectLarvaListDialog(List<InsectGrowthModel> insectGrowthModels, List<int> releaseInsectIds)
	{
		// ダイアログ生成
		InsectLarvaListDialog dialog = InsectLarvaListDialog.CreateObject(transform);
		// The growth list and the already-released ids are given to the dialog before it opens.
		// The callbacks below are attached afterwards and capture this GameUI instance.
		dialog.Initialize(insectGrowthModels, releaseInsectIds);
		dialog.OpenDialog();					// ダイアログ開く

		// 育成ボタンコールバック
		dialog.onBreedInsect = (model) =>
		{
			// Api通信
			RequestInsectsStartBreed(model.insect.id);
		};

		// チケットで解放ボタンコールバック
		dialog.onReleaseInsectTicket = (InsectGrowthModel model) =>
		{
			// Storing the model first lets RequestInsectsRelease's success path pass it to the
			// release dialog. That path looks the model up by insect id only when this target is
			// null or has id 0.
			Singleton<GameDataManager>.I.targetInsectGrowthModel = model;

			// Api通信
			RequestInsectsRelease(model.insect.id);
		};

		// 購入で解放ボタンコールバック
		dialog.onReleaseInsectPurchase = (InsectGrowthModel model) =>
		{
			Singleton<GameDataManager>.I.targetInsectGrowthModel = model;

			// Purchase release sends no request here. The model goes to the
			// onPurchaseInsectRelease subscriber, and nothing happens if none is attached.
			if (onPurchaseInsectRelease != null)
			{
				onPurchaseInsectRelease(model);
			}
		};

		// チュートリアル終了
		dialog.onFinishTutorial = (int functionId) =>
		{
			RequestUsersUpdateFunctionTutorialStatus(functionId);
		};

		// 閉じるボタンコールバック
		dialog.onClickClose = () =>
		{
			// Clearing the field keeps UpdateProductInfo, RequestInsectsRelease and the restore
			// message handler from reaching a closed list.
			insectLarvaListDialog = null;
		};

		return dialog;
	}
	
	public InsectReleaseDialog CreateInsectReleaseDialog(InsectGrowthModel insectGrowthModel)
	{
		// ダイアログ生成
		InsectReleaseDialog dialog = InsectReleaseDialog.CreateObject(transform);
		// The header and banner are hidden for as long as this dialog exists. onOk restores both
		// and clears the field that IsShowReleaseInsectDialog reads.
		dialog.Initialize(insectGrowthModel);

		dialog.onOk = () =>
		{
			insectReleaseDialog = null;

			// ヘッダー表示
			Singleton<GameDataManager>.I.ShowHeader();

			// バナー再表示
			this.ShowAdBanner ();
		};

		// ヘッダー非表示
		Singleton<GameDataManager>.I.HideHeader();

		// 非表示
		this.HideAdBanner ();

		return dialog;
	}

	public InsectLevelUpDialog CreateInsectLevelUpDialog(UserFarmInsectModel userFarmInsectModel, UserFarmInsectModel newUserFarmInsectModel, RewardModel addHeartReward)
	{
		// ダイアログ生成
		InsectLevelUpDialog dialog = InsectLevelUpDialog.CreateObject(transform);
		dialog.Initialize(userFarmInsectModel, newUserFarmInsectModel, addHeartReward);

		// OK clears the field and raises onReloadScene instead of showing the header and banner
		// again, so they stay hidden by this class.
		dialog.onOk = () =>
		{
			insectLevelUpDialog = null;

			// ★ 再起動
			if (onReloadScene != null)
			{
				onReloadScene();
			}
		};
		
		// チュートリアル終了
		dialog.onFinishTutorial = (int functionId) =>
		{
			RequestUsersUpdateFunctionTutorialStatus(functionId);
		};

		// ヘッダー非表示
		Singleton<GameDataManager>.I.HideHeader();
		
		// 非表示
		this.HideAdBanner ();

		return dialog;
	}

	public InsectEvolveDialog CreateInsectEvolveDialog(UserFarmInsectModel userFarmInsectModel, UserFarmInsectModel newUserFarmInsectModel, RewardModel addHeartReward, bool isNew)
	{
		// ダイアログ生成
		InsectEvolveDialog dialog = InsectEvolveDialog.CreateObject(transform);
		dialog.Initialize(userFarmInsectModel, newUserFarmInsectModel, addHeartReward, isNew);

		// OK is handled the same way as in the level-up dialog: the field is cleared and
		// onReloadScene raised, with no header or banner restore.
		dialog.onOk = () =>
		{
			insectEvolveDialog = null;

			// ★ 再起動
			if (onReloadScene != null)
			{
				onReloadScene();
			}
		};

		// チュートリアル終了
		dialog.onFinishTutorial = (int functionId) =>
		{
			RequestUsersUpdateFunctionTutorialStatus(functionId);
		};

		// ヘッダー非表示
		Singleton<GameDataManager>.I.HideHeader();

		// 非表示
		this.HideAdBanner ();

		return dialog;
	}

	public InsectReceivePresentDialog CreateInsectReceivePresentDialog(UserFarmInsectModel userFarmInsectModel, RewardModel rewardModel)
	{
		// ダイアログ生成
		InsectReceivePresentDialog dialog = InsectReceivePresentDialog.CreateObject(transform);
		dialog.Initialize(userFarmInsectModel, rewardModel);
		dialog.OpenDialog();

		dialog.onOk = () =>
		{
			// The header, header insect info and field insect are refreshed from the user and farm
			// insect that RequestInsectsReceivePresent stored before opening this dialog. After
			// that, the header and banner return.
			Singleton<GameDataManager>.I.userHeaderInfo.UpdateHeaderInfo();

			gameHeaderInsectInfo.UpdateUserFarmInsect();
			gameField.UpdateGameInsectUserFarmInsectModel();

			// ヘッダー表示
			Singleton<GameDataManager>.I.ShowHeader();

			// バナー再表示
			this.ShowAdBanner ();

			insectReceivePresentDialog = null;
		};

		// ヘッダー非表示
		Singleton<GameDataManager>.I.HideHeader();

		// 非表示
		this.HideAdBanner ();

		return dialog;
	}

	public InsectStoryDialog CreateInsectStoryDialog(InsectGrowthModel insectGrowthModel, InsectStoryModel insectStory, List<StorySceneModel> insectStoryScenes, RewardModel rewardModel)
	{
		// ダイアログ生成
		InsectStoryDialog dialog = InsectStoryDialog.CreateObject(transform);
		dialog.Initialize(insectGrowthModel, insectStory, insectStoryScenes, rewardModel);
		dialog.ShowStory();

		// When the story ends, the header insect info and field insect are refreshed from current
		// GameDataManager data and the header and banner are shown. Only then is the field
		// cleared.
		dialog.onFinishStory = () =>
		{
			gameHeaderInsectInfo.UpdateUserFarmInsect();
			gameField.UpdateGameInsectUserFarmInsectModel();

			// ヘッダー表示
			Singleton<GameDataManager>.I.ShowHeader();

			// バナー再表示
			this.ShowAdBanner ();

			insectStoryDialog = null;
		};

		// ヘッダー非表示
		Singleton<GameDataManager>.I.HideHeader();

		// 非表示
		this.HideAdBanner ();

		return dialog;
	}

	public InsectEventDialog CreateInsectEventDialog(InsectEventModel insectEventModel)
	{
		// ダイアログ生成
		InsectEventDialog dialog = InsectEventDialog.CreateObject(transform);
		dialog.Initialize(insectEventModel);

		// The chosen option is sent to Insects/ExecuteEvent. Its success path calls
		// ShowEventResult on this same dialog through the insectEventDialog field.
		dialog.onForward = (InsectEventModel model, int choice) =>
		{
			RequestInsectsExecuteEvent(choice);
		};

		dialog.onExecuteEvent = (InsectsExecuteEventApiModel.Response response) =>
		{
			// The result dialog takes the event from GameDataManager.userFarmInsectModel, which
			// RequestInsectsRegisterEvent filled in, plus alive and the heart reward from the
			// execute response.
			insectEventResultDialog = CreateInsectEventResultDialog(Singleton<GameDataManager>.I.userFarmInsectModel, Singleton<GameDataManager>.I.userFarmInsectModel.insectEvent, response.alive, response.addHeartReward);
		};

		// ヘッダー非表示
		Singleton<GameDataManager>.I.HideHeader();

		// 非表示
		this.HideAdBanner ();

		return dialog;
	}
	
	public InsectEventResultDialog CreateInsectEventResultDialog(UserFarmInsectModel userFarmInsect, InsectEventModel insectEventModel, bool alive, RewardModel addHeartReward)
	{
		// ダイアログ生成
		InsectEventResultDialog dialog = InsectEventResultDialog.CreateObject(transform);
		dialog.Initialize(userFarmInsect, insectEventModel, alive, addHeartReward);

		dialog.onOk = () =>
		{
			// Both event fields are cleared together because the event flow ends with this OK,
			// which is followed by the scene reload.
			insectEventDialog = null;
			insectEventResultDialog = null;

			// ★ 再起動
			if (onReloadScene != null)
			{
				onReloadScene();
			}
		};

		// チュートリアル終了
		dialog.onFinishTutorial = (int functionId) =>
		{
			RequestUsersUpdateFunctionTutorialStatus(functionId);
		};

		// ヘッダー非表示
		Singleton<GameDataManager>.I.HideHeader();

		// 非表示
		this.HideAdBanner ();

		return dialog;
	}

	public FriendInsectGreetDialog CreateFriendInsectGreetDialog(FriendUserFarmInsectModel friendUserFarmInsectModel)
	{
		// ダイアログ生成
		FriendInsectGreetDialog dialog = FriendInsectGreetDialog.CreateObject(transform);
		dialog.Initialize(friendUserFarmInsectModel);

		dialog.OpenDialog();

		// A successful greet request marks the friend insect as greeted on the field. It then
		// plays the greet animation in this dialog if the field still holds it.
		dialog.onGreet = (FriendUserFarmInsectModel model) =>
		{
			RequestGamesGreetFriend(model.id);
		};

		// Only the banner was hidden when this dialog was created, but closing shows both header
		// and banner. It also clears the field that RequestGamesGreetFriend checks.
		dialog.onClickClose = () =>
		{
			// ヘッダー表示
			Singleton<GameDataManager>.I.ShowHeader();

			// バナー再表示
			this.ShowAdBanner ();

			friendInsectGreetDialog = null;
		};

		// バナー非表示
		this.HideAdBanner ();

		return dialog;
	}

	public FarmBgListDialog CreateFarmBgListDialog(int registeredCount, List<FarmBgModel> farmBgModels)
	{
		// ダイアログ生成
		FarmBgListDialog dialog = FarmBgListDialog.CreateObject(transform);
		dialog.Initialize(registeredCount, farmBgModels);
		dialog.OpenDialog();					// ダイアログ開く

		// 背景切り替えボタンコールバック
		dialog.onChangeFarmBg = (model) =>
		{
			// A successful background change reloads the scene, so this list dialog is never
			// updated in place.
			RequestGamesChangeFarmBg(model.id);
		};

		// チュートリアル終了
		dialog.onFinishTutorial = (int functionId) =>
		{
			RequestUsersUpdateFunctionTutorialStatus(functionId);
		};

		// 閉じるボタンコールバック
		dialog.onClickClose = () =>
		{
			farmBgListDialog = null;
		};

		return dialog;
	}

	public DictionaryView CreateDictionaryView(List<DictionaryInsectModel> dictionaryInsectModels, int registeredNum)
	{
		// ビュー生成
		DictionaryView view = DictionaryView.CreateObject(transform);
		view.Initialize(dictionaryInsectModels, registeredNum);

		// ヘッダー非表示
		Singleton<GameDataManager>.I.HideHeader();

		view.onClickLink = (string link) =>
		{
			// The flag on GameDataManager is raised before Application.OpenURL leaves for the
			// link. It is not reset anywhere here.
			Singleton<GameDataManager>.I.isClickLink = true;
			Application.OpenURL (link);
		};

		view.onPlayStory = (DictionaryInsectStoryModel model) =>
		{
			// Api通信
			RequestInsectsPlayStory(model.insectStory.id);
		};

		// Closing restores only the header, since the dictionary hid only the header and left the
		// banner as it was.
		view.onClickCloseButton = () =>
		{
			// ヘッダー表示
			Singleton<GameDataManager>.I.ShowHeader();

			dictionaryView = null;
		};

		// チュートリアル終了
		view.onFinishTutorial = (int functionId) =>
		{
			RequestUsersUpdateFunctionTutorialStatus(functionId);
		};

		return view;
	}

	public FeedDialog CreateFeedDialog(List<UserFeedItemModel> userFeedItemModels, List<ShopFeedItemModel> shopFeedItemModels)
	{
		// ダイアログ生成
		FeedDialog dialog = FeedDialog.CreateObject(transform);
		dialog.Initialize(userFeedItemModels, shopFeedItemModels, FeedDialog.TAB_TYPE.SET);
		dialog.OpenDialog();					// ダイアログ開く

		// えさ切り替えボタンコールバック
		dialog.onSetFeed = (model) =>
		{
			// 既にえさをセットしている場合は、切り替え確認
			bool isSetAppFeed = FarmUtil.IsSetFeed(Singleton<GameDataManager>.I.userFarmStatusModel);
			bool isFeedEmpty = gameFeedInfo.IsFeedEmpty();
			// A confirmation appears only when a feed is already set and some is left. A set but
			// empty feed, or no feed at all, goes straight to RequestGamesSetFeed.
			if (isSetAppFeed && !isFeedEmpty)
			{
				ShowConfirmSetFeedDialog(model.id);
			}
			else
			{
				RequestGamesSetFeed(model.id);
			}
		};

		// 購入する(Point)ボタンコールバック
		dialog.onShopBuyPoint = (model) =>
		{
			// Api通信
			RequestShopsBuy(model.id);
		};

		// 購入する(Purchase)ボタンコールバック
		dialog.onShopBuyPurchase = (model) =>
		{
			// Paid items leave through onPurchaseShopFeedItem, while point purchases go straight
			// to RequestShopsBuy above.
			if (onPurchaseShopFeedItem != null)
			{
				onPurchaseShopFeedItem(model);
			}
		};

		// ★ IAPの販売確認
		dialog.onClickOpen = () =>
		{
			// Opening the dialog raises onCheckRemainProduct. UpdateProductInfo refreshes this
			// dialog through the feedDialog field whenever it is called while the dialog is open.
			if (onCheckRemainProduct != null)
			{
				onCheckRemainProduct();
			}
		};

		// 閉じるボタンコールバック
		dialog.onClickClose = () =>
		{
			// After this, IsShowFeedDialog returns false, and purchase and restore handlers skip
			// their feed dialog updates.
			feedDialog = null;
		};

		return dialog;
	}

	UserNameRegisterDialog CreateUserNameRegisterDialog()
	{
		// ダイアログ生成
		UserNameRegisterDialog dialog = UserNameRegisterDialog.CreateObject(transform);
		dialog.Initialize();
		// The header and banner are hidden after the dialog opens. The OK button only sends
		// Users/UpdateName, and the dialog stays open until that request succeeds.
		dialog.OpenDialog();				// ダイアログ開く

		// ヘッダー非表示
		Singleton<GameDataManager>.I.HideHeader();

		// 非表示
		this.HideAdBanner ();

		// OKボタンコールバック
		dialog.onClickOkButton = (userName) =>
		{
			RequestUserUpdateName(userName);
		};

		// Closing shows the header and banner again but leaves userNameRegisterDialog set.
		// RequestUserUpdateName closes the dialog through that field after a successful update.
		dialog.onClickClose = () =>
		{
			// ヘッダー表示
			Singleton<GameDataManager>.I.ShowHeader();

			// バナー再表示
			this.ShowAdBanner ();
		};

		return dialog;
	}

	PresentListDialog CreatePresentListDialog(List<UserPresentModel> userPresentModels)
	{
		// ダイアログ生成
		PresentListDialog dialog = PresentListDialog.CreateObject(transform);
		dialog.Initialize(userPresentModels);
		dialog.OpenDialog();				// ダイアログ開く

		// 閉じるボタンコールバック
		dialog.onClickClose = () =>
		{
		};

		// Each receive is a separate request by present id. After the reward dialog closes, the
		// list is refreshed through the presentListDialog field.
		dialog.onClickReceive = (model) =>
		{
			RequestUserPresentReceive(model.id);
		};

		return dialog;
	}

	/// <summary>
	/// onClickRestore closes the dialog through the menuDialog field rather than the local
	/// variable. It therefore relies on OnClickMenuButton having stored the returned dialog there
	/// before the button is tapped.
	/// </summary>
	MenuDialog CreateMenuDialog()
	{
		// ダイアログ生成
		MenuDialog dialog = MenuDialog.CreateObject(transform);
		dialog.Initialize();
		dialog.OpenDialog();				// ダイアログ開く

		// ヘッダー非表示
		Singleton<GameDataManager>.I.HideHeader();

		// 引継ぎボタンコールバック
		dialog.onClickRestore = () =>
		{
			// 引継ぎ開始
			if (onStartRestore != null) {
				onStartRestore ();
			}

			// ダイアログ閉じる
			menuDialog.CloseDialog();
		};

		// ユーザーコード取得ボタンのコールバック
		dialog.onClickGetCode = () =>
		{
			// The login code arrives with the response and is passed to the menu only if
			// menuDialog is still set at that moment.
			RequestUserGetLoginCode();
		};

		dialog.onClickClose = () =>
		{
			// ヘッダー表示
			Singleton<GameDataManager>.I.ShowHeader();

			menuDialog = null;
		};

		return dialog;
	}

	public WebViewDialog CreateNoticeDialog(Action onComplete = null)
	{
		// The notices URL comes from WebViewPathTypeExtend. Header handling is left to callers
		// such as ShowNoticeDialog.
		return CommonUIUtil.OpenWebviewDialog (WebViewPathTypeExtend.GetUrl (WebViewPathType.TYPE.NOTICES), transform, onComplete);
	}

	DebugDialog CreateDebugDialog()
	{
		// ダイアログ生成
		DebugDialog dialog = DebugDialog.CreateObject(transform);
		dialog.Initialize();
		dialog.OpenDialog();				// ダイアログ開く

		// ★ 再起動
		dialog.onReloadScene = () =>
		{
			// ★ 再起動
			if (onReloadScene != null)
			{
				onReloadScene();
			}
		};

		dialog.onClickClose = () =>
		{
		};

		return dialog;
	}

	public void ShowFeedGuideArrow()
	{
		// The arrow is created once under feedArrowImageGroupObj and scaled to 0.8. Later calls
		// reuse it and only re-activate the group.
		if (feedGuideArrowImage == null) {
			feedGuideArrowImage = CommonUIUtil.CreateGuideArrowImage (feedArrowImageGroupObj.transform);
			feedGuideArrowImage.transform.localScale = new Vector2 (0.8f, 0.8f);
		}
		feedArrowImageGroupObj.SetActive (true);
	}

	public void HideFeedGuideArrow()
	{
		// If ShowFeedGuideArrow has never run, the group object is left in its current state.
		if (feedGuideArrowImage != null) {
			feedArrowImageGroupObj.SetActive (false);
		}
	}

	public void ShowNoticeDialog(Action onComplete = null)
	{
		// The header is hidden after the web view is created. On completion the header is shown,
		// the caller's onComplete runs, and the field is cleared, in that order.
		noticeWebViewDialog = CreateNoticeDialog (() => {
			// ヘッダー表示
			Singleton<GameDataManager>.I.ShowHeader ();

			if (onComplete != null) {
				onComplete ();
			}

			noticeWebViewDialog = null;
		});

		// ヘッダー非表示
		Singleton<GameDataManager>.I.HideHeader ();
	}

	public void ShowUserNameRegisterDialog()
	{
		userNameRegisterDialog = CreateUserNameRegisterDialog();
	}

	/// <summary>
	/// Refreshes product info in whichever of the two purchase-capable dialogs is open. With
	/// neither open it does nothing.
	/// </summary>
	public void UpdateProductInfo()
	{
		if (feedDialog != null)
		{
			feedDialog.UpdateProductInfo();
		}

		if (insectLarvaListDialog != null)
		{
			insectLarvaListDialog.UpdateProductInfo();
		}
	}
	

	// ==============================
	// Private Methods
	// ==============================
	void StartRequest()
	{
		// Each request's onStartRequest turns the shared CommonColider on. ProcessForRequestResult
		// turns it off again through FinishRequest once the response is handled.
		Singleton<CommonColider>.I.SetEnabled(true);	// コライダーON
	}

	void FinishRequest()
	{
		Singleton<CommonColider>.I.SetEnabled(false);	// コライダーOFF
	}

	/// <summary>
	/// Shared response handler for all requests. It maps errorCode through
	/// NetworkUtil.CheckErrorCode and runs onSuccess only for SUCCESS. Any other result runs
	/// onError, or, when none is given, NetworkUtil.RetryForRequest with the original apiModel and
	/// the server's error string.
	/// </summary>
	void ProcessForRequestResult<T>(T apiModel, T retModel, Action onSuccess = null, Action onError = null) where T : BaseApiModel, new()
	{
		NetworkUtil.ErrorType errorType = NetworkUtil.CheckErrorCode(retModel.error.errorCode);
		if (errorType == NetworkUtil.ErrorType.SUCCESS)
		{
			if (onSuccess != null)
			{
				onSuccess();
			}
		}
		else
		{
			if (onError != null)
			{
				onError();
			}
			else
			{
				NetworkUtil.RetryForRequest<T>(apiModel, retModel.error.errorString, transform);
			}
		}

		// FinishRequest runs after the callbacks on both paths, so the collider stays on while
		// success handlers open dialogs or start follow-up requests.
		FinishRequest();
	}

	// ==============================
	// Requests
	// ==============================
	public void RequestInsectsGetLarvaList(Action onComplete = null)
	{
		// ==============================
		//  幼虫図鑑(Insects/GetLarvaList)
		// ==============================
		InsectsGetLarvaListApiModel apiModel = new InsectsGetLarvaListApiModel();
		apiModel.onStartRequest = StartRequest;
		apiModel.onFinishRequest = (ret) =>
		{
			// 共通処理
			ProcessForRequestResult(apiModel, ret, () =>
			{
				// onComplete runs only after the list dialog exists. Since no onError is given, an
				// error goes to the default retry path without calling onComplete.
				insectLarvaListDialog = CreateInsectLarvaListDialog(ret.content.insectGrowths, ret.content.releasedInsectIds);

				if (onComplete != null) {
					onComplete ();
				}
			});
		};
		apiModel.Request();
	}

	public void RequestInsectsRelease(int insectId)
	{
		// ==============================
		//  虫さん解放(Insects/Release)
		// ==============================
		InsectsReleaseApiModel apiModel = new InsectsReleaseApiModel();
		apiModel.onStartRequest = StartRequest;
		apiModel.onFinishRequest = (ret) =>
		{
			// 共通処理
			ProcessForRequestResult(apiModel, ret, () =>
			{
                // onFinishPurchase with RELEASE_INSECT fires on every successful release, whether
                // it started from the ticket button or the purchase button.
                if (onFinishPurchase != null)
                {
                    onFinishPurchase(IapProductType.TYPE.RELEASE_INSECT);
                }

				// アイテム情報更新
				Singleton<GlobalGameData>.I.userItems = ret.content.userItems;

				// ユーザーのヘッダー情報表示
				Singleton<GameDataManager>.I.userHeaderInfo.UpdateHeaderInfo();

				// チュートリアルステータスを更新（虫さん解放完了）
				TutorialLogic.UpdateTutorialStatus(TutorialLogic.TUTORIAL_STATUS.FIRST_INSECT_RELEASED);

				// 解放ダイアログが表示されるまでの間に幼虫リストを閉じてしまった時用
				if (insectLarvaListDialog != null && (Singleton<GameDataManager>.I.targetInsectGrowthModel == null || Singleton<GameDataManager>.I.targetInsectGrowthModel.id == 0))
				{
					// Fallback lookup by id. For example, if insectId is 12, the first growth
					// model whose insect.id is 12 becomes the target. If no model matches, the
					// target stays as it was.
					List<InsectGrowthModel> insectGrowthModels = insectLarvaListDialog.GetInsectGrowthModels();
					foreach (InsectGrowthModel insectGrowthModel in insectGrowthModels)
					{
						if (insectId == insectGrowthModel.insect.id)
						{
							Singleton<GameDataManager>.I.targetInsectGrowthModel = insectGrowthModel;
							break;
						}
					}
				}

				// The target's list item is marked released before the release dialog is created
				// and the header and banner are hidden.
				if (insectLarvaListDialog != null)
				{
					insectLarvaListDialog.ReleaseInsectLarvaListItem(Singleton<GameDataManager>.I.targetInsectGrowthModel);
				}

				// ダイアログ生成
				insectReleaseDialog = CreateInsectReleaseDialog(Singleton<GameDataManager>.I.targetInsectGrowthModel);
			}, () =>
			{
				// Error code 9005 does not open a retry dialog. onFinishPurchase still fires with
				// RELEASE_INSECT, and an open feed dialog is closed.
				if (ret.error.errorCode == 9005)
				{
					if (onFinishPurchase != null)
					{
						//Insect Release
						onFinishPurchase(IapProductType.TYPE.RELEASE_INSECT);
					}

					//purchase window cancel
					if (feedDialog != null)
					{
						feedDialog.CloseDialog();
					}
				}
				else
				{

					// Any other error gets a retry-or-cancel dialog instead of
					// NetworkUtil.RetryForRequest. Retry resends the same apiModel; cancel raises
					// onCancelPurchase and then calls NetworkUtil.ForceFinish.
					NetworkUtil.OpenRetryDialog(ret.error.errorString, transform, () =>{
						apiModel.Retry();
					}, () =>{
						if (onCancelPurchase != null) {
							onCancelPurchase ();
						}
						NetworkUtil.ForceFinish ();
					});
				}
			});
		};
		apiModel.Request(insectId);
	}

	public void RequestInsectsStartBreed(int insectId)
	{
		// ==============================
		//  虫さん育成(Insects/StartBreed)
		// ==============================
		InsectsStartBreedApiModel apiModel = new InsectsStartBreedApiModel();
		apiModel.onStartRequest = StartRequest;
		apiModel.onFinishRequest = (ret) =>
		{
			// 共通処理
			ProcessForRequestResult(apiModel, ret, () =>
			{
				// ★ 再起動
				if (onReloadScene != null)
				{
					onReloadScene();
				}
			});
		};
		apiModel.Request(insectId);
	}
	
	public void RequestInsectsLevelUp()
	{
		// ==============================
		//  虫さん育成(Insects/LevelUp)
		// ==============================
		InsectsLevelUpApiModel apiModel = new InsectsLevelUpApiModel();
		apiModel.onStartRequest = StartRequest;
		apiModel.onFinishRequest = (ret) =>
		{
			// 共通処理
			ProcessForRequestResult(apiModel, ret, () =>
			{
				// The field insect is removed before either result dialog opens, and both dialogs
				// end by reloading the scene.
				gameField.RemoveGameInsect();

				// isEvolve picks the dialog. Both receive the stored userFarmInsectModel, which
				// this method does not overwrite, next to the response's newUserFarmInsect, and
				// only the evolve dialog gets isNew.
				if (ret.content.isEvolve) {
					insectEvolveDialog = CreateInsectEvolveDialog (Singleton<GameDataManager>.I.userFarmInsectModel, ret.content.newUserFarmInsect, ret.content.addHeartReward, ret.content.isNew);
				} else {
					insectLevelUpDialog = CreateInsectLevelUpDialog (Singleton<GameDataManager>.I.userFarmInsectModel, ret.content.newUserFarmInsect, ret.content.addHeartReward);
				}
			});
		};
		apiModel.Request();
	}

	public void RequestInsectsReceivePresent()
	{
		// ==============================
		//  虫さんに餌をあげる(Insects/ReceivePresent)
		// ==============================
		InsectsReceivePresentApiModel apiModel = new InsectsReceivePresentApiModel();
		apiModel.onStartRequest = StartRequest;
		apiModel.onFinishRequest = (ret) =>
		{
			// 共通処理
			ProcessForRequestResult(apiModel, ret, () =>
			{
				// The user and farm insect are stored before the dialog is built, so the dialog's
				// OK refreshes of the header and field insect read the new values.
				Singleton<GlobalGameData>.I.user = ret.content.user;
				Singleton<GameDataManager>.I.userFarmInsectModel = ret.content.userFarmInsect;

				insectReceivePresentDialog = CreateInsectReceivePresentDialog(Singleton<GameDataManager>.I.userFarmInsectModel, ret.content.gotReward);
			});
		};
		apiModel.Request();
	}

	public void RequestInsectsPlayStory(int insectStoryId)
	{
		// ==============================
		//  虫さんストーリー再生(Insects/PlayStory)
		// ==============================
		InsectsPlayStoryApiModel apiModel = new InsectsPlayStoryApiModel();
		apiModel.onStartRequest = StartRequest;
		apiModel.onFinishRequest = (ret) =>
		{
			// 共通処理
			ProcessForRequestResult(apiModel, ret, () =>
			{
				// ユーザーのヘッダー情報表示
				Singleton<GameDataManager>.I.userHeaderInfo.UpdateHeaderInfo();
				gameHeaderInsectInfo.UpdateUserFarmInsect();

				// Replaying a story from the dictionary passes null as the reward.
				// RequestInsectsDepositStory passes the response's addHeartReward instead.
				insectStoryDialog = CreateInsectStoryDialog(ret.content.insectGrowth, ret.content.insectStory, ret.content.insectStoryScenes, null);
			});
		};
		apiModel.Request(insectStoryId);
	}

	public void RequestInsectsDepositStory()
	{
		// ==============================
		//  虫さんストーリーを預ける(Insects/DepositStory)
		// ==============================
		InsectsDepositStoryApiModel apiModel = new InsectsDepositStoryApiModel();
		apiModel.onStartRequest = StartRequest;
		apiModel.onFinishRequest = (ret) =>
		{
			// 共通処理
			ProcessForRequestResult(apiModel, ret, () =>
			{
				// The stored farm insect is replaced first, and the story dialog is given that
				// stored model's insectGrowth rather than a growth value from the response.
				Singleton<GameDataManager>.I.userFarmInsectModel = ret.content.userFarmInsect;

				// ストーリーのセットが成功していれば成長率と信頼度が増えている。
				// 虫さんの成長率と信頼度を見てストーリーを作らせているので

				insectStoryDialog = CreateInsectStoryDialog(Singleton<GameDataManager>.I.userFarmInsectModel.insectGrowth, ret.content.insectStory, ret.content.insectStoryScenes, ret.content.addHeartReward);
			});
		};
		apiModel.Request();
	}

	public void RequestInsectsRegisterEvent(int typeId)
	{
		// ==============================
		//  虫さんイベントを登録する(Insects/RegisterEvent)
		// ==============================
		InsectsRegisterEventApiModel apiModel = new InsectsRegisterEventApiModel();
		apiModel.onStartRequest = StartRequest;
		apiModel.onFinishRequest = (ret) =>
		{
			// 共通処理
			ProcessForRequestResult(apiModel, ret, () =>
			{
				// Only insectEvent is copied into the stored model; no other field of the returned
				// farm insect is applied here.
				Singleton<GameDataManager>.I.userFarmInsectModel.insectEvent = ret.content.userFarmInsect.insectEvent;

				ShowInsectEvent(Singleton<GameDataManager>.I.userFarmInsectModel.insectEvent);
			});
		};
		apiModel.Request(typeId);
	}

	public void RequestInsectsExecuteEvent(int choice)
	{
		// ==============================
		//  虫さんイベントを実行する(Insects/ExecuteEvent)
		// ==============================
		InsectsExecuteEventApiModel apiModel = new InsectsExecuteEventApiModel();
		apiModel.onStartRequest = StartRequest;
		apiModel.onFinishRequest = (ret) =>
		{
			// 共通処理
			ProcessForRequestResult(apiModel, ret, () =>
			{
				// The result goes to the dialog held in insectEventDialog. If that field is null,
				// the result is not shown.
				if (insectEventDialog != null)
				{
					insectEventDialog.ShowEventResult(ret.content);
				}
			});
		};
		apiModel.Request(choice);
	}

	public void RequestGamesSetFeed(int feedItemId)
	{
		// ==============================
		//  えさをセット(Games/SetFeed)
		// ==============================
		GamesSetFeedApiModel apiModel = new GamesSetFeedApiModel();
		apiModel.onStartRequest = StartRequest;
		apiModel.onFinishRequest = (ret) =>
		{
			// 共通処理
			ProcessForRequestResult(apiModel, ret, () =>
			{
				// ★ 再起動
				if (onReloadScene != null)
				{
					onReloadScene();
				}
			});
		};
		apiModel.Request(feedItemId);
	}

	public void RequestGamesGetFarmBgList()
	{
		// ==============================
		//  背景リスト取得(Games/GetFarmBgList)
		// ==============================
		GamesGetFarmBgListApiModel apiModel = new GamesGetFarmBgListApiModel();
		apiModel.onStartRequest = StartRequest;
		apiModel.onFinishRequest = (ret) =>
		{
			// 共通処理
			ProcessForRequestResult(apiModel, ret, () =>
			{
				farmBgListDialog = CreateFarmBgListDialog(ret.content.registeredCount, ret.content.farmBgs);
			});
		};
		apiModel.Request();
	}

	public void RequestGamesChangeFarmBg(int farmBgId)
	{
		// ==============================
		//  背景切り替え(Games/ChangeFarmBg)
		// ==============================
		GamesChangeFarmBgApiModel apiModel = new GamesChangeFarmBgApiModel();
		apiModel.onStartRequest = StartRequest;
		apiModel.onFinishRequest = (ret) =>
		{
			// 共通処理
			ProcessForRequestResult(apiModel, ret, () =>
			{
				// ★ 再起動
				if (onReloadScene != null)
				{
					onReloadScene();
				}
			});
		};
		apiModel.Request(farmBgId);
	}

	public void RequestGamesReceiveTreasure()
	{
		// ==============================
		//  お宝受け取り(Games/ReceiveTreasure)
		// ==============================
		GamesReceiveTreasureApiModel apiModel = new GamesReceiveTreasureApiModel();
		apiModel.onStartRequest = StartRequest;
		apiModel.onFinishRequest = (ret) =>
		{
			// 共通処理
			ProcessForRequestResult(apiModel, ret, () =>
			{
				CommonUIUtil.OpenGetRewardDialogWithReward(ret.content.gotReward, transform, () =>
				{
					// コイン加算
					if (ret.content.gotReward.type == RewardTypeExtend.GetTypeId(RewardType.TYPE.COIN))
					{
						// A coin reward goes through AddCoin with the response user. Any other
						// reward replaces GlobalGameData.user and refreshes the header. Either
						// way, the treasure is hidden only after the reward dialog closes.
						Singleton<GameDataManager>.I.userHeaderInfo.AddCoin(ret.content.gotReward.num, ret.content.user);
					}
					else
					{
						Singleton<GlobalGameData>.I.user = ret.content.user;

						// ユーザーのヘッダー情報表示
						Singleton<GameDataManager>.I.userHeaderInfo.UpdateHeaderInfo();
					}

					gameField.HideGameTreasure();
				});
			});
		};
		apiModel.Request();
	}

	public void RequestGamesGreetFriend(int targetUserInsectId)
	{
		// ==============================
		//  友達の虫さんに挨拶(Games/GreetFriend)
		// ==============================
		GamesGreetFriendApiModel apiModel = new GamesGreetFriendApiModel();
		apiModel.onStartRequest = StartRequest;
		apiModel.onFinishRequest = (ret) =>
		{
			// 共通処理
			ProcessForRequestResult(apiModel, ret, () =>
			{
				// The greeted flag is set on the field even if the greet dialog was closed before
				// the response arrived.
				gameField.SetFriendInsectGreeted(true);

				if (friendInsectGreetDialog != null) {
					friendInsectGreetDialog.StartGreetAnimation (ret.content.gotReward, ret.content.user);
				}
			});
		};
		apiModel.Request(targetUserInsectId);
	}

	protected void RequestShopsGetList(FeedDialog.TAB_TYPE tabType)
	{
		// ==============================
		//  えさショップリスト取得(Shops/GetList)
		// ==============================
		ShopsGetListApiModel apiModel = new ShopsGetListApiModel();
		apiModel.onStartRequest = StartRequest;
		apiModel.onFinishRequest = (ret) =>
		{
			// 共通処理
			ProcessForRequestResult(apiModel, ret, () =>
			{
				// Owned feed items are stored in GameDataManager before the feed dialog is built
				// from the same response lists.
				Singleton<GameDataManager>.I.userFeedItemModels = ret.content.userFeedItems;

				feedDialog = CreateFeedDialog(ret.content.userFeedItems, ret.content.shopFeedItems);
			});
		};
		apiModel.Request();
	}

	public void RequestShopsBuy(int shopFeedItemId)
	{
		// ==============================
		//  えさを購入(Shops/Buy)
		// ==============================
		ShopsBuyApiModel apiModel = new ShopsBuyApiModel();
		apiModel.onStartRequest = StartRequest;
		apiModel.onFinishRequest = (ret) =>
		{
            // 共通処理
            ProcessForRequestResult(apiModel, ret, () =>
            {
                if (onFinishPurchase != null)
                {
                    // The product type is derived from the purchased shop item's purchaseType, so
                    // the subscriber learns which IAP product completed.
                    IapProductType.TYPE iapType = IapProductType.GetType(ret.content.targetShopFeedItem.purchaseType);
                    onFinishPurchase(iapType);
                }

                // The user and owned feeds are stored before the purchase message, so the header
                // refresh and the message's list update use the new values.
                Singleton<GlobalGameData>.I.user = ret.content.user;
                Singleton<GameDataManager>.I.userFeedItemModels = ret.content.userFeedItems;

                // ユーザーのヘッダー情報表示
                Singleton<GameDataManager>.I.userHeaderInfo.UpdateHeaderInfo();

                // 購入完了ダイアログ
                ShowFinishShopsBuyDialog(ret.content.targetShopFeedItem, ret.content.userFeedItems, ret.content.shopFeedItems);
            }, () =>
            {
                if (ret.error.errorCode == 9005)
                {
                	// For 9005 the reported type is FEED_ITEM_1_SINGLE, since no response content
                	// is read on this path. An open feed dialog is then closed.
                	if (onFinishPurchase != null)
	                {
						//Feed Purchase
	                    onFinishPurchase(IapProductType.TYPE.FEED_ITEM_1_SINGLE);
	                }

					//purchase window cancel
		            if (feedDialog != null)
		            {
		            	feedDialog.CloseDialog();
		            }
                }
                else
                {

                    // This is the same retry-or-cancel handling as RequestInsectsRelease: retry
                    // resends this apiModel, cancel raises onCancelPurchase and forces the flow to
                    // finish.
                    NetworkUtil.OpenRetryDialog(ret.error.errorString, transform, () =>{
                        apiModel.Retry();
                    }, () =>{
                        if (onCancelPurchase != null) {
                            onCancelPurchase ();
                        }
                        NetworkUtil.ForceFinish ();
                    });

                    
                }
            });
		};
		apiModel.Request(shopFeedItemId);
	}

	protected void RequestDictionariesGetList()
	{
		// ==============================
		//  図鑑リスト取得(Dictionaries/GetList)
		// ==============================
		DictionariesGetListApiModel apiModel = new DictionariesGetListApiModel();
		apiModel.onStartRequest = StartRequest;
		apiModel.onFinishRequest = (ret) =>
		{
			// 共通処理
			ProcessForRequestResult(apiModel, ret, () =>
			{
				// The dictionary view opens only from a successful response and hides the header,
				// which its close callback shows again.
				dictionaryView = CreateDictionaryView(ret.content.dictionaryInsects, ret.content.insectRegisteredNum);
			});
		};
		apiModel.Request();
	}

	public void RequestUserUpdateName(string userName)
	{
		// ==============================
		//  ユーザー名更新(Users/UpdateName)
		// ==============================
		UsersUpdateNameApiModel apiModel = new UsersUpdateNameApiModel();
		apiModel.onStartRequest = StartRequest;
		apiModel.onFinishRequest = (ret) =>
		{
			// 共通処理
			ProcessForRequestResult(apiModel, ret, () =>
			{
				// ユーザー情報更新
				Singleton<GlobalGameData>.I.user = ret.content.user;

				// ユーザーのヘッダー情報表示
				Singleton<GameDataManager>.I.userHeaderInfo.UpdateHeaderInfo();

				// ダイアログ閉じる
				userNameRegisterDialog.CloseDialog();

				// The locally saved tutorial status decides what follows. Only
				// FIRST_FEED_FINISHED, which ShowFinishShopsBuyDialog sets, leads on; any other
				// status ends after the header update and dialog close.
				int tutorialStatus = UserPrefsManager.GetTutorialStatus();
				TutorialLogic.TUTORIAL_STATUS status = (TutorialLogic.TUTORIAL_STATUS)tutorialStatus;

				switch (status)
				{
				case TutorialLogic.TUTORIAL_STATUS.FIRST_FEED_FINISHED:
					// チュートリアル完了
					UserPrefsManager.SaveTutorialStatus(999);

					// The status is saved before the chain starts. The story balloon closes, then
					// the reward dialog for gotReward opens, and only after it closes is
					// onReloadScene raised.
					CommonUIUtil.OpenStoryBaloonDialog(TutorialStoryTypeExtend.GetTutorialStoryScenes(TutorialStoryType.TYPE.FINISH_REGISTER_USER_NAME), transform, () =>
					{
						CommonUIUtil.OpenGetRewardDialogWithReward(ret.content.gotReward, transform, () =>
						{
							// 再起動
							if (onReloadScene != null)
							{
								onReloadScene();
							}
						});
					});
					break;
				default:
					break;
				}
			});
		};
		apiModel.Request(userName);
	}

	public void RequestUserPresentReceive(int userPresentId)
	{
		// ==============================
		//  プレゼントを受け取る(Presents/Receive)
		// ==============================
		PresentsReceiveApiModel apiModel = new PresentsReceiveApiModel();
		apiModel.onStartRequest = StartRequest;
		apiModel.onFinishRequest = (ret) =>
		{
			// 共通処理
			ProcessForRequestResult(apiModel, ret, () =>
			{
				// 報酬GETダイアログ表示
				CommonUIUtil.OpenGetRewardDialogWithReward(ret.content.gotReward, transform, () =>
				{
					// presentListDialog must have been set by OnClickPresentButton. The new list
					// also replaces GlobalGameData.userPresents before the notice button
					// visibility is recomputed from its count.
					presentListDialog.UpdateUserPresents(ret.content.userPresents);
					Singleton<GlobalGameData>.I.userPresents = ret.content.userPresents;

					// プレゼント受取ボタンの表示
					bool isShow = 0 < ret.content.userPresents.Count;
					this.ShowPresentNoticeButton (isShow);

					// コイン加算
					if (ret.content.gotReward.type == RewardTypeExtend.GetTypeId(RewardType.TYPE.COIN)) {
						// For example, a coin reward with num 100 calls AddCoin(100, user). A
						// non-coin reward skips AddCoin and only replaces the user before the
						// header refresh.
						Singleton<GameDataManager>.I.userHeaderInfo.AddCoin(ret.content.gotReward.num, ret.content.user);
					} else {
						// ユーザー情報更新
						Singleton<GlobalGameData>.I.user = ret.content.user;

						// ユーザーのヘッダー情報表示
						Singleton<GameDataManager>.I.userHeaderInfo.UpdateHeaderInfo();
					}
				});
			});
		};
		apiModel.Request(userPresentId);
	}

	public void RequestUsersUpdateTutorialStatus(int status)
	{
		// ==============================
		//  チュートリアル更新(Users/UpdateTutorialStatus)
		// ==============================
		UsersUpdateTutorialStatusApiModel apiModel = new UsersUpdateTutorialStatusApiModel();
		apiModel.onStartRequest = StartRequest;
		apiModel.onFinishRequest = (ret) =>
		{
			// 共通処理
			ProcessForRequestResult(apiModel, ret, () =>
			{
				// The status is saved locally only after the server accepts it. On error the
				// default retry path leaves the saved status unchanged.
				UserPrefsManager.SaveTutorialStatus(status);
			});
		};
		apiModel.Request(status);
	}

	public void RequestUsersUpdateFunctionTutorialStatus(int functionId, Action onComplete = null)
	{
		// ==============================
		//  チュートリアル更新(Users/UpdateFunctionTutorialStatus)
		// ==============================
		UsersUpdateFunctionTutorialStatusApiModel apiModel = new UsersUpdateFunctionTutorialStatusApiModel();
		apiModel.onStartRequest = StartRequest;
		apiModel.onFinishRequest = (ret) =>
		{
			// 共通処理
			ProcessForRequestResult(apiModel, ret, () =>
			{
				// Local function-tutorial state updates before onComplete runs. Every caller in
				// this class passes only the functionId, without onComplete.
				TutorialLogic.UpdateFunctionTutorialStatus(functionId);

				if (onComplete != null)
				{
					onComplete();
				}
			});
		};
		apiModel.Request(functionId);
	}

	public void RequestUserGetLoginCode()
	{
		// ==============================
		//  ユーザーログインコード取得(Users/GetLoginCode)
		// ==============================
		UsersGetLoginCodeApiModel apiModel = new UsersGetLoginCodeApiModel();
		apiModel.onStartRequest = StartRequest;
		apiModel.onFinishRequest = (ret) =>
		{
			// 共通処理
			ProcessForRequestResult(apiModel, ret, () =>
			{
				// The menu may have closed while the request was in flight. In that case the login
				// account from the response is not shown anywhere.
				if (menuDialog != null) {
					menuDialog.SetUserLoginAccountModel(ret.content.userLoginAccount);
				}
			});
		};
		apiModel.Request();
	}

	/// <summary>
	/// The request sends the product id looked up for iapProductType in
	/// GlobalGameData.iapProductInfo. On success, onFinishRestore gets the same type back before
	/// items and feeds are replaced.
	/// </summary>
	public void RequestBillingRestore(IapProductType.TYPE iapProductType)
	{
		// ==============================
		//  アイテム 復元(Billings/Restore)
		// ==============================
		BillingsRestoreApiModel apiModel = new BillingsRestoreApiModel();
		apiModel.onStartRequest = StartRequest;
		apiModel.onFinishRequest = (ret) =>
		{
			// 共通処理
			ProcessForRequestResult(apiModel, ret, () =>
			{
				if (onFinishRestore != null) {
					onFinishRestore (iapProductType);
				}

				// アイテム情報更新
				Singleton<GlobalGameData>.I.userItems = ret.content.userItems;
				Singleton<GameDataManager>.I.userFeedItemModels = ret.content.userFeedItems;

				// ユーザーのヘッダー情報表示
				Singleton<GameDataManager>.I.userHeaderInfo.UpdateHeaderInfo();

				string itemNumString = string.Empty;
				// A general item wins when it is present with a non-zero id; otherwise a feed item
				// with a non-zero id is used. If neither applies, itemNumString stays empty. For
				// example, a null targetItem and a feed item with id 5 use the feed item's name
				// with targetItemNum.
				if (ret.content.targetItem != null && ret.content.targetItem.id != 0)
				{
					itemNumString = ItemUtil.GetItemNumString(ret.content.targetItem.name, ret.content.targetItemNum, "x");
				}
				else if (ret.content.targetFeedItem != null && ret.content.targetFeedItem.id != 0)
				{
					itemNumString = ItemUtil.GetItemNumString(ret.content.targetFeedItem.name, ret.content.targetItemNum, "x");
				}

				// The item text is placed into the localized restore message through
				// string.Format.
				string text = string.Format(StringDef.GetString(StringDef.TextId.MESSAGE_IAP_FINISH_RESTORE), itemNumString);

				// After the message closes, any open feed or larva dialog picks up the restored
				// items; closed ones are skipped.
				CommonUIUtil.OpenCommonDialog(text, transform, () =>
				{
					if (feedDialog != null)
					{
						feedDialog.UpdateUserFeedItems(Singleton<GameDataManager>.I.userFeedItemModels);
					}

					if (insectLarvaListDialog != null)
					{
						insectLarvaListDialog.UpdateProductInfo();
					}
				});
			});
		};

		// リクエスト
		apiModel.Request(IapProductTypeExtend.GetProductId(iapProductType, Singleton<GlobalGameData>.I.iapProductInfo));
	}


	// ==============================
	// Public Methods
	// ==============================
	public void ShowFinishShopsBuyDialog(ShopFeedItemModel shopFeedItemModel, List<UserFeedItemModel> userFeedItemModels, List<ShopFeedItemModel> shopFeedItemModels)
	{
		// アイテムの名称と所持数テキストを生成
		string itemNumString = ItemUtil.GetItemNumString(shopFeedItemModel.feedItem.name, shopFeedItemModel.num, "x");

		// ItemUtil builds the name-and-count text from feedItem.name and the shop item's num, and
		// StoryUtil.ToTalkStrong wraps it before the fixed purchase line.
		string text = StoryUtil.ToTalkStrong(itemNumString) + "\n\nを購入した！";

		CommonUIUtil.OpenCommonDialog(text, transform, () =>
		{
			if (feedDialog != null)
			{
				feedDialog.UpdateListItems(userFeedItemModels, shopFeedItemModels);

				// This is the middle tutorial step. Insects/Release sets FIRST_INSECT_RELEASED;
				// here FIRST_INSECT_BREEDED advances to FIRST_FEED_FINISHED; Users/UpdateName then
				// completes the tutorial.
				int tutorialStatus = UserPrefsManager.GetTutorialStatus();
				TutorialLogic.TUTORIAL_STATUS status = (TutorialLogic.TUTORIAL_STATUS)tutorialStatus;

				switch (status)
				{
				case TutorialLogic.TUTORIAL_STATUS.FIRST_INSECT_BREEDED:
					// チュートリアルステータスを更新（ショップ最初のえさ購入完了）
					TutorialLogic.UpdateTutorialStatus(TutorialLogic.TUTORIAL_STATUS.FIRST_FEED_FINISHED);

					// The set-tab arrow and the tutorial set list appear only after the story
					// balloon closes. The whole block is skipped if the feed dialog was closed
					// before the purchase message's OK.
					CommonUIUtil.OpenStoryBaloonDialog(TutorialStoryTypeExtend.GetTutorialStoryScenes(TutorialStoryType.TYPE.FINISH_FIRST_SHOP), transform, () =>
					{
						// 矢印を表示
						feedDialog.ShowSetTabGuideArrow();

						// えさセットリストを更新
						feedDialog.UpdateSetListForTutorial();
					});
					break;
				default:
					break;
				}
			}
		});
	}

	public void ShowConfirmSetFeedDialog(int feedItemId)
	{
		// The warning names the feed currently set in userFarmStatusModel. Choosing No does
		// nothing, so the current feed stays.
		string text = Singleton<GameDataManager>.I.userFarmStatusModel.feedItem.name + "がまだ残っています。\n\n今セットしているえさを捨てて、新しいえさをセットしますか？";

		CommonUIUtil.OpenConfirmDialog(text, transform, () =>
		{
			RequestGamesSetFeed(feedItemId);
		}, () =>
		{
		});
	}
	
	public void ShowConfirmShowMovieDialog(Action onClickYes = null, Action onClickNo = null)
	{
		string text = "ラッキーチャンス！\n\n動画を見てアイテムゲット！\n<strong1>" + StringDef.GetString(StringDef.TextId.TEXT_RELEASE_INSECT_TICKET) + "</strong1>が手に入るかも！？\n\n動画を見る？";

		// The text with its strong1 tag is passed through ReplaceMessageTag with an empty string.
		// Yes and No go straight to the caller's actions, which default to null.
		CommonUIUtil.OpenConfirmDialog(StoryUtil.ReplaceMessageTag(text, string.Empty), transform, onClickYes, onClickNo);
	}

	public void ShowInsectEvent(InsectEventModel insectEventModel, System.Action onComplete = null)
	{
		// The raw type id from the model is mapped to InsectEventType, and InsectEventTypeExtend
		// decides whether that type has a dialog.
		InsectEventType.TYPE insectEventType = InsectEventType.GetType(insectEventModel.type);

		// 表示できるイベントがある場合
		if (InsectEventTypeExtend.CanShowEvent(insectEventType))
		{
			insectEventDialog = CreateInsectEventDialog(insectEventModel);
		}
		else
		{
			// onComplete runs only when no dialog is shown. When the dialog opens, the event flow
			// ends with the result dialog's scene reload instead.
			if (onComplete != null)
			{
				onComplete();
			}
		}
	}

	public void ShowGreetDialog(FriendUserFarmInsectModel friendUserFarmInsectModel)
	{
		friendInsectGreetDialog = CreateFriendInsectGreetDialog (friendUserFarmInsectModel);
	}

	public bool IsShowFeedDialog()
	{
		return feedDialog != null;
	}

	public bool IsShowReleaseInsectDialog()
	{
		return insectReleaseDialog != null;
	}

	public void UpdateHeaderInsectInfo()
	{
		gameHeaderInsectInfo.Update();
	}
	
	// ==============================
	// Events
	// ==============================
	public void ReloadScene()
	{
		// Only the banner is destroyed here. The scene reload itself is raised elsewhere through
		// onReloadScene.
		this.DestroyAdBanner ();
	}

	/// <summary>
	/// Reloading is skipped while the banner is hidden, for example while a dialog that called
	/// HideAdBanner is open.
	/// </summary>
	public void ReloadAdBanner()
	{
		// 表示されてなければ、ロードしない
		if (!adMobBannerView.IsShowBanner ()) {
			return;
		}

		adMobBannerView.ReloadBanner ();
	}

	public void DestroyAdBanner()
	{
		adMobBannerView.DestroyBanner ();
	}

	public void ShowAdBanner()
	{
		adMobBannerView.ShowBanner ();
	}

	public void HideAdBanner()
	{
		adMobBannerView.HideBanner ();
	}

	// 背景ボタン
	public void OnClickFarmBgButton()
	{
		// These button handlers only start a request. The dialog opens from the response inside
		// the matching Request method.
		RequestGamesGetFarmBgList();
	}
	
	// 図鑑ボタン
	public void OnClickDictionaryButton()
	{
		RequestDictionariesGetList();
	}

	// メニューボタン
	public void OnClickMenuButton()
	{
		// The returned dialog is stored so that its restore button and RequestUserGetLoginCode can
		// reach it, and its close callback clears the field.
		menuDialog = CreateMenuDialog();
	}

	// プレゼント受取ボタン
	public void OnClickPresentButton()
	{
		// The list shown is whatever GlobalGameData.userPresents holds at the time of the tap.
		presentListDialog = CreatePresentListDialog( Singleton<GlobalGameData>.I.userPresents );
	}
	
	// 遊び方ボタン
	public void OnClickHelpButton()
	{
		// The header is hidden right after the web view opens and shown again from its close
		// callback. The banner is not touched.
		CommonUIUtil.OpenWebviewDialog (WebViewPathTypeExtend.GetUrl (WebViewPathType.TYPE.HELPS), transform, () => {
			Singleton<GameDataManager>.I.ShowHeader ();
		});

		// ヘッダー非表示
		Singleton<GameDataManager>.I.HideHeader();
	}

	public void OnClickRecommendButton()
	{
		// This has the same header handling as the help button, but opens the RECOMMEND page.
		CommonUIUtil.OpenWebviewDialog (WebViewPathTypeExtend.GetUrl (WebViewPathType.TYPE.RECOMMEND), transform, () => {
			Singleton<GameDataManager>.I.ShowHeader ();
		});

		// ヘッダー非表示
		Singleton<GameDataManager>.I.HideHeader();
	}
	

	// デバッグボタン
	public void OnClickDebugButton()
	{
		// デバッグダイアログオープン
		CreateDebugDialog();
	}
}
