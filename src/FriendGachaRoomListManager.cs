/*
 * Keeps a list of nearby friend-gacha rooms on screen as buttons, synced with the Photon lobby,
 * and hands the connected client to the room manager when the player joins or creates a room.
 * Start waits for user data, then builds a GameClient and connects to the regional master. After
 * that first start, OnEnable repeats the connect, and OnDisable disconnects and clears the list.
 * Each frame, Update pumps the client, adds buttons for filtered rooms not yet listed, drops
 * buttons whose rooms left the lobby, and lays the rows out again. Photon events during a draw
 * collect this user's fangs, apply the final account report, save the bonus level and handle
 * timeouts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PellevoLib.CS;
using PlayerPrefs = PellevoLib.CS.PlayerPrefs;

using FriendGacha;
using FiveRocksUnity;

public class FriendGachaRoomListManager : MonoBehaviour
{
	public GameObject friendGachaRoom;
	GameObject roomButtonBase;

    GameObject infoButton;
    string infoUrl;

	/// <summary>
	/// roomButtons and nowRooms are parallel lists: the button at index i shows the room named at
	/// index i of nowRooms, so every add or remove touches both.
	/// </summary>
	List<GameObject> roomButtons = new List<GameObject>();
	List<string> nowRooms = new List<string>();
	List<string> rmRooms = new List<string>();

	public GameClient Client;
	/// <summary>
	/// Set only after Start's first connect, because Unity calls OnEnable before Start and OnEnable
	/// must not connect before user data is ready.
	/// </summary>
	bool isReady;

	public GameObject waitingDialog;

	// Use this for initialization
	void Awake ()
	{
		roomButtonBase = transform.FindChild ("FriendGachaJoinButtonBase").gameObject;

        // The info button sits two levels up and stays hidden unless the config gives a non-empty
        // info URL.
        var f_parent = transform.parent.parent.FindChild("Container(Button)");
        if (f_parent != null) {
            this.infoButton = f_parent.gameObject;
            this.infoButton.SetActive(false);

            this.infoUrl = Configure.Get("Gacha.FriendGachaInfoURL", string.Empty);
            if(!string.IsNullOrEmpty(this.infoUrl)) {
                this.infoButton.SetActive(true);
            }
        }
	}
	IEnumerator Start ()
	{
		waitingDialog.SetActive (true);

		// Waits one frame per loop until user data is ready, with the waiting dialog shown.
		while(!Singleton<UserData>.Instance.IsReady) {
			yield return 0;
		}

		prepareClient ();
		connectRoomList ();
		isReady = true;
	}
	void prepareClient ()
	{
		// An existing client is disconnected before being replaced, and the event handlers are
		// attached only to the new one.
		if (Client != null) {
			Client.Disconnect ();
		}
		
		Client = new GameClient (Singleton<UserData>.Instance.UserCode, Singleton<UserData>.Instance.Name);
		Client.AppId = Configure.Get ("Photon.AppId", "YOUR_PHOTON_APP_ID");

		Client.OnPhotonEvent += OnPhotonEvent;
		Client.AfterPhotonEvent += AfterPhotonEvent;
	}

	void OnPhotonEvent (object sender, ExitGames.Client.Photon.EventData ev)
	{
		UserData user = Singleton<UserData>.Instance;
		HomeManager home = HomeManager.Instance;
		switch (ev.Code) {
		case 3: // start of lot animation
			// Resets the collected fangs so this draw's results are indexed from 0.
			home.friendGachaFangs.Clear ();
			home.friendGachaFangsIndex = 0;
			break;
		case 2: // display a drawn fang
			string fang_info = (string)ev.Parameters [(byte)245];
			FriendLotResult.FangInfo fang = JsonUtil.Deserialize<FriendLotResult.FangInfo> (fang_info);

			// The event goes to the whole room, so only fangs drawn for this user are kept. The
			// third such fang is shown at index 2.
			if (fang.UserId == user.Id) {
				user.Fangs.Add (fang.Fang);
				home.friendGachaFangs.Add (fang);
				friendGachaRoom.GetComponent<FriendGachaRoomManager> ().gachaPre.MakeResultHokora (home.friendGachaFangs.Count - 1, fang.DrawerName, fang.Type, fang.Fang, fang.IsFirstLot);

				FiveRocks.TrackEvent("fang","gacha",fang.Fang.CardId.ToString(), string.Empty, 1);
			}
			break;
		case 1: // end of lot animation
			Client.LocalGamePlayer.Demo = true;
			string data = (string)ev.Parameters [(byte)245];
			home.now_friend_gacha_play = true;
			home.friendRoom = friendGachaRoom;

			var report = JsonUtil.Deserialize<List<FriendLotResult.UserInfo>> (data);
			// First throws if the report has no entry for this user.
			var myreport = report.First (u => u.UserId == user.Id);

			var oldemerald = user.Emerald;
			user.Emerald = myreport.Emerald;
			user.UpdateStackItem (myreport.StackItem);
			// The change is tracked only when the count moved, e.g. 120 to 100 is tracked as -20.
			if (oldemerald != user.Emerald) {
				FiveRocksHelper.Emerald (user.Emerald);

				FiveRocks.TrackEvent("emerald","gacha",string.Empty,string.Empty,user.Emerald - oldemerald);
			}
			FiveRocksHelper.Fang (user.Fangs.Count);
			Client.LocalGamePlayer.BonusLevel = friendGachaRoom.GetComponent<FriendGachaRoomManager> ().GetBonusLevel ();

			PlayerPrefs.SetInt ("LastBonusGachaLevel",Client.LocalGamePlayer.BonusLevel);
			DateTime d = DateTime.Now;
			// Whole seconds since 1970 UTC; the cast drops the fraction.
			long time = (long)d.ToUniversalTime().Subtract( new DateTime(1970,1,1,0,0,0,DateTimeKind.Utc)).TotalSeconds;
			PlayerPrefs.SetString ("LastBonusGachaTime", time.ToString());
			friendGachaRoom.GetComponent<FriendGachaRoomManager> ().gachaPre.StartOpenHokora (Client.LocalGamePlayer.BonusLevel);

			friendGachaRoom.GetComponent<FriendGachaRoomManager> ().ClearBet ();

			// androidback対応
			AndroidBackKeyManager.Clear();
				

			break;
		case 4: // timeout
			string mudc = (string)ev.Parameters [(byte)245];
			// The timeout names a device id, and only the device that matches it leaves the room.
			if (Client.LocalGamePlayer.DeviceId == mudc) {
				friendGachaRoom.GetComponent<FriendGachaRoomManager> ().ExitRoom ();
			}
			break;
		}
	}

	void AfterPhotonEvent (object sender, ExitGames.Client.Photon.EventData ev)
	{
		switch (ev.Code) {
		// Only refreshes the labels of existing buttons; Update adds and removes buttons.
		case ExitGames.Client.Photon.LoadBalancing.EventCode.GameListUpdate:
			// マッチングリストの更新.
			RefreshRoomInfo ();
			break;
		default:
			break;
		}
	}

	// Update is called once per frame
	void Update () {
		if (Client != null) {
			// Service must run every frame to send and receive, and the Photon event handlers are
			// raised from within it.
			Client.Service();

			if( Client.State == ExitGames.Client.Photon.LoadBalancing.ClientState.JoinedLobby) {
				waitingDialog.SetActive (false);

				// ロビー内ルーム一覧の取得
				var room_list = Client.RoomInfoList.Values.ToList();
				// The range setting is in metres; dividing by 111000 (about the metres in one
				// degree) turns 200 into about 0.0018 degrees.
				room_list = Client.FilterRooms(LocationWrapper.Latitude, LocationWrapper.Longitude, Configure.GetFloat("FriendGachaRange", 200f)/111000).ToList();

				foreach( var room in room_list) {
					if(!nowRooms.Any(x => x == room.Name)) {
						makeRoomButton (room.Name, room);
					}
				}
				
				rmRooms.Clear();
				// Removal checks the whole lobby list, not the filtered one, so a room that drifts
				// out of range keeps its button while it stays in the lobby.
				foreach(var room_id in nowRooms) {
					if(!Client.RoomInfoList.Any(x => x.Key == room_id)) {
						rmRooms.Add(room_id);
					}
				}
				
				// Removals are collected first, because changing nowRooms while iterating over it
				// would throw.
				foreach(var rm_room_id in rmRooms) {
					var rmidx = nowRooms.IndexOf(rm_room_id);
					var rm_room = roomButtons[rmidx];
					roomButtons.Remove(rm_room);
					nowRooms.Remove(rm_room_id);
					Destroy(rm_room);
				}
			}
			// Runs every frame and overrides the position set in makeRoomButton.
			adjustButtonPosition();

			if (!Client.IsConnected) {
				HomeManager.Instance.ExitFriendGachaAll();
				CommonDialog.Instance.Open("接続エラー", "サーバーとの通信エラーが発生しました。", null, "閉じる");
			}
		} else {
			waitingDialog.SetActive (false);
		}
	}

	void OnApplicationQuit() {
		Client.Disconnect ();
	}
	
	void connectRoomList ()
	{
		var user = Singleton<UserData>.Instance;
		var card = user.EquipFangs [0];
		Client.PlayerName = Singleton<UserData>.Instance.Name;
		var player = Client.LocalGamePlayer;
		
		// プレイヤーカスタムプロパティ
		var cp = new ExitGames.Client.Photon.Hashtable ();
		cp.Add ("UserId", user.Id);
		cp.Add ("UserCode", user.UserCode);
		cp.Add ("HomeLevel", user.HouseLevel);
		cp.Add ("FangCardId", card.CardId);
		cp.Add ("DeviceId", WebApiManager.DeviceId);
		// Properties are set on the local player before connecting.
		player.SetCustomProperties (cp);
		// 地域別マスターサーバーへ接続
		bool hr = Client.ConnectToRegionMaster (Configure.Get ("Photon.Region", "jp"));
		if (!hr) {
			Debug.Log ("error2");
		}

		// Update hides this dialog again once the client reaches JoinedLobby.
		waitingDialog.SetActive (true);
	}

	void OnEnable ()
	{
		if (!isReady) {
			return;
		}

		prepareClient ();
		
		connectRoomList ();
	}

	void OnDisable ()
	{
		// Location is stopped here only when DeferInitLocation is enabled.
		if (Configure.GetBool("DeferInitLocation", false))
		{
			LocationWrapper.Stop();
		}

		if (Client.IsConnected) {
			Client.Disconnect ();
		}

		CloseRoomList ();
	}

	void makeRoomButton (string room_key, ExitGames.Client.Photon.LoadBalancing.RoomInfo room)
	{
		int b_cnt = roomButtons.Count;
		
		// The room's custom properties must hold FangCardId and HomeLevel as int and DisplayName
		// as string, or the casts throw.
		var fang_id = (int)room.CustomProperties ["FangCardId"];
		
		GameObject roomButton = (GameObject)Instantiate (roomButtonBase);
		roomButton.SetActive (true);
		roomButton.transform.parent = gameObject.transform;
		roomButton.transform.localPosition = new Vector3 (0f, -120 * b_cnt + 60, 0f);
		roomButton.transform.localScale = Vector3.one;
		// The button's name is the room key; JoinRoom and RefreshRoomInfo find the room through
		// it.
		roomButton.name = room_key;
		roomButton.transform.FindChild ("Label(UserName)").gameObject.GetComponent<UILabel> ().text = (string)room.CustomProperties ["DisplayName"];
		roomButton.transform.FindChild ("Sprite(HomeLevel)/Label").gameObject.GetComponent<UILabel> ().text = "" + (int)room.CustomProperties ["HomeLevel"];
		roomButton.transform.FindChild ("Button(Monster01)").gameObject.GetComponent<MonsterButton> ().SetMonster (0, MonsterFang.GetDummyMonsterFang (fang_id), true, false);
		
		roomButtons.Add (roomButton);
		nowRooms.Add (room_key);
	}
	
	void RefreshRoomInfo ()
	{
		// Matches each button to its room by name, over every button and every room.
		foreach (var rbutton in roomButtons) {
			foreach (var room in Client.RoomInfoList) {
				if(rbutton.name == room.Key) {
					var r = room.Value;
					var fang_id = (int)r.CustomProperties ["FangCardId"];
					rbutton.transform.FindChild ("Label(UserName)").gameObject.GetComponent<UILabel> ().text = (string)r.CustomProperties ["DisplayName"];
					rbutton.transform.FindChild ("Sprite(HomeLevel)/Label").gameObject.GetComponent<UILabel> ().text = "" + (int)r.CustomProperties ["HomeLevel"];
					rbutton.transform.FindChild ("Button(Monster01)").gameObject.GetComponent<MonsterButton> ().SetMonster (0, MonsterFang.GetDummyMonsterFang (fang_id), true, false);
				}
			}
		}
	}

	public void JoinRoom() {
		if (Client == null ||
			Client.State != ExitGames.Client.Photon.LoadBalancing.ClientState.JoinedLobby) {
			return;
		}
		
		// The clicked button's name is the room key set in makeRoomButton.
		var room_id = UIButton.current.name;
		
		Client.JoinRoom (room_id);
		friendGachaRoom.GetComponent<FriendGachaRoomManager> ().OpenRoom (Client);
	}
	
	public void CreateRoom() {
		if (Client == null ||
			Client.State != ExitGames.Client.Photon.LoadBalancing.ClientState.JoinedLobby) {
			return;
		}
		
		var user_n = Singleton<UserData>.Instance.Name;
		
		Client.CreateNewRoom (
			user_n, 
			WebApiManager.WEBAPI_URL, 
			LocationWrapper.Latitude, 
			LocationWrapper.Longitude, 
			Singleton<UserData>.Instance.EquipFangs [0].CardId, 
			Singleton<UserData>.Instance.HouseLevel);
		// The room manager opens as soon as the create request is issued.
		friendGachaRoom.GetComponent<FriendGachaRoomManager> ().OpenRoom (Client);
	}

	/// <summary>
	/// Destroys every button and clears both lists together so they stay aligned. The next Update
	/// in lobby builds them again.
	/// </summary>
	public void CloseRoomList() {
		foreach (var rbutton in roomButtons) {
			Destroy(rbutton);
		}
		roomButtons.Clear ();
		nowRooms.Clear ();
	}

	void adjustButtonPosition() {
		int bCnt = 0;
		foreach (var a_rb in roomButtons) {
			// Rows are 120 apart from the top: y = 120, 0, -120 for three rooms.
			a_rb.transform.localPosition = new Vector3 (0f, -120 * bCnt + 120, 0f);
			bCnt++;
		}
	}

    public void OnInfoButton() {
        // Does nothing when no URL was configured.
        if (!string.IsNullOrEmpty(this.infoUrl)) {
		    HomeManager.instance.OpenWebView(this.infoUrl, "お知らせ");
        }
    }
}
