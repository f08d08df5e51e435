/*
 * Unity component that owns the friend gacha GameClient. Its Start coroutine waits until UserData
 * is ready, builds the client, registers a command handler, publishes the local player's
 * properties and connects to a region master. Update pumps the client every frame and
 * OnApplicationQuit disconnects it. OnGUI draws a tester-only panel to create, list and join rooms
 * and, inside a room, to toggle bets, lock the room and send the draw command. Client stays null
 * until the coroutine has built it, and each callback checks for that.
 */
using UnityEngine;
using System.Collections;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.LoadBalancing;
using FriendGacha;

public class FriendGachaClientManager : MonoBehaviour
{
    public GameClient Client;


    /// <summary>
    /// Text typed into the tester panel's room name field, kept between OnGUI calls.
    /// </summary>
    string RoomNameToMake = string.Empty;


    IEnumerator Start()
    {
        while (!PellevoLib.CS.Singleton<UserData>.Instance.IsReady)
        {
            // Waits one frame per loop until the user data is loaded.
            yield return 0;
        }

        Client = new GameClient(PellevoLib.CS.Singleton<UserData>.Instance.UserCode, "U" + PellevoLib.CS.Singleton<UserData>.Instance.UserCode);
        // Falls back to a placeholder when the Photon.AppId setting is absent.
        Client.AppId = Configure.Get("Photon.AppId", "YOUR_PHOTON_APP_ID"); // set your app id here
        Client.OnPhotonEvent += delegate (object sender, EventData ev) {
            // Code 1 is the draw command sent by the Draw! button below. Its payload is read from
            // key 245, where SendCommand also puts it for the local copy.
            switch (ev.Code)
            {
                case 1:
                    Debug.Log("Draw" + ev.Parameters[245]);
                    break;

                default:
                    Debug.Log("unknown command: " + ev.ToStringFull());
                    break;
            }
        };

        var user = PellevoLib.CS.Singleton<UserData>.Instance;
        // The first equipped fang supplies the card ID shared with other players.
        var fang = user.EquipFangs[0];

        var prop = Client.LocalGamePlayer;
        var customProp = new ExitGames.Client.Photon.Hashtable();
        customProp.Add("UserId", user.Id);
        customProp.Add("HomeLevel", user.HouseLevel);
        customProp.Add("FangCardId", fang.CardId);
        customProp.Add("DeviceId", WebApiManager.DeviceId);
        // The custom properties are set on the local player before the connect call below.
        prop.SetCustomProperties(customProp);

        // The region defaults to jp. A false return means the connect could not be started, and
        // this is only logged.
        bool connectInProcess = Client.ConnectToRegionMaster(Configure.Get("Photon.Region", "jp"));
        if (!connectInProcess)
        {
            Debug.Log("error");
        }
    }

    void Update()
    {
        if (Client != null)
        {
            // Service has to run regularly to send and dispatch Photon messages, so without it no
            // responses or events reach the client.
            Client.Service();
        }
    }

    void OnApplicationQuit()
    {
        if (Client != null)
        {
            Client.Disconnect();
        }
    }

    void OnGUI()
    {
        if (Client == null)
        {
            return; // not available
        }

        // The panel is shown only when the tester setting is true.
        if (!Configure.GetBool("tester", false))
        {
            return;
        }

        GUI.Box(new Rect(0, 0, 600, 400), "hoge");
        GUILayout.BeginVertical();
        GUILayout.Label("State: " + Client.State);

        if (Client.State == ClientState.JoinedLobby)
        {
            //
            // create new room
            //
            GUILayout.BeginHorizontal();
            GUILayout.Label("Room: ");
            RoomNameToMake = GUILayout.TextField(RoomNameToMake, GUILayout.Width(120));

            if (GUILayout.Button("作成"))
            {
                var prop = Client.LocalGamePlayer;
                // A new room gets the current location and the local player's fang card and home
                // level.
                Client.CreateNewRoom(RoomNameToMake, WebApiManager.WEBAPI_URL, LocationWrapper.Latitude, LocationWrapper.Longitude, prop.FangCardId, prop.HomeLevel);
            }
            GUILayout.EndHorizontal();

            //
            // join available room
            //
            if (Client.State == ClientState.JoinedLobby)
            {
                GUILayout.Label("Rooms:");
                foreach (var room in Client.RoomInfoList)
                {
                    GUILayout.BeginHorizontal();
                    if (GUILayout.Button("入室"))
                    {
                        // Joins by the dictionary key, which is the room name.
                        Client.JoinRoom(room.Key);
                    }
                    GUILayout.Label("  " + (string)room.Value.CustomProperties["DisplayName"] + ":" + room.Value.PlayerCount);
                    GUILayout.EndHorizontal();
                }
            }
        }

        //
        // room
        //
        if (Client.State == ClientState.Joined)
        {
            GUILayout.Label("Room: " + Client.CurrentRoom.Name);
            GUILayout.Label("  Locked: " + !Client.CurrentRoom.IsOpen);

            GUILayout.Label("Players:");
            foreach (var p in Client.CurrentRoom.Players)
            {
                var player = p.Value as GamePlayer;
                GUILayout.Label(player.Name + ": BET=" + player.Bet + " HomeLevel=" + player.HomeLevel);
            }

            var local = Client.LocalGamePlayer;
            // The button is drawn every frame, but the toggle only takes effect while the room is
            // open.
            if (GUILayout.Button("BET!") && Client.CurrentRoom.IsOpen)
            {
                local.Bet = !local.Bet;
            }

            // Only the master client gets lock controls, and Draw! appears only while the room is
            // locked.
            if (local.IsMasterClient)
            {
                if (Client.CurrentRoom.IsOpen)
                {
                    if (GUILayout.Button("Lock!"))
                    {
                        Client.CurrentRoom.IsOpen = false;
                    }
                }
                else
                {
                    if (GUILayout.Button("Unlock!"))
                    {
                        Client.CurrentRoom.IsOpen = true;
                    }

                    if (GUILayout.Button("Draw!"))
                    {
                        Client.SendCommand(1, "{\"type\":\"draw\"}");
                    }
                }
            }

            // Because IsOpen is checked first, the Exit button is not drawn at all while the room
            // is locked.
            if (Client.CurrentRoom.IsOpen && GUILayout.Button("Exit"))
            {
                Client.OpLeaveRoom();
            }
        }

        GUILayout.EndVertical();
    }

}
