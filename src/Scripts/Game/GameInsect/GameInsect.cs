/*
 * Animates the user's own insect inside feedMoveArea and turns taps into game requests. Initialize
 * builds the scaled image, wires the tap animation and resets the touch counter; SetOriginPos then
 * places it. Each unpaused frame recomputes the balloon from canLevelUp and the model's story and
 * present times, and advances walk or stand segments. A tap pauses the animation and counts a
 * touch; on completion the last balloon type decides whether onReceivePresent, onPlayStory,
 * onLevelUp or, after the tutorial, onTouchLimit fires.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using MiniJSON;

public class GameInsect : MonoBehaviour
{
	public const float INSECT_IMAGE_WIDTH = 150f;

	/// <summary>
	/// Values 20..99 from Random.Range(0, 100) mean walking: an 80% chance per segment.
	/// </summary>
	public const int INSECT_WALKING_RATE = 20;

	public enum BALLOON_TYPE
	{
		None,
		Present,
		Story,
		LevelUp,
	}

	[SerializeField] private GameObject insectImageGroupObj;
	[SerializeField] private Button insectButton;
	[SerializeField] private Image emotionBalloonImage;
	[SerializeField] private Image emotionBalloonIconImage;
	[SerializeField] private ConfortableButton confortableButton;

	private InsectImage insectImage;

	public UserFarmInsectModel userFarmInsectModel;

	/// <summary>
	/// Last computed balloon; OnCompleteClickInsectButton reads it because Update, which would
	/// recompute it, is paused during the tap.
	/// </summary>
	private BALLOON_TYPE balloonType;

	private bool isAnimating;
	private Vector2 currentPos;
	private Vector2 nextPos;
	private float moveTime;
	private bool isWalking;
	/// <summary>
	/// Touch quota from InsectUtil; a plain tap fires onTouchLimit once touchCount reaches it.
	/// </summary>
	private int touchLimit;
	private int touchCount;
	/// <summary>
	/// Set only by SetCanLevelUp and cleared only by Initialize; while true it overrides every
	/// other balloon.
	/// </summary>
	private bool canLevelUp;
	private float initialTime;
	private float time;

	public Action<UserFarmInsectModel> onReceivePresent;
	public Action<UserFarmInsectModel> onPlayStory;
	public Action<UserFarmInsectModel> onLevelUp;
	public Action<UserFarmInsectModel> onTouchLimit;

	public static GameInsect CreateObject (Transform transform)
	{
		return ObjectUtil.CreateObjectFromPath<GameInsect> (
			"Prefabs/Game/GameField/GameInsect",
			transform
		);
	}

	public void Update ()
	{
		if (isAnimating == false) {
			// アニメーション中ではないときは処理を終了
			return;
		}

		// Called every animating frame, so balloon changes from the clock or a new model appear
		// within a frame, and a balloon hidden by a tap returns next frame.
		UpdateBalloon ();

		// 移動時間を進める
		time += Time.deltaTime;
		float t = initialTime + time;
		moveTime += Time.deltaTime;

		// 移動時間が規定値を超えたら、次の位置や移動時間を設定する
		if (insectImage.GetMoveTime () <= moveTime) {
			SetNextInsectAnimation ();
		}

		// 生物の位置を更新
		if (isWalking) {
			UpdateInsectPos ();
			insectImage.UpdateWalkingAnimation (t);
		}
		else {
			insectImage.UpdateStandingAnimation (t);
		}
	}

	/// <summary>
	/// 虫の移動活動状態の更新
	/// </summary>
	public void SetNextInsectAnimation ()
	{
		isWalking = INSECT_WALKING_RATE <= UnityEngine.Random.Range (0, 100);

		// 移動する場合は次の移動先を設定
		if (isWalking) {
			SetNextPos ();
		}

		// 移動時間のリセット
		moveTime = 0f;
	}

	/// <summary>
	/// 虫の位置更新
	/// </summary>
	public void UpdateInsectPos ()
	{
		// 移動する距離を算出
		float diffPosX = AnimationUtil.GetValueByDuration (moveTime, insectImage.GetMoveTime (), nextPos.x - currentPos.x);
		float diffPosY = AnimationUtil.GetValueByDuration (moveTime, insectImage.GetMoveTime (), nextPos.y - currentPos.y);

		// 移動する
		transform.localPosition = new Vector2 (currentPos.x + diffPosX, currentPos.y + diffPosY);
	}

	/// <summary>
	/// 次の移動先を設定
	/// </summary>
	public void SetNextPos ()
	{
		currentPos = nextPos;

		// 横方向に何ピクセル動くか
		float moveXPixel = insectImage.GetMoveX ();
		// 縦方向に何ピクセル動くか
		float moveYPixel = moveXPixel / 2f;

		float insectImageHeight = INSECT_IMAGE_WIDTH;
		// Bounds treat feedMoveArea.position as the center, inset by 75 on each side; for a
		// 750-wide field: x -300..300, y -300..200.
		float feedMoveAreaRightPosX = Singleton<GameDataManager>.I.feedMoveArea.position.x + Singleton<GameDataManager>.I.feedMoveArea.width / 2f - insectImageHeight / 2f;
		float feedMoveAreaLeftPosX = Singleton<GameDataManager>.I.feedMoveArea.position.x - Singleton<GameDataManager>.I.feedMoveArea.width / 2f + insectImageHeight / 2f;
		float feedMoveAreaUpPosY = Singleton<GameDataManager>.I.feedMoveArea.position.y + Singleton<GameDataManager>.I.feedMoveArea.height / 2f - insectImageHeight / 2f;
		float feedMoveAreaDownPosY = Singleton<GameDataManager>.I.feedMoveArea.position.y - Singleton<GameDataManager>.I.feedMoveArea.height / 2f + insectImageHeight / 2f;

		// Crossing the right bound with a full moveX step forces left, crossing the left forces
		// right, otherwise a coin flip; at x -280 with moveX 100, -380 < -300, so it goes right.
		bool isRight = feedMoveAreaRightPosX < currentPos.x + moveXPixel ? false : currentPos.x - moveXPixel < feedMoveAreaLeftPosX ? true : UnityEngine.Random.Range (0, 2) == 1;
		bool isUp = feedMoveAreaUpPosY < currentPos.y + moveYPixel ? false : currentPos.y - moveYPixel < feedMoveAreaDownPosY ? true : UnityEngine.Random.Range (0, 2) == 1;

		// 今の位置から移動する距離を算出
		float diffPosX = moveXPixel * UnityEngine.Random.Range (80f, 100f) / 100f;
		// Vertical travel is 1-100% of half of moveX, so it never exceeds half the horizontal
		// range.
		float diffPosY = moveYPixel * UnityEngine.Random.Range (1f, 100f) / 100f;

		// 移動先の位置を決める
		Vector2 tPos = new Vector2 (
			isRight ? currentPos.x + diffPosX : currentPos.x - diffPosX,
			isUp ? currentPos.y + diffPosY : currentPos.y - diffPosY
		);

		// 方向転換
		bool isReverse = currentPos.x < tPos.x;
		insectImage.SetReverse (isReverse);

		nextPos = tPos;
	}

	/// <summary>
	/// 生物UIの初期化
	/// </summary>
	public void Initialize (UserFarmInsectModel userFarmInsectModel)
	{
		// モデル設定
		this.userFarmInsectModel = userFarmInsectModel;

		// 初期時間の初期化
		initialTime = UnityEngine.Random.Range (0f, 3f);

		// 生物サイズを設定
		float scale = InsectUtil.GetUserFarmInsectScale (this.userFarmInsectModel);
		insectImageGroupObj.transform.localScale = new Vector2 (scale, scale);

		// 生物画像を作成
		insectImage = InsectUtil.CreateInsectImageFromInsectGrowthModel (this.userFarmInsectModel.insectGrowth, INSECT_IMAGE_WIDTH, new Vector2 (0f, 0f), insectImageGroupObj.transform);

		// 感情バルーンを非表示にする
		emotionBalloonImage.gameObject.SetActive (false);

		// ボタンのコールバックを設定
		confortableButton.onStartAnimation = OnStartClickInsectButton;
		confortableButton.onCompleteAnimation = OnCompleteClickInsectButton;

		// バルーンの状態を未設定にする
		balloonType = BALLOON_TYPE.None;

		// アニメーションを再生にする
		isAnimating = true;

		// タッチ数を初期化
		canLevelUp = false;
		// touchCount is reset only here, so it counts every tap since Initialize, balloon taps
		// included.
		touchLimit = InsectUtil.GetTouchLimit ();
		touchCount = 0;

		// バルーンを更新
		UpdateBalloon ();
	}

	/// <summary>
	/// UserFarmInsectModelを更新
	/// </summary>
	/// <param name="userFarmInsectModel">User farm insect model.</param>
	public void UpdateUserFarmInsectModel (UserFarmInsectModel userFarmInsectModel)
	{
		// Only swaps the model; the balloon picks up the new story and present times on the next
		// animating frame.
		this.userFarmInsectModel = userFarmInsectModel;
	}

	/// <summary>
	/// 始める位置を設定
	/// </summary>
	/// <param name="originPos">Origin position.</param>
	public void SetOriginPos (Vector2 originPos)
	{
		transform.localPosition = originPos;
		currentPos = originPos;
		nextPos = originPos;

		// 生物の動作を初期化
		SetNextInsectAnimation ();

		// アニメーションの初期時間を設定
		moveTime = UnityEngine.Random.Range (0f, insectImage.GetMoveTime ());
	}

	/// <summary>
	/// 吹き出しの表示を更新
	/// </summary>
	private void UpdateBalloon ()
	{
		UpdateBalloonType ();
		ShowBalloon ();
	}

	private void UpdateBalloonType ()
	{
		// Priority runs level-up, then story, then present: with both nextStoryTime and
		// nextPresentTime at or before now, Story wins; a time equal to now already counts as due.
		if (canLevelUp) {
			balloonType = BALLOON_TYPE.LevelUp;
			return;
		}

		long nowTime = DateUtil.ToUnixTimeFromDateTime (DateTime.UtcNow);

		if (userFarmInsectModel.nextStoryTime <= nowTime) {
			balloonType = BALLOON_TYPE.Story;
			return;
		}

		if (userFarmInsectModel.nextPresentTime <= nowTime) {
			balloonType = BALLOON_TYPE.Present;
			return;
		}

		balloonType = BALLOON_TYPE.None;
	}

	private void ShowBalloon ()
	{
		// Hidden first so None leaves it off; each other type shows it with its own icon sprite.
		emotionBalloonImage.gameObject.SetActive (false);

		switch (balloonType) {
		case BALLOON_TYPE.None:
			break;
		case BALLOON_TYPE.Present:
			emotionBalloonImage.gameObject.SetActive (true);
			emotionBalloonIconImage.sprite = FarmUtil.GetBalloonPresentSprite ();
			break;
		case BALLOON_TYPE.Story:
			emotionBalloonImage.gameObject.SetActive (true);
			emotionBalloonIconImage.sprite = FarmUtil.GetBalloonStorySprite ();
			break;
		case BALLOON_TYPE.LevelUp:
			emotionBalloonImage.gameObject.SetActive (true);
			emotionBalloonIconImage.sprite = FarmUtil.GetBalloonLevelUpSprite ();
			break;
		}
	}

	public bool IsShowBalloon ()
	{
		// Reads the active flag, so it returns false while a tap has the balloon hidden.
		return emotionBalloonImage.gameObject.activeSelf;
	}

	public void SetCanLevelUp ()
	{
		// Repeat calls are ignored; the first one refreshes the balloon at once.
		if (canLevelUp) {
			return;
		}
		canLevelUp = true;
		UpdateBalloon ();
	}


	public void OnStartClickInsectButton ()
	{
		// アニメーション停止
		isAnimating = false;

		// 吹き出しを非表示にする
		emotionBalloonImage.gameObject.SetActive (false);

		// タッチ数を追加
		touchCount++;
	}

	public void OnCompleteClickInsectButton ()
	{
		// アニメーションを開始する
		isAnimating = true;

		// バルーンを非表示にする
		emotionBalloonImage.gameObject.SetActive (false);

		// クリック後の挙動
		switch (balloonType) {
		case BALLOON_TYPE.Present:
			if (onReceivePresent != null) {
				onReceivePresent (userFarmInsectModel);
			}
			break;
		case BALLOON_TYPE.Story:
			if (onPlayStory != null) {
				onPlayStory (userFarmInsectModel);
			}
			break;
		case BALLOON_TYPE.LevelUp:
			if (onLevelUp != null) {
				onLevelUp (userFarmInsectModel);
			}
			break;
		default:
			// タッチ数がノルマ数を超えているか
			if (TutorialLogic.IsCompleteTutorial () == false) {
				break;
			}
			// touchCount is not reset here, so once it reaches the limit every later plain tap
			// fires again; with a limit of 5, the fifth tap overall, balloon taps included, is the
			// first that can fire.
			if (touchLimit <= touchCount) {
				if (onTouchLimit != null) {
					onTouchLimit (userFarmInsectModel);
				}
			}
			break;
		}

	}
}
