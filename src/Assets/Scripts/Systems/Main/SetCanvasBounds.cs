using UnityEngine;



/// <summary>
/// UIのルートCanvasに追加して使用すると
/// CanvasフレームからSafeAreaの広さ、Canvasの2D大きさを取得できます。
/// </summary>
public class SetCanvasBounds : MonoBehaviour
{
	/// <summary> Canvasのトランスフォーム </summary>
	public RectTransform   canvas;
	/// <summary> パネル</summary>
	public RectTransform   panel;
	/// <summary> 上部にありカウンターやメッセージなどを置く場所</summary>
	public RectTransform   top;
	/// <summary> 下部にあり常設メニューを置く場所</summary>
	public RectTransform   bottom;
 
	/// <summary>
	/// Compared with Screen.safeArea every frame; any difference triggers ApplyLayout and replaces
	/// this value.
	/// </summary>
	private Rect lastSafeArea = new Rect( 0,0,0,0 );
 
	/// <summary>
	/// スクリーン幅のセーフエリアの(x,y)→(x+width,y+height)の範囲を返す
	/// </summary>
	Rect GetSafeArea()
	{
		// スクリーン幅のセーフエリアの(x,y)→(x+width,y+height)の範囲を得る
		float areaX = Screen.safeArea.x;
		float areaY = Screen.safeArea.y;
		float areaW = Screen.safeArea.width;
		float areaH = Screen.safeArea.height;
									// 返り値にして使う
		return new Rect(areaX, areaY, areaW, areaH);
	}
 
	// 始まりの処理
	void Start()
	{
	}
 
	// panelのセーフエリア適用処理
	// 引数
	// - area   : 適用対象となるセーフエリア範囲
	/// <summary>
	/// panelに対しセーフエリアを適用するメソッド
	/// </summary>
	void ApplySafeArea(Rect area)
	{
		// 左右上下の余白をゼロにして
		// 事前に設定者が減らす必要無くしています。
		panel.offsetMax = new Vector2(0, 0);
		// Zero offsets put the panel's edges exactly on its anchors, so the anchors alone define
		// the safe area.
		panel.offsetMin = new Vector2(0, 0);
 
		// AnchorをセーフエリアとなるようUIRectのアンカーに設定する
		var anchorMin = area.position;
		// Anchors are screen fractions: a safe area at y 100 with height 2000 on a 2200 px screen
		// gives y anchors of about 0.045 and 0.955.
		var anchorMax = area.position + area.size;
		anchorMin.x /= Screen.width;
		anchorMin.y /= Screen.height;
		anchorMax.x /= Screen.width;
		anchorMax.y /= Screen.height;
 
		// PanelのRectTransform値を再設定
		panel.anchorMin = anchorMin;
		panel.anchorMax = anchorMax;
 
		// 今の設定値をlastに記録しておく
		this.lastSafeArea = area;
	}
 
 
 
	/// <summary>
	/// 毎フレーム
	/// - セーフエリア適用
	/// を実施し、ゲーム制作者がキレイな画面制作に集中できるようにする。
	/// 動的にセーフエリアを変更する端末の場合は
	/// - topやbottomへの上下メニュー自動配置
	/// も毎フレーム行っており、
	/// ゲーム制作者はそれも気にせず制作に集中できる。
	/// </summary>
	void Update()
	{
		// セーフエリアの広さを得る
		var safeArea = GetSafeArea();
		// 最後と同じである場合には何もしない
		if ( safeArea != this.lastSafeArea ) 
		{
			// resourcesへの参照やnewを行わず
			// Apply処理だけを行いたい時は別メソッドにしておく。
			ApplyLayout( safeArea );
		}
	}
 
	/// <summary>
	/// セーフエリア範囲外にtop、bottomの画面外を表示しないように制御する
	/// </summary>
	/// <param name="safeArea">スクリーン範囲内のセーフエリアの広さ</param>
	void ApplyLayout( Rect safeArea )
	{
		// top、bottomなど上下非表示の対応
		ApplySafeArea( safeArea );
		// 主にCanvasのscaleスケール変更の代わりに
		// RectTransformのサイズを直接変更を簡単に行うための比率計算
		float keisu = 1 / this.panel.lossyScale.y;
		// 足りない分の高さを計算する
		// cutoutのスタティス時には足りない分の高さがゼロになる
		// このアセットで必要有るのは上下方向のみで左右は参照不要。
		// 下方向の計算
		var bottomHeight = safeArea.y ;
		// 下余白がある場合
		if ( 0 < bottomHeight )
		{
			// bottomを表示
			this.bottom.gameObject.SetActive( true );
			// サイズを与える
			var sd = this.bottom.sizeDelta;
			// Pixels times keisu give local units: a 120 px gap at lossy scale 0.5 becomes 240.
			sd.y = bottomHeight * keisu;
			this.bottom.sizeDelta = sd;
			// サイズの半かだけ下に詰める
			this.bottom.anchoredPosition = new Vector2(
				this.bottom.anchoredPosition.x
				, sd.y / 2
				);
		}
		else // 下の余白ゼロなのでbottomを消す
		{
			// With no gap below the safe area, bottom is hidden rather than sized to zero.
			this.bottom.gameObject.SetActive( false );
		}
		// 上方向の計算
		// Screen高さ - CutOut有り安全矩形height - CutOut有り安全矩形のY開始値座標
		var topHeight = Screen.height - safeArea.height - safeArea.y;
		// 上余白がある場合
		if ( 0 < topHeight )
		{
			// topを表示
			this.top.gameObject.SetActive( true );
			// サイズを与える
			var sd = this.top.sizeDelta;
			// topHeight is the gap above the safe area: 2200 - 2000 - 100 = 100 px.
			sd.y = topHeight * keisu;
			this.top.sizeDelta = sd;
			// サイズの半かだけ下に詰める
			this.top.anchoredPosition = new Vector2(
				this.top.anchoredPosition.x
				, -sd.y / 2
				);
		}
		else // 上の余白ゼロなのでtopを消す
		{
			this.top.gameObject.SetActive( false );
		}
	}
 
	/// <summary>
	/// panelの部分の世界単位での矩形幅を返します。
	/// UIのRectTransformのsizeDeltaを直接計算できるよう
	/// スケールの影響を解除して返します。
	/// </summary>
	public Vector2 GetScreenRect()
	{
		// 最後のSafeAreaを更新しておく
		this.Update();
		// Update runs first so lastSafeArea matches the current Screen.safeArea before it is
		// converted to local units.
		return new Vector2( 
			this.lastSafeArea.width  * 1 / this.panel.lossyScale.x
			,this.lastSafeArea.height * 1 / this.panel.lossyScale.y
		);
	}
}
