/*
 * Photon LoadBalancingClient subclass for the friend gacha field. It creates rooms that carry
 * location and server properties, joins rooms, filters the lobby room list by distance and sends
 * room commands. Its factory overrides make the players and rooms it creates GamePlayer and
 * GameRoom objects, which LocalGamePlayer and CurrentGameRoom cast to. Incoming events pass
 * through OnPhotonEvent, then the base handler, then AfterPhotonEvent, and SendCommand also feeds
 * its own command to OnPhotonEvent. Library debug messages become dialogs that end either the room
 * or the whole friend gacha session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.LoadBalancing;

using Hashtable = ExitGames.Client.Photon.Hashtable;


namespace FriendGacha
{
    // フレンドガチャのフィールド内の処理と状態を管理します。
    public class GameClient : LoadBalancingClient
    {
        // Photonイベント
        public delegate void PhotonEventHandler(object sender, EventData e);
        /// <summary>
        /// Raised before the base client processes an event, so handlers see room and player state
        /// as it was before that event.
        /// </summary>
        public event PhotonEventHandler OnPhotonEvent;
        /// <summary>
        /// Raised after the base client has processed the event, so handlers see the state that
        /// event produced.
        /// </summary>
        public event PhotonEventHandler AfterPhotonEvent;


        // 生成
        public GameClient(int userCode, string name) : base(ConnectionProtocol.Udp)
        {
            PlayerName = name;
            // The Photon user ID is the user code written as a decimal string, e.g. 1234 becomes
            // "1234".
            UserId = string.Empty + userCode;
        }


        // プロパティ
        public GamePlayer LocalGamePlayer { get { return (GamePlayer)LocalPlayer; } }


        #region LoadBalancingClient.Override
        /// <summary>
        /// Every player the client creates, local or remote, is a GamePlayer, so LocalGamePlayer
        /// and the casts of room players elsewhere hold.
        /// </summary>
        protected internal override Player CreatePlayer(string actorName, int actorNumber, bool isLocal, Hashtable actorProperties)
        {
            return new GamePlayer(actorName, actorNumber, isLocal, actorProperties);
        }

        public void JoinRoom(string roomName)
        {
            OpJoinRoom(roomName);
        }

        public void CreateNewRoom(string displayName, string server, float latitude, float longitude, int fangCardId, int homeLevel)
        {
            // Rooms hold at most 4 players. Only the keys listed in CustomRoomPropertiesForLobby
            // reach the lobby room list that FilterRooms and the tester panel read, so Level stays
            // visible only inside the room.
            var roomOptions = new RoomOptions { MaxPlayers = 4 };
            var customRoomProps = roomOptions.CustomRoomProperties = new Hashtable();
            customRoomProps.Add("Server", server);
            customRoomProps.Add("DisplayName", displayName);
            customRoomProps.Add("Level", 0);
            customRoomProps.Add("Latitude", latitude);
            customRoomProps.Add("Longitude", longitude);
            customRoomProps.Add("FangCardId", fangCardId);
            customRoomProps.Add("HomeLevel", homeLevel);
            roomOptions.CustomRoomPropertiesForLobby = new string[] { "DisplayName", "Latitude", "Longitude", "FangCardId", "HomeLevel", "Server" };

            // A null room name is passed, leaving the name to the server.
            OpCreateRoom(null, roomOptions, null);
        }

        /// <summary>
        /// Each branch opens a dialog, calls the base handler and then leaves. The two branches
        /// matched by return code text in the message leave only the room, while any other message
        /// leaves the whole friend gacha flow.
        /// </summary>
        public override void DebugReturn(DebugLevel level, string message)
        {
            if (message.IndexOf("ReturnCode: 32765") > -1)
            {
                CommonDialog.Instance.Open("入室不可", "\n参加人数が最大の為、\n入室できません。\n\n別の部屋を再度お試し下さい。", null, "閉じる");

                base.DebugReturn(level, message);
                MonoSingleton<HomeManager>.Instance.ExitFriendGachaRoom();
            }
            else if (message.IndexOf("ReturnCode: 32764") > -1)
            {
                CommonDialog.Instance.Open("入室不可", "\n部屋がロックされていて、\n入室できません。\n\n別の部屋を再度お試し下さい。", null, "閉じる");

                base.DebugReturn(level, message);
                MonoSingleton<HomeManager>.Instance.ExitFriendGachaRoom();
            }
            else
            {
                var msg = "サーバーとの通信エラーが発生しました。";
                // With the Dev setting on, the raw message is also logged and appended to the
                // dialog text.
                if (Configure.GetBool("Dev", false))
                {
                    UnityEngine.Debug.Log("DebugReturn:" + level + ":" + message);
                    msg += "\n\n" + message;
                }
                CommonDialog.Instance.Open("エラー", msg, null, "閉じる");

                base.DebugReturn(level, message);
                MonoSingleton<HomeManager>.Instance.ExitFriendGachaAll();
            }
        }

        /// <summary>
        /// Failed operations (nonzero return code) are logged in full before the base client
        /// handles them.
        /// </summary>
        public override void OnOperationResponse(OperationResponse operationResponse)
        {
            if (operationResponse.ReturnCode != 0)
            {
                Debug.Log("OnOperationResponse:" + operationResponse.ToStringFull());
            }
            base.OnOperationResponse(operationResponse);
        }

        public override void OnStatusChanged(StatusCode statusCode)
        {
            base.OnStatusChanged(statusCode);
        }

        public override void OnMessage(object message)
        {
            base.OnMessage(message);
        }

        public override void OnEvent(EventData photonEvent)
        {
            if (OnPhotonEvent != null)
            {
                OnPhotonEvent(this, photonEvent);
            }
            base.OnEvent(photonEvent);
            if (AfterPhotonEvent != null)
            {
                AfterPhotonEvent(this, photonEvent);
            }
        }

        /// <summary>
        /// Rooms are created as GameRoom so the cast in CurrentGameRoom holds.
        /// </summary>
        protected internal override Room CreateRoom(string roomName, RoomOptions opt)
        {
            return new GameRoom(roomName, opt);
        }
        #endregion LoadBalancingClient.Override

        public GameRoom CurrentGameRoom { get { return (GameRoom)CurrentRoom; } }


        // 指定の位置から、指定の距離以下のルームをすべて検索します
        public IEnumerable<RoomInfo> FilterRooms(float latitude, float longitude, float limit)
        {
            // The filter is lazy and runs over the room list each time the result is enumerated.
            // Distance is a straight line in raw degrees, not metres: a room at 35.0, 139.0 seen
            // from 35.3, 139.4 gives sqrt(0.09 + 0.16) = 0.5, so it passes with a limit of 0.5 or
            // more.
            return RoomInfoList.Values.Where(room =>
            {
                var server = (string)room.CustomProperties["Server"];
                var lat = (float)room.CustomProperties["Latitude"];
                var lon = (float)room.CustomProperties["Longitude"];
                var d = Mathf.Sqrt(Mathf.Pow(lat - latitude, 2) + Mathf.Pow(lon - longitude, 2));

                // A room must also belong to the same web API server as this client and have at
                // least one player.
                return server == WebApiManager.WEBAPI_URL && d <= limit && room.PlayerCount > 0;
            });
        }

        // ルーム内でコマンドを実行(自分にも反映されます)
        public void SendCommand(byte com, string data = null)
        {
            // This local copy mirrors the sent event so the local handler can treat the command
            // like a received one.
            var evdata = new EventData
            {
                Code = com,
                Parameters = new Dictionary<byte, object>()
            };
            // The payload goes under key 245, the same key the OnPhotonEvent handler in
            // FriendGachaClientManager reads.
            evdata.Parameters[245] = data;
            // Sent reliably with null options; the call below delivers the command to this
            // client's own handlers.
            OpRaiseEvent(com, data, true, null);

            if (OnPhotonEvent != null)
            {
                OnPhotonEvent(this, evdata);
            }
        }
    }
}
