/*
 * Wraps one native web view for in-game pages. ResetObject replaces any previous view with a new
 * hidden one, sends a request header built from the user's code, routes messages from page script
 * and injects scripts so link clicks reach that handler. The other public methods show, hide,
 * load, run script in, or reposition the current view, and each does nothing while no view exists.
 * Horizontal margins come from calcWidthMargine, which centers a column no wider than screen
 * height divided by 1.5.
 */
using UnityEngine;
using PellevoLib.CS;
using System;

public class InfoWebView : MonoBehaviour {
	public string Url;
	WebViewObject webViewObject;
	// The methods a page may call through "SendMessage,object,method[,argument]": the home's
	// requests from its web pages and the exchange.
	static readonly string[] pageMethods = {
		"OpenStaminaRecoveryDialog", "OpenNoStaminaMaxDialog", "PlayEventGacha", "PlayEventGachaMulti",
		"ParseUrlScheme", "GotoUrlScheme", "CloseWebView", "CloseWebViewAndOpenDungeonSelect", "CloseWebViewAndOpenEventSelect"
	};

	// Use this for initialization
	void Start () {
	}

	public void DeleteObject()
	{
		if (webViewObject != null) {
			Destroy (webViewObject.gameObject);
			webViewObject = null;
		}

	}

	public void ResetObject()
	{
		if (webViewObject != null) {
			Destroy (webViewObject.gameObject);
			webViewObject = null;
		}

		var header = "dragonfang:" + Singleton<UserData>.Instance.SecretCode;
		webViewObject =
			(new GameObject ("WebViewObject")).AddComponent<WebViewObject> ();

		// Page messages take one of three routes: SendMessage calls are dispatched to a scene
		// object, "OpenURL:" messages load the unescaped rest, after its 8 characters, in this
		// view, and anything else opens externally.
		webViewObject.Init (header, (msg) => {
			Debug.Log (string.Format ("CallFromJS[{0}]", msg));
			if (msg.StartsWith ("SendMessage")) {
				var v = msg.Split (new char[]{ ',' });
				if (v.Length > 2) {
					GameObject obj = GameObject.Find (v [1]);
					// Unknown objects or methods not in pageMethods are dropped silently, and only
					// the fourth comma field is passed as the argument.
					if (obj != null && Array.IndexOf (pageMethods, v [2]) >= 0) {
						if (v.Length > 3) {
							obj.SendMessage (v[2], v[3]);
						} else {
							obj.SendMessage (v [2]);
						}
					}
				}
			} else if (msg.StartsWith ("OpenURL:")) {
				webViewObject.LoadURL(WWW.UnEscapeURL(msg.Substring(8)));
			} else {
				Application.OpenURL (WWW.UnEscapeURL (msg));
			}
		});
		// Stays hidden until Show is called.
		webViewObject.SetVisibility (false);
		int width = (int)calcWidthMargine ();

		// The top margin leaves the view 480 pixels tall at the bottom of the screen.
		webViewObject.SetMargins (width, Screen.height - 480, width, 0);

		// Only on these platforms does this define window.Unity.call, which sends a message by
		// briefly adding an iframe whose src is a unity: URL.
		switch (Application.platform) {
		case RuntimePlatform.OSXEditor:
		case RuntimePlatform.OSXPlayer:
		case RuntimePlatform.IPhonePlayer:
			webViewObject.EvaluateJS (
				"window.addEventListener('load', function() {" +
				"\twindow.Unity = {" +
				"\t\tcall:function(msg) {" +
				"\t\t\tvar iframe = document.createElement('IFRAME');" +
				"\t\t\tiframe.setAttribute('src', 'unity:' + msg);" +
				"\t\t\tdocument.documentElement.appendChild(iframe);" +
				"\t\t\tiframe.parentNode.removeChild(iframe);" +
				"\t\t\tiframe = null;" +
				"\t\t}" +
				"\t}}, false);");

			break;
		}
		// After load, every click passes the clicked element's href to Unity.call, so links go
		// through the message handler above.
		webViewObject.EvaluateJS (
			"window.addEventListener('load', function() {" +
				"\twindow.addEventListener('click', function(e) {" +
			"       var target = e.target;" +
			"        var form = target.href;" +
				"\t\tUnity.call(form);" +
			"       e.returnValue=false;" +
				"\t}, false);}, false);");
	}

	// Update is called once per frame
	void Update () {
	}

	public void Show()
	{
		if (webViewObject != null) {
			webViewObject.SetVisibility (true);
		}
	}

	public void Hide()
	{
		if (webViewObject != null) {
			webViewObject.SetVisibility (false);
		}
	}

	public void Load(string url)
	{
		// Url is kept even with no view, and nothing here loads it later.
		Url = url;
		if (webViewObject != null) {
			webViewObject.LoadURL (url);
		}
	}
	public void EvaluateJS(string js)
	{
		if (webViewObject != null) {
			webViewObject.EvaluateJS (js);
		}
	}
	public void SetTopPosition(int pos_y)
	{
		if (webViewObject != null) {
			int virtual_height = 640;
			// For example, a 1080x1920 screen gives a rate of about 3.156, a virtual height of
			// 2019 and a bottom margin of (2019-640)/2 = 689.
			float screen_rate = ((float)Screen.height*1136)/(float)(Screen.width*640);
			if (screen_rate > 1) {
				virtual_height = (int)(virtual_height * screen_rate);
			}

			webViewObject.SetMargins (0, pos_y, 0, (virtual_height - 640) / 2);
		}
	}
	public void SetBottonPosition(int height)
	{
		if (webViewObject != null) {
			int virtual_height = 640;
			float screen_rate = ((float)Screen.height*1136)/(float)(Screen.width*640);
			if (screen_rate > 1) {
				virtual_height = (int)(virtual_height * screen_rate);
			}

			webViewObject.SetMargins (0, 60, 0, (virtual_height - 640) / 2);
		}

	}

	public void SetMarginPosition(int side, int vertical)
	{
		if (webViewObject != null) {
			float aspect = ((float)Screen.height) / (float)Screen.width;
			if (aspect < 1.5f) {
				aspect = 1.5f;
			}

			// For example, on 1080x1920 the column is 1080 wide, the rate is 1.6875, and a
			// vertical of 100 becomes 168.
			float width = Screen.height / aspect;
			float wd_rate = width / (float)640;

			vertical = (int)(vertical * wd_rate);

			int wd_margine = (int)calcWidthMargine ();
			webViewObject.SetMargins (side + wd_margine, vertical, side + wd_margine, 0);
		}

	}

	// 横向きディスプレイからはみ出した分のウィンドウの大きさとそのマージンを求める
	float calcWidthMargine()
	{
		// For example, on 1920x1080 the aspect is clamped to 1.5, the column is 720 wide and each
		// margin is 600.
		float aspect = ((float)Screen.height) / (float)Screen.width;
		if (aspect < 1.5f) {
			aspect = 1.5f;
		}
		float width = Screen.height / aspect;

		return Mathf.Max ((Screen.width - width) / 2.0f,0.0f);
	}

	/// <summary>
	/// True before the first ResetObject and after DeleteObject.
	/// </summary>
	public bool CheckWebObjectNull()
	{
		return webViewObject == null;
	}
}
