/*
 * Frame window for entering a transfer code. OK opens an input dialog, posts the code to
 * "user_moving/execute", and on "success" shows a finished dialog whose close clears
 * WebApiManager, stops the music and reloads the "00_Initialize" scene. Other results show the
 * server's message, and Cancel pops the frame.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class MovingConfirmDialogManager : MonoBehaviour, WindowManager.IFrameWindow
{
		#region IFrameWindow implementation

		public void OnFrameStart (FrameOption opt)
		{
				opt.Background = "home";
				opt.BackgroundColor = Color.gray;
				opt.HeaderTitle = "コード入力";
		}

		public void OnFrameActivate ()
		{
		}

		public void OnFrameDeactivate ()
		{
		}

		public void OnFrameFinish ()
		{
		}

		#endregion

		public void OnOkClick ()
		{
				DfangUtil.ShowInputDialog (
						"引き継ぎコード",
			             "引継ぎコードを入力してください",
						delegate(bool ok, string movingCode) {
						// A cancelled or empty input sends no request.
						if (!ok || string.IsNullOrEmpty(movingCode))
						return;
						
						
						JObject param = new JObject ();
						param ["moving_code"] = movingCode;
						MonoAutoSingleton<WebApiManager>.Instance.Request ("user_moving/execute", param, 
				delegate(Newtonsoft.Json.Linq.JToken res) {
						string result = (string)res ["result"];
						// A result is accepted only if it is a key of this dictionary, which holds
						// only "success"; a null or any other result shows the error dialog with
						// res["message"].
						if (result != null && new Dictionary<string, int> {
								{ "success", 0 }
						}.ContainsKey (result)) {
								if (result.CompareTo ("success") == 0) {
										CommonDialog.Instance.Open (StringManager.GetString ("System:MOVING_CODE"), StringManager.GetString ("System:MOVING_CODE_FINISHED"), delegate(int n) {
												WebApiManager.Clear ();
												SoundManager.StopBGM (0);
												Application.LoadLevel ("00_Initialize");
										}, "閉じる");
								}
						} else {
								CommonDialog.Instance.Open (StringManager.GetString ("System:ERROR"), (string)res ["message"], null, "閉じる");
						}
				}, null);
				},
				null,
				null);
		}

		public void OnCancelClick ()
		{
				WindowManager.PopFrame (null);
		}
}
