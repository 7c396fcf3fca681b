/*
 * Animates a friend's insect that wanders inside feedMoveArea and can be greeted. Initialize
 * builds the scaled insect image and wires the tap animation, then SetOriginPos places it and
 * picks the first action. Update, while not paused, runs segments of walking toward a random
 * nearby target or standing, each lasting the image's move time. A tap pauses the animation; on
 * completion it resumes and raises onGreet.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using MiniJSON;

public class GameFriendInsect : MonoBehaviour
{
	public const float INSECT_IMAGE_WIDTH = 150f;

	/// <summary>
	/// Random.Range(0, 100) yields 0..99, so values 20..99 mean walking: 80 of every 100 segments
	/// walk and 20 stand.
	/// </summary>
	public const int INSECT_WALKING_RATE = 20;

	[SerializeField] private GameObject insectImageGroupObj;
	[SerializeField] private Button insectButton;
	[SerializeField] private Image emotionBalloonImage;
	[SerializeField] private Image emotionBalloonIconImage;
	[SerializeField] private ConfortableButton confortableButton;

	private InsectImage insectImage;

	public FriendUserFarmInsectModel friendUserFarmInsectModel;

	private bool isAnimating;
	private Vector2 currentPos;
	private Vector2 nextPos;
	private float moveTime;
	private bool isWalking;
	/// <summary>
	/// Random 0-3 s added to elapsed time when driving the image animations, so each insect starts
	/// at its own phase.
	/// </summary>
	private float initialTime;
	private float time;

	public Action<FriendUserFarmInsectModel> onGreet;

	public static GameFriendInsect CreateObject (Transform transform)
	{
		return ObjectUtil.CreateObjectFromPath<GameFriendInsect> (
			"Prefabs/Game/GameField/GameFriendInsect",
			transform
		);
	}

	public void Update ()
	{
		// While paused by a tap, time and moveTime stop advancing, so the segment resumes where it
		// left off.
		if (isAnimating == false) {
			// アニメーション中ではないときは処理を終了
			return;
		}

		// Runs every animating frame, so after a tap hides the balloon it reappears next frame
		// unless isGreeted has been set.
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
		// Bounds treat feedMoveArea.position as the center, inset by half the insect size; for a
		// 750-wide field this gives x -300..300 and y -300..200.
		float feedMoveAreaRightPosX = Singleton<GameDataManager>.I.feedMoveArea.position.x + Singleton<GameDataManager>.I.feedMoveArea.width / 2f - insectImageHeight / 2f;
		float feedMoveAreaLeftPosX = Singleton<GameDataManager>.I.feedMoveArea.position.x - Singleton<GameDataManager>.I.feedMoveArea.width / 2f + insectImageHeight / 2f;
		float feedMoveAreaUpPosY = Singleton<GameDataManager>.I.feedMoveArea.position.y + Singleton<GameDataManager>.I.feedMoveArea.height / 2f - insectImageHeight / 2f;
		float feedMoveAreaDownPosY = Singleton<GameDataManager>.I.feedMoveArea.position.y - Singleton<GameDataManager>.I.feedMoveArea.height / 2f + insectImageHeight / 2f;

		// A full moveX step that would cross the right bound forces left, one crossing the left
		// bound forces right, else a coin flip; at x 250 with moveX 100, 350 > 300, so it goes
		// left.
		bool isRight = feedMoveAreaRightPosX < currentPos.x + moveXPixel ? false : currentPos.x - moveXPixel < feedMoveAreaLeftPosX ? true : UnityEngine.Random.Range (0, 2) == 1;
		bool isUp = feedMoveAreaUpPosY < currentPos.y + moveYPixel ? false : currentPos.y - moveYPixel < feedMoveAreaDownPosY ? true : UnityEngine.Random.Range (0, 2) == 1;

		// 今の位置から移動する距離を算出
		float diffPosX = moveXPixel * UnityEngine.Random.Range (80f, 100f) / 100f;
		// X steps 80-100% of moveX but Y only 1-100% of half of it; with moveX 100 the step is
		// 80-100 across and 0.5-50 vertically.
		float diffPosY = moveYPixel * UnityEngine.Random.Range (1f, 100f) / 100f;

		// 移動先の位置を決める
		Vector2 tPos = new Vector2 (
			isRight ? currentPos.x + diffPosX : currentPos.x - diffPosX,
			isUp ? currentPos.y + diffPosY : currentPos.y - diffPosY
		);

		// 方向転換
		bool isReverse = currentPos.x < tPos.x;
		// Reverse is true when the target lies to the right.
		insectImage.SetReverse (isReverse);

		nextPos = tPos;
	}

	/// <summary>
	/// 生物UIの初期化
	/// </summary>
	public void Initialize (FriendUserFarmInsectModel friendUserFarmInsectModel)
	{
		// モデル設定
		this.friendUserFarmInsectModel = friendUserFarmInsectModel;

		// 初期時間の初期化
		initialTime = UnityEngine.Random.Range (0f, 3f);

		// 生物サイズを設定
		float scale = InsectUtil.GetFriendUserFarmInsectScale (this.friendUserFarmInsectModel);
		insectImageGroupObj.transform.localScale = new Vector2 (scale, scale);

		// 生物画像を作成
		insectImage = InsectUtil.CreateInsectImageFromInsectGrowthModel (this.friendUserFarmInsectModel.insectGrowth, INSECT_IMAGE_WIDTH, new Vector2 (0f, 0f), insectImageGroupObj.transform);

		// 挨拶済みでなければ感情バルーンを表示する
		emotionBalloonImage.gameObject.SetActive (!friendUserFarmInsectModel.isGreeted);

		// ボタンのコールバックを設定
		confortableButton.onStartAnimation = OnStartClickInsectButton;
		confortableButton.onCompleteAnimation = OnCompleteClickInsectButton;

		// アニメーションを再生にする
		isAnimating = true;

		// バルーンを更新
		UpdateBalloon ();
	}

	public void SetGreeted (bool isGreeted)
	{
		// Writes isGreeted on the held model, then refreshes the balloon immediately.
		friendUserFarmInsectModel.isGreeted = isGreeted;
		UpdateBalloon ();
	}

	/// <summary>
	/// 始める位置を設定
	/// </summary>
	/// <param name="originPos">Origin position.</param>
	public void SetOriginPos (Vector2 originPos)
	{
		transform.localPosition = originPos;
		// Start and target both equal the origin so a first walking segment begins here;
		// Initialize must run first because insectImage is read, and moveTime is randomized after
		// SetNextInsectAnimation zeroes it, shortening the first segment.
		currentPos = originPos;
		nextPos = originPos;

		// 生物の動作を初期化
		SetNextInsectAnimation ();

		// アニメーションの初期時間を設定
		moveTime = UnityEngine.Random.Range (0f, insectImage.GetMoveTime ());
	}

	/// <summary>
	/// 吹き出しの更新
	/// </summary>
	private void UpdateBalloon ()
	{
		emotionBalloonImage.gameObject.SetActive (!friendUserFarmInsectModel.isGreeted);
	}

	public void OnStartClickInsectButton ()
	{
		// アニメーション停止
		isAnimating = false;

		// 吹き出しを非表示にする
		emotionBalloonImage.gameObject.SetActive (false);
	}

	public void OnCompleteClickInsectButton ()
	{
		// アニメーションを開始する
		isAnimating = true;

		// バルーンを非表示にする
		emotionBalloonImage.gameObject.SetActive (false);

		// 挨拶ダイアログ開く
		if (onGreet != null) {
			// onGreet is optional; without a listener the tap only resumes the animation.
			onGreet (friendUserFarmInsectModel);
		}
	}
}
