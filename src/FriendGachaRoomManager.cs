/*
 * Runs the room screen of a multiplayer friend gacha lobby joined through a Photon load-balancing
 * client. OpenRoom stores the client and prepares the carried bonus level and bet state. From then
 * on Update polls the joined room every frame: it creates or destroys one plate per player, keyed
 * by device id, recounts bets and the shared bonus level, and lets the master client open or close
 * the room. Friend relations are fetched from the web API whenever a new player appears or bets
 * are cleared, and they feed the per-plate counts. DrawGacha posts the bets and relays the server
 * result to the room as commands, and OnDisable leaves the room and clears the plates.
 */
using System;
using UnityEngine;
using ExitGames.Client.Photon.LoadBalancing;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Newtonsoft.Json.Linq;
using FriendGacha;
using PellevoLib.CS;
using PlayerPrefs = PellevoLib.CS.PlayerPrefs;

public class FriendGachaRoomManager : MonoBehaviour
{
    /// <summary>
    /// Stack item id read by CheckFriendTicket; a positive count of this item makes a bet spend one
    /// ticket instead of five emeralds.
    /// </summary>
    private const int friend_ticket_id = 1006;

    /// <summary>
    /// Parallel to nowPlayers: entry i of both lists is added together in makePlayerButton and
    /// removed together in Update, so an index found in one list is valid in the other.
    /// </summary>
    private List<GameObject> playerButtons = new List<GameObject>();
    /// <summary>
    /// Device ids of the players that have plates; each plate GameObject is named with the same id,
    /// which is how plates are matched to room players.
    /// </summary>
    private List<string> nowPlayers = new List<string>();
    /// <summary>
    /// Scratch list of departed device ids, rebuilt each frame so that nowPlayers is not changed
    /// while it is being iterated.
    /// </summary>
    private List<string> rmPlayers = new List<string>();
    /// <summary>
    /// Keyed by UserId and then by target UserId; the whole map is replaced by each cross_relations
    /// response and stays empty until the first one arrives.
    /// </summary>
    private Dictionary<int, Dictionary<int, Friendship>> relations = new Dictionary<int, Dictionary<int, Friendship>>();
    private FriendGacha.GameClient Client;
    private GameObject playerButtonBase;
    public GameObject customButton;
    private GameObject betButton;
    private GameObject goButton;
    private UILabel labelBonusLevel;
    public FriendGachaPreManager gachaPre;
    private GameObject myPlayerPlate;
    /// <summary>
    /// The -1 starting values make the first joined frame differ from bet_count (0), which forces a
    /// recompute; since nowBonusGachaLevel starts at -1, any level reached there counts as a rise
    /// and plays the effect.
    /// </summary>
    private int nowBonusGachaCount = -1;
    private int nowBonusGachaLevelBase = 0;
    private int nowBonusGachaLevel = -1;
    public GameObject dialogConfirm;
    public GameObject dialogLeaveConfirm;
    public GameObject dialogNetworking;
    public GameObject dialogDemoWait;
    public UILabel labelNewMeetNum;
    private GameObject spriteEmerald;
    private GameObject spriteTicket;
    private UILabel labelUser;
    private UILabel labelEmerald;
    private UILabel labelTicket;
    private bool is_ticket_use = false;
    private bool is_my_bet = false;
    private bool is_demo = false;
    private bool is_working = false;
    private int bet_count;
    private int now_user_num;
    private bool is_owner = false;
    /// <summary>
    /// Set by DrawGacha and cleared by EndGacha; while it is set, the master does not reopen the
    /// room.
    /// </summary>
    private bool is_gacha_demo;
    private string kick_user_device_id = string.Empty;

    public GameObject objLimitLevel = null;

    private void Awake()
    {
        // Every reference is found through a fixed hierarchy path, so renaming a child object
        // makes this lookup throw.
        playerButtonBase = transform.FindChild("Container/Container(UserBase)").gameObject;
        betButton = transform.FindChild("Container(Bottom)/Container(Buttons)/Button(EnterGachaPremium)").gameObject;
        goButton = transform.FindChild("Container(Bottom)/Container(Buttons)/Button(Go)").gameObject;
        labelBonusLevel = transform.FindChild("Container(Bottom)/Sprite(BonusIcon)/Label(Level)").gameObject.GetComponent<UILabel>();
        gachaPre = transform.parent.FindChild("Panel(46_FriendGachaPre)").gameObject.GetComponent<FriendGachaPreManager>();
        spriteEmerald = betButton.transform.FindChild("Background/Sprite(Hokora)/Sprite(Emerald)").gameObject;
        spriteTicket = betButton.transform.FindChild("Background/Sprite(Hokora)/Sprite(Ticket1)").gameObject;
        labelUser = transform.FindChild("Container(Top)/Container(User)/Sprite(Frame)/Label(Num)").gameObject.GetComponent<UILabel>();
        labelEmerald = transform.FindChild("Container(Top)/Container(Emerald)/Sprite(Frame)/Label(Num)").gameObject.GetComponent<UILabel>();
        labelTicket = transform.FindChild("Container(Top)/Container(Ticket)/Sprite(Frame)/Label(Num)").gameObject.GetComponent<UILabel>();

        // Fills the ticket and emerald labels before the first frame is drawn.
        CheckFriendTicket();
    }

    void OnEnable()
    {
        // Reset on every enable so that the first joined frame in which the local player is master
        // reapplies the Info buttons and the room properties.
        is_owner = false;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Stays true in any frame in which the client is missing or not joined, and the networking
        // dialog is then shown at the end of Update.
        is_working = true;

        if (Client != null && Client.State == ClientState.Joined)
        {
            is_working = false;

            bet_count = 0;
            // The label is rewritten only when the count changes; for example, three players show
            // "3/4人".
            if (now_user_num != Client.CurrentRoom.Players.Count)
            {
                now_user_num = Client.CurrentRoom.Players.Count;
                labelUser.text = "" + now_user_num + "/4人";
            }

            is_demo = false;

            FriendGacha.GamePlayer lgp = Client.LocalGamePlayer;
            goButton.SetActive(lgp.IsMasterClient);

            // Runs once when this client becomes master, including after a master handover,
            // because is_owner is only cleared in OnEnable.
            if (lgp.IsMasterClient != is_owner && lgp.IsMasterClient)
            {
                is_owner = true;

                foreach (GameObject g in playerButtons)
                {

                    if (lgp.DeviceId == g.name)
                    {
                        // The master sees the Info (kick) button on every plate except its own.
                        g.transform.FindChild("Button(Info)").gameObject.SetActive(false);
                    }
                    else
                    {
                        g.transform.FindChild("Button(Info)").gameObject.SetActive(true);
                    }
                }

                ExitGames.Client.Photon.LoadBalancing.Room crm = Client.CurrentRoom;
                // The master publishes its name, card and home level as room custom properties.
                ExitGames.Client.Photon.Hashtable propUpd = new ExitGames.Client.Photon.Hashtable() {
                { "DisplayName", lgp.Name },
                { "FangCardId", lgp.FangCardId },
                {"HomeLevel", lgp.HomeLevel }
            };
                crm.SetCustomProperties(propUpd);
            }

            // Highest BonusLevel carried by any player in the room; it is the base of the shared
            // bonus level.
            int add_level_max = 0;
            foreach (KeyValuePair<int, ExitGames.Client.Photon.LoadBalancing.Player> p in Client.CurrentRoom.Players)
            {
                FriendGacha.GamePlayer pl = p.Value as FriendGacha.GamePlayer;
                if (pl.Bet)
                {
                    bet_count++;
                }
                if (pl.Demo)
                {
                    is_demo |= true;
                }
                if (add_level_max < pl.BonusLevel)
                {
                    add_level_max = pl.BonusLevel;
                }

                // A device id with no plate gets one, and relations are requested again, so each
                // join sends one cross_relations request.
                if (!nowPlayers.Any(x => x == pl.DeviceId))
                {
                    makePlayerButton(pl);
                    updateRelations();
                }
                else
                {
                    foreach (GameObject g in playerButtons)
                    {
                        if (g.name == pl.DeviceId)
                        {
                            updateGachaCount(g);
                            g.transform.FindChild("Sprite(Bet)").gameObject.SetActive(pl.Bet);
                            g.transform.FindChild("Sprite(OwnerFrame)").gameObject.SetActive(pl.IsMasterClient);
                        }
                    }
                }
            }

            rmPlayers.Clear();
            foreach (string pl in nowPlayers)
            {
                // A device id is departed when no room player carries it any longer.
                if (!Client.CurrentRoom.Players.Any(x => (x.Value as FriendGacha.GamePlayer).DeviceId == pl))
                {
                    rmPlayers.Add(pl);
                }
            }

            if (rmPlayers.Count > 0)
            {
                foreach (string pl in rmPlayers)
                {
                    // The index found in nowPlayers is used on playerButtons, which relies on the
                    // two lists staying parallel; positions are then compacted so no gap is left.
                    int idx = nowPlayers.IndexOf(pl);
                    GameObject g = playerButtons[idx];
                    playerButtons.Remove(g);
                    nowPlayers.Remove(pl);
                    Destroy(g);
                }
                adjustButtonPosition();
            }

            // Recomputes only when the bet count or the base changes. For example, base 3 with two
            // bets gives 5, and base 9 with three bets gives 12, which is capped at 10; the
            // animation and star burst play only when the level rises.
            if (nowBonusGachaCount != bet_count || nowBonusGachaLevelBase != add_level_max)
            {
                int oldlevel = nowBonusGachaLevel;
                nowBonusGachaCount = bet_count;
                nowBonusGachaLevelBase = add_level_max;

                foreach (GameObject g in playerButtons)
                {
                    // Every plate is refreshed because its bonus label includes the room-wide
                    // nowBonusGachaCount.
                    updateGachaCount(g);
                }

                nowBonusGachaLevel = nowBonusGachaLevelBase + nowBonusGachaCount;
                if (nowBonusGachaLevel > 10)
                {
                    nowBonusGachaLevel = 10;
                }

                if (nowBonusGachaLevel > oldlevel)
                {
                    labelBonusLevel.gameObject.transform.parent.gameObject.GetComponent<Animation>().Play();
                    labelBonusLevel.gameObject.transform.parent.FindChild("EffectStarBurst").gameObject.GetComponent<ParticleSystem>().Play();
                }

                labelBonusLevel.text = "" + nowBonusGachaLevel;
            }

            // Only the master changes IsOpen: it closes the room while dialogConfirm is shown and
            // reopens it once that dialog is gone and no draw demo is running. Every client then
            // enables its bet button from the room's IsOpen.
            if (lgp.IsMasterClient)
            {
                if (Client.CurrentRoom.IsOpen)
                {
                    if (dialogConfirm.activeInHierarchy)
                    {
                        Client.CurrentRoom.IsOpen = false;
                    }
                }
                else
                {
                    if (!dialogConfirm.activeInHierarchy && !is_gacha_demo)
                    {
                        Client.CurrentRoom.IsOpen = true;
                    }
                }
            }
            betButton.GetComponent<UIButton>().isEnabled = Client.CurrentRoom.IsOpen;

            // The Go button needs the master, at least one bet and at least two players, which are
            // the same conditions DrawGacha checks before it sends anything.
            if (bet_count > 0 && lgp.IsMasterClient && Client.CurrentRoom.Players.Count > 1)
            {
                goButton.GetComponent<UIButton>().isEnabled = true;
            }
            else
            {
                goButton.GetComponent<UIButton>().isEnabled = false;
            }

            // Closes the leave dialog as soon as the room closes, so leaving cannot be confirmed
            // while a draw is starting.
            if (dialogLeaveConfirm.activeInHierarchy
                && !Client.CurrentRoom.IsOpen
              )
            {
                OnCloseConfirm();
            }

        }

        // These run on every frame, joined or not.
        CheckFriendTicket();
        CheckFriendInfo();

        // The wait dialog stays up while any player in the room has Demo set.
        dialogDemoWait.SetActive(is_demo);
        dialogNetworking.SetActive(is_working);
    }

    private void makePlayerButton(FriendGacha.GamePlayer gpl)
    {
        int playerNum = playerButtons.Count;

        GameObject newob = (GameObject)Instantiate(playerButtonBase);
        newob.SetActive(true);
        newob.transform.parent = this.gameObject.transform.FindChild("Container");
        // This is only the initial slot; adjustButtonPosition at the end restacks all plates.
        newob.transform.localPosition = new Vector3(0, -120 * playerNum, 0);
        newob.transform.localScale = Vector3.one;
        // The device id is used as the object name, and it is the key that Update,
        // updateGachaCount and SetKickUser read back.
        newob.name = gpl.DeviceId;

        newob.transform.FindChild("Label(UserName)").gameObject.GetComponent<UILabel>().text = gpl.Name;
        newob.transform.FindChild("Sprite(HomeLevel)/Label").gameObject.GetComponent<UILabel>().text = "" + gpl.HomeLevel;
        newob.transform.FindChild("Sprite(OwnerFrame)").gameObject.SetActive(gpl.IsMasterClient);

        bool iskizuna = false;
        FriendGacha.GamePlayer lgp = Client.LocalGamePlayer;
        if (lgp.DeviceId == gpl.DeviceId)
        {
            // The local player's plate is drawn red and remembered, so that BetGacha and ClearBet
            // can hide its bet marker.
            newob.transform.FindChild("Sprite(UserFrame)").gameObject.GetComponent<UISprite>().spriteName = "frame_red";
            myPlayerPlate = newob;
        }
        else
        {
            newob.transform.FindChild("Sprite(UserFrame)").gameObject.GetComponent<UISprite>().spriteName = "frame_green";
        }

        newob.transform.FindChild("Button(Monster01)").gameObject.GetComponent<MonsterButton>().SetMonster(0, MonsterFang.GetDummyMonsterFang(gpl.FangCardId), true, iskizuna);

        updateGachaCount(newob);

        playerButtons.Add(newob);
        nowPlayers.Add(gpl.DeviceId);

        // Only the master's view shows Info buttons, and only on the other players' plates; Update
        // reapplies this after a master handover.
        if (lgp.IsMasterClient)
        {
            if (lgp.DeviceId == gpl.DeviceId)
            {
                newob.transform.FindChild("Button(Info)").gameObject.SetActive(false);
            }
            else
            {
                newob.transform.FindChild("Button(Info)").gameObject.SetActive(true);
            }
        }
        else
        {
            newob.transform.FindChild("Button(Info)").gameObject.SetActive(false);
        }
        adjustButtonPosition();
    }

    /// <summary>
    /// Plate counts: the premium count is 1 for the player's own bet plus 1 for each relation with
    /// FriendLotNum 0 whose target is in the room, when either side has bet. Premium is capped at
    /// 10 minus the player's FriendStat.FriendLotNum, floored at 0, and any excess goes to the
    /// bonus label, which also holds the room bet count.
    /// </summary>
    private void updateGachaCount(GameObject obj)
    {
        int premium_count = 0;
        int bonus_count = 0;
        FriendGacha.GamePlayer pf = FindPlayerByDeviceId(obj.name);
        if (pf != null)
        {
            if (pf.Bet)
            {
                bonus_count++;
            }

            // Until the relations response arrives, this player's premium count is only its own
            // bet.
            if (relations.ContainsKey(pf.UserId))
            {
                foreach (var rel in relations[pf.UserId].Values)
                {
                    if (rel.FriendLotNum == 0)
                    {
                        var target = FindPlayerByUserId(rel.TargetId);
                        if (target != null)
                        {
                            if (target.Bet || pf.Bet)
                            {
                                premium_count++;
                            }
                        }
                    }
                }
            }
        }

        int over_count = 0;
        // For example, FriendLotNum 8 gives a cap of 2; three qualifying relations become premium
        // 2 and over 1, and with two bets in the room the bonus label shows x3.
        var friend_cross_limit = Math.Max(10 - pf.FriendStat.FriendLotNum, 0);
        if (friend_cross_limit < premium_count)
        {
            over_count = premium_count - friend_cross_limit;
            premium_count = friend_cross_limit;
        }

        if (premium_count + bonus_count > 0)
        {
            obj.transform.FindChild("Sprite(Premium)").gameObject.SetActive(true);
            obj.transform.FindChild("Sprite(Premium)/Label").gameObject.GetComponent<UILabel>().text = "x" + (premium_count + bonus_count);
        }
        else
        {
            obj.transform.FindChild("Sprite(Premium)").gameObject.SetActive(false);
        }

        if (nowBonusGachaCount + over_count > 0)
        {
            obj.transform.FindChild("Sprite(Bonus)").gameObject.SetActive(true);
            obj.transform.FindChild("Sprite(Bonus)/Label").gameObject.GetComponent<UILabel>().text = "x" + (nowBonusGachaCount + over_count);
        }
        else
        {
            obj.transform.FindChild("Sprite(Bonus)").gameObject.SetActive(false);
        }
    }

    public void OpenRoom(FriendGacha.GameClient client)
    {
        SoundManager.PlaySE("button_on");

        // Entry point of the screen; enabling the object resets is_owner, and Update starts
        // polling the room from the next frame.
        Client = client;
        this.gameObject.SetActive(true);
        // Shows the previous level until the first joined frame recomputes it.
        labelBonusLevel.text = "" + nowBonusGachaLevel;

        long lastBonusGachaTime = 0;
        // An empty or non-numeric stored string makes TryParse fail and leaves 0, so the level is
        // reset below. A stored time older than the window is also reset; for example, with
        // BonusGachaTime 3600, now 10000 and a stored 5000, 5000 < 6400 resets it.
        if (long.TryParse(PlayerPrefs.GetString("LastBonusGachaTime", "0"), out lastBonusGachaTime))
        {
            long bonusGachaTime = (long)Configure.GetFloat("Gacha.BonusGachaTime");
            long nowTime = (long)DateTime.Now.ToUniversalTime().Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            if (lastBonusGachaTime < (nowTime - bonusGachaTime) || (lastBonusGachaTime + bonusGachaTime) < nowTime)
            {
                lastBonusGachaTime = 0;
            }
        }

        if (lastBonusGachaTime == 0)
        {
            PlayerPrefs.SetInt("LastBonusGachaLevel", 0);
            PlayerPrefs.SetString("LastBonusGachaTime", string.Empty);
        }
        // A bonus level kept from a draw inside the window is carried into the room through the
        // local player.
        client.LocalGamePlayer.BonusLevel = PlayerPrefs.GetInt("LastBonusGachaLevel");

        // While the room is shown, the Android back key asks whether to leave.
        AndroidBackKeyManager.Push(this.gameObject, "OnOpenConfirm");

        customButton.GetComponent<CustomButton>().SetButton(Configure.Get("Gacha.FriendGachaBanner"), true);

        // Also starts a relations refresh for the players already in the room.
        ClearBet();

        int friend_gacha_hs_level_limit = Configure.GetInt("Gacha.FriendGachaHomeLevelLimit", 1);
        string friend_gacha_open_limit_level_text = Configure.Get("Gacha.FriendGachaHomeLevelLimitMessage", string.Empty);

        // ここでフレンドガチャ解放レベルが足りない場合の処理
        if (Singleton<UserData>.Instance.HouseLevel < friend_gacha_hs_level_limit)
        {
            // Literal backslash-n sequences in the configured message are turned into real line
            // breaks.
            objLimitLevel.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = friend_gacha_open_limit_level_text.Replace("\\n", "\n");
            objLimitLevel.SetActive(true);
        }
        else
        {
            objLimitLevel.SetActive(false);
        }
    }

    public void OnOpenConfirm()
    {
        // Leaving cannot be requested while the room is closed.
        if (!Client.CurrentRoom.IsOpen)
        {
            return;
        }
        SoundManager.PlaySE("button_on");
        // Swaps the back-key handler so that back closes the dialog; OnCloseConfirm swaps it back.
        AndroidBackKeyManager.Pop();

        dialogLeaveConfirm.SetActive(true);

        AndroidBackKeyManager.Push(this.gameObject, "OnCloseConfirm");
    }

    public void OnCloseConfirm()
    {
        SoundManager.PlaySE("button_on");
        AndroidBackKeyManager.Pop();

        AndroidBackKeyManager.Push(this.gameObject, "OnOpenConfirm");

        dialogLeaveConfirm.SetActive(false);
    }

    public void ExitRoom()
    {
        SoundManager.PlaySE("button_on");

        dialogLeaveConfirm.SetActive(false);
        // Deactivating the screen runs OnDisable, which leaves the room and destroys the plates.
        this.gameObject.SetActive(false);

        // Pops the back-key entry this screen pushed last.
        AndroidBackKeyManager.Pop();
    }

    public void OnDisable()
    {
        // A later OpenRoom starts with no plates, because both parallel lists are emptied here.
        if (Client != null)
        {
            Client.OpLeaveRoom();
        }

        foreach (GameObject g in playerButtons)
        {
            if (g != null)
                Destroy(g);
        }
        playerButtons.Clear();
        nowPlayers.Clear();
        myPlayerPlate = null;
    }

    public void BetGacha()
    {
        if (Client != null)
        {
            FriendGacha.GamePlayer lgp = Client.LocalGamePlayer;

            // Funds are checked only when placing a bet without tickets: five emeralds are needed.
            // Cancelling is never blocked.
            if (!lgp.Bet && !is_ticket_use && Singleton<UserData>.Instance.Emerald < 5)
            {
                SoundManager.PlaySE("button_on");
                AndroidBackKeyManager.Clear();
                MonoSingleton<HomeManager>.Instance.OpenNoEmeraldDialog();
                return;
            }

            // The bet toggles only while the room is open; otherwise the button below just redraws
            // the current state.
            if (Client.CurrentRoom.IsOpen)
            {
                lgp.Bet = !lgp.Bet;
                is_my_bet = lgp.Bet;
            }

            if (lgp.Bet)
            {
                SoundManager.PlaySE("equipItem");
                betButton.transform.FindChild("Background/Sprite(Hokora)").gameObject.SetActive(false);
                betButton.transform.FindChild("Background/Label(Cancel)").gameObject.SetActive(true);
            }
            else
            {
                SoundManager.PlaySE("cancel");
                betButton.transform.FindChild("Background/Sprite(Hokora)").gameObject.SetActive(true);
                betButton.transform.FindChild("Background/Label(Cancel)").gameObject.SetActive(false);
                // The local bet marker is hidden at once rather than on the next Update pass.
                myPlayerPlate.transform.FindChild("Sprite(Bet)").gameObject.SetActive(false);
            }
        }
    }

    public void DrawGacha()
    {
        if (Client != null)
        {
            SoundManager.PlaySE("button_on");
            // Payload shape: {"users": {UserCode: {"bet": bool}}, "level": nowBonusGachaLevel}.
            JObject json = new JObject();
            int betCount = 0;
            foreach (KeyValuePair<int, ExitGames.Client.Photon.LoadBalancing.Player> p in Client.CurrentRoom.Players)
            {
                GamePlayer pl = p.Value as GamePlayer;
                json["" + pl.UserCode] = new JObject() { { "bet", pl.Bet } };
                if (pl.Bet)
                {
                    betCount++;
                }
            }
            JObject data = new JObject { { "users", json }, { "level", nowBonusGachaLevel } };

            // Needs at least two players and at least one bet, or it returns without a request.
            if (json.Count <= 1)
            {
                return;
            }

            if (betCount == 0)
            {
                return;
            }

            FiveRocksUnity.FiveRocks.TrackEvent("gacha", "friend", json.Count.ToString(), betCount.ToString(), 1);
            // Set before the request, so Update keeps the room closed until EndGacha.
            is_gacha_demo = true;
            MonoAutoSingleton<WebApiManager>.instance.Request("lot/draw_with_friend", data,
                (JToken _res) =>
                {
                    // The result is relayed in this order: start, then one FANG_DATA per entry of
                    // "fangs" as compact JSON, then the users result.
                    Client.SendCommand(GameCommandType.GACHA_START);
                    foreach (JToken jt in (_res["fangs"] as JArray))
                    {
                        Client.SendCommand(GameCommandType.FANG_DATA, jt.ToString(Newtonsoft.Json.Formatting.None));
                    }
                    Client.SendCommand(GameCommandType.GACHA_RESULT, _res["users"].ToString(Newtonsoft.Json.Formatting.None));
                });
        }
    }

    public void EndGacha()
    {
        if (Client != null)
        {
            FriendGacha.GamePlayer lgp = Client.LocalGamePlayer;
            // Clears the local demo state, which lets the master reopen the room on the next
            // frame.
            lgp.Demo = false;
            is_gacha_demo = false;
        }
    }

    public void ClearBet()
    {
        if (Client != null)
        {
            FriendGacha.GamePlayer lgp = Client.LocalGamePlayer;
            // Besides resetting the bet, this refreshes relations, so it expects a joined room.
            lgp.Bet = false;
            is_my_bet = false;
            betButton.transform.FindChild("Background/Sprite(Hokora)").gameObject.SetActive(true);
            betButton.transform.FindChild("Background/Label(Cancel)").gameObject.SetActive(false);
            if (myPlayerPlate != null)
            {
                myPlayerPlate.transform.FindChild("Sprite(Bet)").gameObject.SetActive(false);
            }

            updateRelations();
        }
    }

    public int GetBonusLevel()
    {
        return nowBonusGachaLevel;
    }

    private FriendGacha.GamePlayer FindPlayerByUserId(int user_id)
    {
        // Returns null when no player in the room has that UserId.
        return Client.CurrentRoom.Players.Values.FirstOrDefault(p => (p as FriendGacha.GamePlayer).UserId == user_id) as FriendGacha.GamePlayer;
    }

    private FriendGacha.GamePlayer FindPlayerByDeviceId(string device_id)
    {
        return Client.CurrentRoom.Players.Values.FirstOrDefault<ExitGames.Client.Photon.LoadBalancing.Player>(p => (p as FriendGacha.GamePlayer).DeviceId == device_id) as FriendGacha.GamePlayer;
    }

    private void updateRelations()
    {
        if (Client.CurrentRoom.Players.Count == 0)
        {
            return;
        }

        // The UserIds of everyone in the room are sent in a single request.
        int[] ids = Client.CurrentRoom.Players.Values.Select<ExitGames.Client.Photon.LoadBalancing.Player, int>(p => (p as FriendGacha.GamePlayer).UserId).ToArray();
        JObject data = new JObject {
            { "ids", new JArray(ids) }
        };

        MonoAutoSingleton<WebApiManager>.instance.Request("friend/cross_relations", data,
            (JToken res) =>
            {
                Dictionary<int, UserData.FriendStatInfo> stats = JsonUtil.Deserialize<Dictionary<int, UserData.FriendStatInfo>>(res["friend_stats"]);
                // The callback runs later, so plates are matched to the players present at that
                // time, looked up by device id.
                relations = JsonUtil.Deserialize<Dictionary<int, Dictionary<int, Friendship>>>(res["relations"]);

                FriendGacha.GamePlayer lp = Client.LocalGamePlayer;
                foreach (GameObject g in playerButtons)
                {
                    g.transform.FindChild("Sprite(NewMeet)").gameObject.SetActive(false);
                    FriendGacha.GamePlayer player = FindPlayerByDeviceId(g.name);
                    if (player != null)
                    {
                        if (player != Client.LocalGamePlayer)
                        {
                            if (relations.ContainsKey(player.UserId))
                            {
                                // NEW is shown only when neither side has a friend lot with the
                                // other, checking both directions of the relation.
                                if (relations[player.UserId][lp.UserId].FriendLotNum == 0 && relations[lp.UserId][player.UserId].FriendLotNum == 0)
                                {
                                    g.transform.FindChild("Sprite(NewMeet)").gameObject.SetActive(true);
                                }
                            }
                        }
                        // FriendStat feeds the premium cap in updateGachaCount and the label in
                        // CheckFriendInfo.
                        player.FriendStat = stats[player.UserId];
                    }
                }
            });
    }

    public void SetKickUser()
    {
        // The pressed button's parent is a plate, whose name is the target's device id; KickUser
        // sends it later.
        kick_user_device_id = UIButton.current.transform.parent.name;
    }

    public void KickUser()
    {
        FriendGacha.GamePlayer lgp = Client.LocalGamePlayer;
        // Only the master sends the KICK command.
        if (lgp.IsMasterClient && Client != null)
        {
            Client.SendCommand(GameCommandType.KICK, kick_user_device_id);
        }
    }

    public void CheckFriendTicket()
    {
        UserData.StackItem obj = Singleton<UserData>.Instance.FindStackItemById(friend_ticket_id);
        // Any ticket in stock takes precedence over emeralds.
        is_ticket_use = obj.Num > 0;
        if (is_ticket_use)
        {
            // The labels subtract the pending bet; for example, 3 tickets with a bet show 2, and
            // without tickets 20 emeralds with a bet show 15.
            labelTicket.text = "" + (obj.Num - (is_my_bet ? 1 : 0));
            labelEmerald.text = "" + Singleton<UserData>.Instance.Emerald;
        }
        else
        {
            labelTicket.text = "" + obj.Num;
            labelEmerald.text = "" + (Singleton<UserData>.Instance.Emerald - (is_my_bet ? 5 : 0));
        }

        // SetActive is called only when the shown sprite must change, even though this method runs
        // every frame.
        if (spriteEmerald.activeSelf == is_ticket_use)
        {
            spriteEmerald.SetActive(!is_ticket_use);
        }

        if (spriteTicket.activeSelf != is_ticket_use)
        {
            spriteTicket.SetActive(is_ticket_use);
        }
    }

    public void CheckFriendInfo()
    {
        // Shows the local player's FriendLotNum followed by 人.
        labelNewMeetNum.text = "" + Client.LocalGamePlayer.FriendStat.FriendLotNum + "人";
    }

    private void adjustButtonPosition()
    {
        int num = 0;
        foreach (GameObject g in playerButtons)
        {
            // Plates are stacked 120 units apart in list order; for example, the third plate sits
            // at y = -240.
            g.transform.localPosition = new Vector3(0, -120 * num, 0);
            num++;
        }
    }
}
