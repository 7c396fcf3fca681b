/*
 * Dialog hosting a native web view. Initialize creates the view, loads the page with query
 * parameters and sets its margins. The view is made visible once the open animation finishes, and
 * the close button hides and destroys it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class WebViewDialog : Dialog {
	WebViewObject webView;

	void Start() {
	}
	
	public static WebViewDialog CreateObject( Transform transform ) {
		return ObjectUtil.CreateObjectFromPath<WebViewDialog> ( "Prefabs/Common/WebViewDialog", transform );
	}

	public void Initialize(string url, Dictionary<string, string> paramList) {
		webView = CreateWebView (url, paramList);
	}

	WebViewObject CreateWebView(string url, Dictionary<string, string> addParamList) {
		GameObject obj = new GameObject ("WebViewObject");
		WebViewObject webView = obj.AddComponent<WebViewObject> ();

		webView.Init (cb:delegate(string msg) {
			// Messages from the page that start with openUrl: open the rest of the string through
			// Application.OpenURL; other messages are ignored.
			if (msg.IndexOf("openUrl:") == 0) {
				var targetUrl = msg.Substring("openUrl:".Length);
				Application.OpenURL(targetUrl);
			}
		},
		ua: "Mozilla/5.0 (iPhone; CPU iPhone OS 7_1_2 like Mac OS X) AppleWebKit/537.51.2 (KHTML, like Gecko) Version/7.0 Mobile/11D257 Safari/9537.53");

		//デフォルトのパラメタ
		Dictionary<string, string> baseParamList = new Dictionary<string, string>();
		baseParamList.Add ("apv", "4");
		baseParamList.Add("osType", OsType.GetType().ToString());
			
		string extraParam = "";
		foreach (KeyValuePair<string, string> paramDic in baseParamList) {
			if (string.IsNullOrEmpty (extraParam) == false) {
				extraParam += "&";
			}

			extraParam += paramDic.Key + "=" + paramDic.Value;
		}

		//追加のパラメタ
		foreach (KeyValuePair<string, string> paramDic in addParamList) {
			if (string.IsNullOrEmpty (extraParam) == false) {
				extraParam += "&";
			}

			extraParam += paramDic.Key + "=" + paramDic.Value;
		}

		// Base parameters come first, then the caller's, all joined by &, giving for example
		// url?apv=4&osType=X&k=v. Keys and values are appended as given.
		webView.LoadURL (url + "?" + extraParam);

		// Margins are fractions of the screen size, truncated to ints. A 1080x1920 screen gives
		// 162 px on both sides, 345 at the top and 288 at the bottom.
		int screenLongSideMargin = (int)(Screen.width * 0.15f);
		int screenTopMargin = (int)(Screen.height * 0.18f);
		int screenBottomMargin = (int)(Screen.height * 0.15f);
		webView.SetMargins (screenLongSideMargin, screenTopMargin,
			screenLongSideMargin, screenBottomMargin);

		return webView;
	}

	public override void OnOpenAnimationFinish () {
		base.OnOpenAnimationFinish ();

		webView.SetVisibility (true);
	}

	public void OnClickCloseButton() {
		CloseDialog ();
		webView.SetVisibility (false);
		Destroy (webView.gameObject);
	}
}
