/*
 * Posts each API call as JSON to the configured base URL and hands the parsed reply to a callback,
 * or an error code to the error callback. Request starts the Send coroutine. Login stores the
 * device id the server returns and moves State to Ready, or to Error with a retry dialog. Clear
 * resets State, and the user data through the partial ClearUserData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// サーバーとの通信です。要求を JSON にして WEBAPI_URL (設定 Url.WebApi) の下のパスへ POST し、
/// 答えの JSON をコールバックに、失敗ならその番号 (HTTP の状態、繋がらないか答えが JSON でなければ 0) を error に渡します。
/// 端末は X-Device-Id ヘッダで名乗ります。端末 ID は最初の Login でサーバーからもらい、PlayerPrefs に残します。
/// </summary>
public partial class WebApiManager : MonoAutoSingleton<WebApiManager>
{
	public enum ApiState
	{
		None,
		Login,
		Ready,
		Error,
	}

	static string webApiUrl;

	public static string WEBAPI_URL {
		// A URL set explicitly wins over the Url.WebApi setting, which is read again on every get.
		get { return webApiUrl ?? Configure.Get("Url.WebApi", null); }
		set { webApiUrl = value; }
	}

	public static string MAINTENANCE_URL {
		get { return Configure.Get("Url.Maintenance", WEBAPI_URL + "/maintenance"); }
	}

	/// <summary>false の間は要求を送らず、コールバックも呼びません。</summary>
	public static bool IsUseNetwork = true;

	/// <summary>開発用に別の接続先へ向けている時に true です (ユーザー番号の表示が灰色になります)。</summary>
	public static bool IsRedirect;

	public static string DeviceId {
		get { return PellevoLib.CS.PlayerPrefs.GetString("DeviceId", string.Empty); }
		set {
			PellevoLib.CS.PlayerPrefs.SetString("DeviceId", value);
			PellevoLib.CS.PlayerPrefs.Flush();
		}
	}

	public static ApiState State { get; private set; }

	public static WebApiManager GetInstance()
	{
		return Instance;
	}

	/// <summary>
	/// ログイン状態とユーザーデータを捨てます。端末 ID は残るので、次の Login で同じユーザーに戻ります。
	/// </summary>
	public static void Clear()
	{
		State = ApiState.None;
		ClearUserData();
	}

	static partial void ClearUserData();

	/// <summary>サーバーに端末を名乗り (初めてならユーザーが作られます)、済んだら callback を呼びます。繋がらなければ接続エラーを出し、閉じるとやり直します。</summary>
	public Coroutine Login(Action callback = null)
	{
		State = ApiState.Login;
		var param = new JObject { { "device_id", DeviceId } };
		return Request("login", param, res => {
			// Whatever id the server returns replaces the stored one, so a first login sent with
			// an empty id ends with the new id saved.
			DeviceId = (string)res["device_id"];
			State = ApiState.Ready;
			if (callback != null) {
				callback();
			}
		}, code => {
			State = ApiState.Error;
			// 呼び出し元はログインの失敗を受けないので、ここで知らせ、閉じたらログインし直します。
			CommonDialog.Instance.Open("接続エラー", "サーバーとの通信エラーが発生しました。", n => Login(callback), "リトライ");
		});
	}

	public Coroutine Request(string path, JToken param, Action<JToken> callback, Action<int> error = null)
	{
		if (!IsUseNetwork) {
			// With the network off, nothing is sent and neither callback ever runs; the caller
			// gets a null Coroutine, so yielding on it does not wait for a reply.
			return null;
		}
		return StartCoroutine(Send(path, param, callback, error));
	}

	/// <summary>Request の答えを流す版です。失敗は OnError に届きます。</summary>
	public static UniRx.IObservable<object> RequestL(string path, JToken param)
	{
		// An AsyncSubject replays its last value to late subscribers, so subscribing after the
		// reply has arrived still delivers it.
		var subject = new UniRx.AsyncSubject<object>();
		Instance.Request(path, param, res => {
			subject.OnNext(res);
			subject.OnCompleted();
		}, code => subject.OnError(new Exception("WebApi " + path + " failed: " + code)));
		return subject;
	}

	/// <summary>ログをサーバーに送ります。答えは待ちません。</summary>
	public void SendLog(string message, JToken extra = null)
	{
		Request("log", new JObject { { "message", message }, { "extra", extra } }, null, null);
	}

	IEnumerator Send(string path, JToken param, Action<JToken> callback, Action<int> error)
	{
		// Joins the parts with exactly one slash: base "api/" and path "/login" give "api/login".
		string url = WEBAPI_URL.TrimEnd('/') + "/" + path.TrimStart('/');
		byte[] body = Encoding.UTF8.GetBytes((param ?? new JObject()).ToString(Formatting.None));
		var headers = new Dictionary<string, string> {
			{ "Content-Type", "application/json" },
			{ "X-Device-Id", DeviceId },
		};
		var www = new WWW(url, body, headers);
		yield return www;

		// A transport error and a body that is not JSON both end up as a null answer and take the
		// error path.
		JToken answer = www.error == null ? Parse(www.text) : null;
		if (answer == null) {
			// WWW の error は "404 Not Found" の形です。繋がらなかった時と答えが JSON でない時は 0 です。
			int code = 0;
			if (www.error != null) {
				// For example, "404 Not Found" gives 404; an error text without a leading number
				// leaves the code at 0, because TryParse fails.
				int.TryParse(www.error.Split(' ')[0], out code);
			}
			Debug.LogWarning("WebApi " + path + ": " + www.error + " " + www.text);
			if (error != null) {
				error(code);
			}
			yield break;
		}
		if (callback != null) {
			callback(answer);
		}
	}

	/// <summary>日付は文字列のまま読みます (呼び出し側が DateTime.Parse します)。</summary>
	static JToken Parse(string text)
	{
		try {
			// Only JsonException is caught, so malformed text yields null rather than stopping the
			// coroutine with an exception.
			using (var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None }) {
				return JToken.ReadFrom(reader);
			}
		} catch (JsonException) {
			return null;
		}
	}
}
