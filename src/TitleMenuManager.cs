/*
 * Title settings menu frame for the window manager: it sets a gray home background and header on
 * start, clears the cache and reloads the initialization scene after confirmation, and opens the
 * MovingConfirm frame.
 */
using UnityEngine;

public class TitleMenuManager : MonoBehaviour, WindowManager.IFrameWindow {

	public void OnFrameStart(FrameOption opt) {
		opt.Background = "home";
		opt.BackgroundColor = Color.gray;
		opt.HeaderTitle = "メニュー";
	}
	public void OnFrameActivate() {
	}
	public void OnFrameDeactivate() {
	}
	public void OnFrameFinish() {
	}
	public void OnClearCacheClick() {
		CommonDialog.Instance.Open2("キャッシュのクリア", "キャッシュをクリアします。\nファイルはすべてダウンロードされますが、よろしいですか？", delegate(int n) {
			if ( n == 0 ) {
				FileManager.FileManager.DeleteCacheFile();
				FileManager.FileManager.DeleteCacheDataFile();
				WebApiManager.Clear();
                SoundManager.StopBGM();
				Application.LoadLevel("00_Initialize");
			}
		}, "はい", "いいえ");
	}

	public void OnMovingClick() {
		WindowManager.PushFrame("MovingConfirm");
	}
}
