using System;
using System.Linq;
using ExitGames.Client.Photon.LoadBalancing;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The friend summon's room behind the piracy check: the room made from home's summon menu (the user named, at a
// position fix), a friend on another device (a Photon client of this machine) in it; its leave question, the host's
// kick and the results' skip, each tapped as the player taps it; the list's close, and a friend's room joined from it.
public class FriendSummonRoomTests : IDisposable
{
	const string Room = "_HomeManager/FriendGachaRoom/Panel(45_FriendGachaRoom)";
	HomeManager home;
	FriendGachaRoomListManager list;

	public FriendSummonRoomTests()
	{
		BehindTheCheck.Boot();
		BehindTheCheck.Ask("user/set_name", new JObject { { "name", "りゅう" } });
		BehindTheCheck.HomeAtTheFooter();
		LocationWrapper.IsDebug = true;	// the code's own stand-in for a position fix
		LocationWrapper.Latitude = 35.68f;
		LocationWrapper.Longitude = 139.76f;
		home = HomeManager.instance;
		list = home.friendRoomListDialog.GetComponent<FriendGachaRoomListManager>();
		BehindTheCheck.Tap("FooterButtonManager/Footer(05_Gacha)/ButtonSprite(05_Gacha)");
		BehindTheCheck.Tap("_HomeManager/panelGacha/Container/Sprite (general_window)/Button(EnterGachaFriend)");
		RunUntil(() => list.Client != null && list.Client.State == ClientState.JoinedLobby);
	}

	// the program's own room, made from the list
	void OwnRoom()
	{
		BehindTheCheck.Tap("_HomeManager/FriendGacha/Button(CreateRoom)");
		RunUntil(() => list.Client.State == ClientState.Joined && GameObject.Find(Room + "/Container").transform.childCount == 2);	// its own plate
	}

	public void Dispose()
	{
		LocationWrapper.IsDebug = false;
		BehindTheCheck.End();
	}

	static void RunUntil(Func<bool> done) { BehindTheCheck.RunUntil(done); }

	// the room's plates (each named by its player's DeviceId; the plate they copy hidden)
	static string[] Plates()
	{
		return GameObject.Find(Room + "/Container").GetComponentsInChildren<Transform>().Where(t => t.parent.name == "Container" && t.gameObject.activeSelf).Select(t => t.name).ToArray();
	}

	// a friend nearby, on another device (a new user of the server), in the lobby; the test serves its client
	static FriendGacha.GameClient AFriend()
	{
		var login = (JObject)JToken.Parse(new System.Net.Http.HttpClient().PostAsync(BehindTheCheck.ServerUrl + "/login", new System.Net.Http.StringContent("{}")).GetAwaiter().GetResult().Content.ReadAsStringAsync().GetAwaiter().GetResult());
		var friend = new FriendGacha.GameClient((int)login["user_code"], "ともだち");
		friend.LocalPlayer.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "UserId", (int)login["user_id"] }, { "UserCode", (int)login["user_code"] }, { "DeviceId", (string)login["device_id"] }, { "FangCardId", 11001 } });
		friend.ConnectToRegionMaster("jp");
		RunUntil(() => { friend.Service(); return friend.State == ClientState.JoinedLobby; });
		return friend;
	}

	// the friend in the program's room
	FriendGacha.GameClient AFriendJoins()
	{
		var friend = AFriend();
		friend.JoinRoom(list.Client.CurrentRoom.Name);
		RunUntil(() => { friend.Service(); return Plates().Length == 2; });
		return friend;
	}

	[Fact]
	public void TheLeaveQuestionIsAnsweredNoThenYesAndLeavesTheRoom()
	{
		OwnRoom();
		BehindTheCheck.Tap(Room + "/Button(Back)");
		Assert.NotNull(GameObject.Find(Room + "/dialogLeaveConfirm"));
		BehindTheCheck.Tap(Room + "/dialogLeaveConfirm/Button(No)");
		Assert.Null(GameObject.Find(Room + "/dialogLeaveConfirm"));
		Assert.NotNull(GameObject.Find(Room));

		BehindTheCheck.Tap(Room + "/Button(Back)");
		BehindTheCheck.Tap(Room + "/dialogLeaveConfirm/Button(Yes)");
		Assert.Null(GameObject.Find(Room));
		RunUntil(() => list.Client.State == ClientState.JoinedLobby);	// back in the list's lobby
		Assert.Equal(ClientState.JoinedLobby, list.Client.State);
	}

	[Fact]
	public void TheHostKicksAPlayerWhoLeavesAndTheRoomShowsOneFewer()
	{
		OwnRoom();
		var friend = AFriendJoins();
		string kicked = null;
		friend.OnPhotonEvent += (sender, ev) => {
			// the friend's device, as FriendGachaRoomListManager does there: the KICK naming it leaves the room
			if (ev.Code == FriendGacha.GameCommandType.KICK && (string)ev.Parameters[245] == friend.LocalGamePlayer.DeviceId) {
				kicked = (string)ev.Parameters[245];
				friend.OpLeaveRoom();
			}
		};
		string plate = Plates().Single(name => name == friend.LocalGamePlayer.DeviceId);
		Assert.Null(GameObject.Find(Room + "/Container/" + WebApiManager.DeviceId + "/Button(Info)"));	// none on the host's own plate

		BehindTheCheck.Tap(Room + "/Container/" + plate + "/Button(Info)");
		RunUntil(() => { friend.Service(); return Plates().Length == 1; });
		Assert.Equal(plate, kicked);
		Assert.Equal(new[] { WebApiManager.DeviceId }, Plates());
		Assert.Equal("1/4人", GameObject.Find(Room + "/Container(Top)/Container(User)/Sprite(Frame)/Label(Num)").GetComponent<UILabel>().text);
		friend.Disconnect();
	}

	[Fact]
	public void TheSkipOpensAllTheResultsAtOnce()
	{
		OwnRoom();
		var friend = AFriendJoins();
		friend.LocalGamePlayer.Bet = true;
		const string buttons = Room + "/Container(Bottom)/Container(Buttons)/";
		BehindTheCheck.Tap(buttons + "Button(EnterGachaPremium)");	// the bet
		RunUntil(() => { friend.Service(); return list.Client.CurrentRoom.Players.Values.All(p => ((FriendGacha.GamePlayer)p).Bet); });
		BehindTheCheck.Tap(buttons + "Button(Go)");
		var results = home.friendRoomDialog.GetComponent<FriendGachaRoomManager>().gachaPre;
		const string skip = "_HomeManager/FriendGachaRoom/Panel(46_FriendGachaPre)/buttonSkip";
		RunUntil(() => { friend.Service(); return GameObject.Find(skip) != null; });

		BehindTheCheck.Tap(skip);
		Assert.Null(GameObject.Find(skip));
		RunUntil(() => results.isFinish);
		Assert.True(results.isFinish);	// each result opened without a touch on the next
		Assert.Equal(0, home.friendGachaFangsIndex);	// and no fang's summon played on the way
		friend.Disconnect();
	}

	[Fact]
	public void TheListsCloseHidesItAndLeavesTheLobby()
	{
		BehindTheCheck.Tap("_HomeManager/FriendGacha/Button(Close)");
		Assert.Null(GameObject.Find("_HomeManager/FriendGacha"));
		Assert.Equal(ClientState.Disconnecting, list.Client.State);	// the list's client let go
	}

	[Fact]
	public void AFriendsRoomIsJoinedFromTheListAndItsDrawSeenAsAGuest()
	{
		var friend = AFriend();	// the host, its room made as the program's CreateRoom makes one
		friend.CreateNewRoom("ともだち", WebApiManager.WEBAPI_URL, LocationWrapper.Latitude, LocationWrapper.Longitude, 11001, 1);
		RunUntil(() => { friend.Service(); return GameObject.Find("_HomeManager/FriendGacha/Scroll/RoomList/" + friend.CurrentRoom.Name) != null; });
		BehindTheCheck.Tap("_HomeManager/FriendGacha/Scroll/RoomList/" + friend.CurrentRoom.Name);
		RunUntil(() => { friend.Service(); return Plates().Length == 2; });
		Assert.Equal(friend.CurrentRoom.Name, list.Client.CurrentRoom.Name);
		BehindTheCheck.Tap(Room + "/Container(Bottom)/Container(Buttons)/Button(EnterGachaPremium)");	// the bet
		RunUntil(() => { friend.Service(); return friend.CurrentRoom.Players.Values.Any(p => ((FriendGacha.GamePlayer)p).Bet); });

		// the host's draw, as FriendGachaRoomManager.DrawGacha asks for it and sends it (its bonus level: one bet)
		var users = new JObject();
		foreach (FriendGacha.GamePlayer p in friend.CurrentRoom.Players.Values) users["" + p.UserCode] = new JObject { { "bet", p.Bet } };
		var ask = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, BehindTheCheck.ServerUrl + "/lot/draw_with_friend") { Content = new System.Net.Http.StringContent(new JObject { { "users", users }, { "level", 1 } }.ToString()) };
		ask.Headers.Add("X-Device-Id", friend.LocalGamePlayer.DeviceId);
		var res = JToken.Parse(new System.Net.Http.HttpClient().SendAsync(ask).Result.Content.ReadAsStringAsync().Result);
		friend.SendCommand(FriendGacha.GameCommandType.GACHA_START);
		foreach (var fang in res["fangs"]) friend.SendCommand(FriendGacha.GameCommandType.FANG_DATA, fang.ToString(Newtonsoft.Json.Formatting.None));
		friend.SendCommand(FriendGacha.GameCommandType.GACHA_RESULT, res["users"].ToString(Newtonsoft.Json.Formatting.None));

		var results = home.friendRoomDialog.GetComponent<FriendGachaRoomManager>().gachaPre;
		RunUntil(() => results.buttonSkip.activeSelf);	// the results open
		var user = PellevoLib.CS.Singleton<UserData>.Instance;
		Assert.Equal(res["fangs"].Where(f => (int)f["user_id"] == user.Id).Select(f => (long)f["fang"]["id"]), home.friendGachaFangs.Select(f => f.Fang.Id));
		Assert.NotEmpty(home.friendGachaFangs);
		Assert.Equal((int)res["users"].Single(u => (int)u["user_id"] == user.Id)["emerald"], user.Emerald);
		friend.Disconnect();
	}
}
