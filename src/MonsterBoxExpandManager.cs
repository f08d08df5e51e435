/*
 * Handles the fang box expansion dialog. Opening it checks the box against a configured cap, and
 * SetExpand spends emerald through a web request to enlarge the box and reports the new size. Each
 * open pushes an Android back-key handler, which the close paths pop.
 */
using UnityEngine;
using PellevoLib.CS;
using Newtonsoft.Json.Linq;
using FiveRocksUnity;

public class MonsterBoxExpandManager : MonoBehaviour {
	public MonsterManager _monsterManager;
	public GameObject objectMonsterBoxMaxLimit;

	private int monsterBoxMax = 1000;

	void Awake () {
		// The cap comes from configuration, falling back to 1000.
		monsterBoxMax = Configure.GetInt("MonsterBoxMax", 1000);
	}

	void Update () {

	}
	
	public void OpenDialog()
    {
		SoundManager.PlaySE("button_on");
		gameObject.SetActive(true);

		// オープンの直前に上限チェック
		UserData user = Singleton<UserData>.Instance;
		// At or above the cap only the limit notice is shown; otherwise HomeManager's GachaToShop
		// is called.
		if (user.MonsterBoxMax >= monsterBoxMax) {
			objectMonsterBoxMaxLimit.SetActive(true);
		} else {
			MonoSingleton<HomeManager>.Instance.GachaToShop();
		}

        // The back key calls CloseDialog.
        AndroidBackKeyManager.Push(gameObject, "CloseDialog");
    }

    public void CloseDialog()
    {
		SoundManager.PlaySE("button_on");
		gameObject.SetActive(false);

		PlacementManager.Show("FangBoxCanceled");
        AndroidBackKeyManager.Pop();
	}

	public void SetExpand()
	{
		UserData user = Singleton<UserData>.Instance;
		int old_max = user.MonsterBoxMax;

		// Needs at least one emerald locally. The server returns the new box size and emerald
		// balance, which replace the local values before the result dialog shows the old and new
		// sizes.
		if (user.Emerald >= 1) {
			MonoAutoSingleton<WebApiManager>.Instance.Request ("/user/extent_fang_box", new JObject (), res => {

				user.MonsterBoxMax = (int)res["fang_box"];
				user.Emerald = (int)res["emerald"];
				FiveRocksHelper.Emerald(user.Emerald);
				FiveRocksUnity.FiveRocks.TrackEvent ("emerald", "extent_fang_box", string.Empty, string.Empty, -1);
				FiveRocksUnity.FiveRocks.TrackEvent ("fangbox", "extent_fang_box", user.MonsterBoxMax.ToString(), string.Empty, 1);

				HomeManager.instance.OpenResultDialog ("ボックス拡張完了", "ファングボックスの容量が、\n" + old_max + " から " + user.MonsterBoxMax + " に\n増えました！", true);
				SoundManager.PlaySE("playerLevelup");
				HomeManager.instance.UpdateUserAllForce();

			}, null);
		} else {
			HomeManager.instance.OpenNoEmeraldDialog ();
			gameObject.SetActive(false);
			AndroidBackKeyManager.Pop();
			return;
		}

		// The dialog closes right after the request is sent, before its response arrives.
		gameObject.SetActive(false);
		AndroidBackKeyManager.Pop();

	}
}
