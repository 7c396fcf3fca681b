/*
 * Sets up and runs the main farm field. Initialize sizes the scroll content and stores the
 * movement rectangle in GameDataManager, builds the background for the user's farm background
 * type, spawns the user's insect and, only alongside it, a friend insect, then places the treasure
 * and seeds clouds. Update adds clouds on an eight-second timer and keeps the lower insect drawn
 * in front. Insect taps and treasure events are forwarded to GameUI through callbacks set here.
 */
using System;
using UnityEngine.UI;
using SimpleJSON;
using UnityEngine;

public class GameField : MonoBehaviour
{
	private const float FIELD_HEIGHT = 1600.0f;
	private const float CLOUD_FIELD_HEIGHT = 240.0f;

	[SerializeField] private GameUI gameUi;
	[SerializeField] private GameObject gameScrollView;
	[SerializeField] private GameObject gameFieldContent;
	[SerializeField] private GameTreasure gameTreasure;
	[SerializeField] private GameObject fieldBgGroup;
	[SerializeField] private GameObject insectLayer;
	[SerializeField] private GameObject fieldObjectLayer;
	[SerializeField] private GameObject areaLayer;
	[SerializeField] private Image bgImage;
	[SerializeField] private Image fieldGroundBgImage;
	[SerializeField] private Image fieldHorizonBgImage;
	[SerializeField] private Image fieldForwardBgImage;
	[SerializeField] private GameObject cloudGroupObj;

	private float originPosX;

	public Action<FeedItemModel> onSetFeed;

	private GameInsect gameInsect;
	private GameFriendInsect gameFriendInsect;
	private GameFieldBg gameFieldBg;
	private GameFieldBgObjects gameFieldBgObjects;
	protected float time;

	void Update ()
	{
		time += Time.deltaTime;
		// The timer restarts at zero rather than dropping by eight, so overshoot is lost: reaching
		// 8.03 s begins the next wait at 0, not 0.03.
		if (8f <= time) {
			if (FarmUtil.IsCreateCloud ()) {
				FarmUtil.CreateCloudImage (false, CLOUD_FIELD_HEIGHT, cloudGroupObj.transform);
			}

			time = 0.0f;
		}

		// Sorting needs both insects; without a friend insect, or after RemoveGameInsect, the
		// order is left alone.
		if (gameInsect == null || gameFriendInsect == null) {
			return;
		}
		// A higher sibling index renders later in the UI, so the insect with the smaller y, lower
		// on the field, is drawn over the other.
		if (gameInsect.transform.localPosition.y < gameFriendInsect.transform.localPosition.y) {
			gameInsect.transform.SetSiblingIndex (1);
			gameFriendInsect.transform.SetSiblingIndex (0);
		}
		else {
			gameInsect.transform.SetSiblingIndex (0);
			gameFriendInsect.transform.SetSiblingIndex (1);
		}
	}

	public void Initialize ()
	{
		// Must come first: it writes feedMoveArea, which the random origin positions below and
		// SetGameTreasurePos read.
		SetScrollViewSize ();

		FarmBgType.TYPE type = FarmBgType.GetType (Singleton<GameDataManager>.I.userFarmStatusModel.farmBg.id);
		gameFieldBg = FarmBgTypeExtend.CreateGameFieldBg (type, fieldBgGroup.transform);
		gameFieldBgObjects = FarmBgTypeExtend.CreateGameFieldBgObjects (type, fieldBgGroup.transform);

		// The friend insect is nested inside this check, so it is created only when the user's own
		// insect exists.
		if (FarmUtil.IsExistUserFarmInsect (Singleton<GameDataManager>.I.userFarmInsectModel)) {
			gameInsect = CreateGameInsect (Singleton<GameDataManager>.I.userFarmInsectModel);

			Vector2 originPos = (Vector2)Singleton<GameDataManager>.I.feedMoveArea.GetRandomPosWithWidth (GameInsect.INSECT_IMAGE_WIDTH);
			// SetOriginPos uses the insect image built by Initialize inside CreateGameInsect, so
			// creation must precede it.
			gameInsect.SetOriginPos (originPos);

			if (FarmUtil.IsExistFriendUserFarmInsect (Singleton<GameDataManager>.I.friendUserFarmInsectModel)) {
				gameFriendInsect = CreateGameFriendInsect (Singleton<GameDataManager>.I.friendUserFarmInsectModel);

				Vector2 originPos2 = (Vector2)Singleton<GameDataManager>.I.feedMoveArea.GetRandomPosWithWidth (GameFriendInsect.INSECT_IMAGE_WIDTH);
				gameFriendInsect.SetOriginPos (originPos2);
			}
		}

		SetGameTreasure ();

		// 生成するクラウド画像の初期数を取得
		int num = FarmUtil.GetInitialCloudNum ();

		// 設定する初期数だけ生成
		for (int i = 0; i < num; i++) {
			FarmUtil.CreateCloudImage (true, CLOUD_FIELD_HEIGHT, cloudGroupObj.transform);
		}
	}

	/// <summary>
	/// ScrollViewのサイズを設定
	/// </summary>
	public void SetScrollViewSize ()
	{
		float fieldWidth = Singleton<GlobalGameData>.I.screenSize.x;
		RectTransform fieldRectTransform = gameFieldContent.GetComponent <RectTransform> ();
		fieldRectTransform.sizeDelta = new Vector2 (fieldWidth, FIELD_HEIGHT);
		// Centers the content horizontally and shifts it up by half its height; with a 750-wide
		// screen the position becomes (-375, 800).
		gameFieldContent.transform.localPosition = (Vector2)new Vector2 (-fieldWidth / 2f, fieldRectTransform.sizeDelta.y / 2f);
		originPosX = gameFieldContent.transform.localPosition.x;

		float feedMoveAreaHeight = 650.0f;
		// The insects treat this rectangle's position as its center, so with a 750 width they pick
		// targets within x -300..300 and y -300..200 after an inset of 75.
		Singleton<GameDataManager>.I.feedMoveArea = new Rect (
			0f,
			-50f,
			fieldWidth,
			feedMoveAreaHeight
		);
	}

	/// <summary>
	/// 生物UIの生成
	/// </summary>
	private GameInsect CreateGameInsect (UserFarmInsectModel userFarmInsectModel)
	{
		GameInsect gameInsect = GameInsect.CreateObject (insectLayer.transform);
		gameInsect.Initialize (userFarmInsectModel);
		// Each callback ignores the model argument and asks GameUI to send the matching request.
		gameInsect.onLevelUp = (model) => {
			gameUi.RequestInsectsLevelUp ();
		};
		gameInsect.onReceivePresent = (model) => {
			gameUi.RequestInsectsReceivePresent ();
		};
		gameInsect.onPlayStory = (model) => {
			gameUi.RequestInsectsDepositStory ();
		};
		gameInsect.onTouchLimit = (model) => {
			gameUi.RequestInsectsRegisterEvent (InsectEventType.TYPE.TOUCHLIIMIT.GetTypeId ());
		};
		return gameInsect;
	}

	private GameFriendInsect CreateGameFriendInsect (FriendUserFarmInsectModel friendUserFarmInsectModel)
	{
		GameFriendInsect gameFriendInsect = GameFriendInsect.CreateObject (insectLayer.transform);
		gameFriendInsect.Initialize (friendUserFarmInsectModel);
		gameFriendInsect.onGreet = (model) => {
			gameUi.ShowGreetDialog (model);
		};
		return gameFriendInsect;
	}

	/// <summary>
	/// 生物の状態を更新
	/// </summary>
	public void UpdateGameInsectUserFarmInsectModel ()
	{
		if (gameInsect == null) {
			return;
		}
		gameInsect.UpdateUserFarmInsectModel (Singleton<GameDataManager>.I.userFarmInsectModel);
	}

	/// <summary>
	/// 生物のバルーンを表示
	/// </summary>
	public void ShowGameInsectGrowthBalloon ()
	{
		if (gameInsect == null) {
			return;
		}
		gameInsect.SetCanLevelUp ();
	}

	/// <summary>
	/// バルーンが表示されているか
	/// </summary>
	public bool IsGameInsectShowBalloon ()
	{
		if (gameInsect == null) {
			return false;
		}
		return gameInsect.IsShowBalloon ();
	}

	/// <summary>
	/// 生物UIを削除
	/// </summary>
	public void RemoveGameInsect ()
	{
		// Precondition: an insect must exist, since gameInsect.gameObject is read without a null
		// check; clearing the field afterwards makes the guarded methods and Update's sorting skip
		// it.
		Destroy (gameInsect.gameObject);
		gameInsect = null;
	}

	public void SetFriendInsectGreeted (bool isGreeted)
	{
		if (gameFriendInsect == null) {
			return;
		}
		gameFriendInsect.SetGreeted (isGreeted);
	}

	private void SetGameTreasure ()
	{
		// お宝を表示
		gameTreasure.gameObject.SetActive (true);

		// 初期化
		gameTreasure.Initialize ();

		// 宝箱をタップしたか
		gameTreasure.onClickTreasure = () => {
			// Confirming sets isClickLink and starts the ad; declining hides the treasure.
			gameUi.ShowConfirmShowMovieDialog (
				() => {
					Singleton<GameDataManager>.I.isClickLink = true;
					gameTreasure.ShowAd ();
				},
				() => {
					gameTreasure.gameObject.SetActive (false);
				}
			);
		};
			
		// 広告の再生が終了したか
		gameTreasure.onCompleteAd = (isComplete, isFailed) => {
			// Failure is checked first, so a failed playback shows the error dialog and hides the
			// treasure even if isComplete is also true; only a completed, unfailed ad requests the
			// reward.
			if (isFailed) {
				CommonUIUtil.OpenCommonDialog ("動画の再生に失敗しました。", this.transform,
					() => {
						gameTreasure.gameObject.SetActive (false);
					}
				);
				return;
			}
			if (isComplete) {
				gameUi.RequestGamesReceiveTreasure ();
			}
			else {
				gameTreasure.gameObject.SetActive (false);
			}
		};

		SetGameTreasurePos ();
	}

	private void SetGameTreasurePos ()
	{
		float imageWidth = 100f;

		gameTreasure.transform.localPosition = (Vector2)Singleton<GameDataManager>.I.feedMoveArea.GetRandomPosWithWidth (imageWidth);
	}

	public void HideGameTreasure ()
	{
		gameTreasure.gameObject.SetActive (false);
	}
}
