// Stand-in for Photon's LoadBalancingClient (ExitGames.Client.Photon.LoadBalancing): connects to the in-process LocalServer instead of the Photon cloud; what the server sends arrives on Service().
using System;
using System.Collections.Generic;

namespace ExitGames.Client.Photon.LoadBalancing
{
	public enum ClientState
	{
		Uninitialized, ConnectingToMasterserver, ConnectedToMaster, JoinedLobby, Joining, Joined, Leaving, Disconnecting, Disconnected
	}

	public class EventCode
	{
		public const byte GameList = 230;
		public const byte GameListUpdate = 229;
		public const byte Join = 255;
		public const byte Leave = 254;
		public const byte PropertiesChanged = 253;
	}

	/// <summary>Photon's operation, return, parameter and property codes used between client and server.</summary>
	static class Codes
	{
		public const byte OpJoinLobby = 229, OpCreateGame = 227, OpJoinGame = 226, OpLeave = 254;
		public const short GameIdAlreadyExists = 32766, GameFull = 32765, GameClosed = 32764, GameDoesNotExist = 32758;
		public const byte ParamGameList = 222, ParamActorNr = 254, ParamTargetActorNr = 253, ParamProperties = 251,
			ParamActorList = 252, ParamGameProperties = 248, ParamPlayerProperties = 249, ParamRoomName = 255,
			ParamMasterClientId = 203, ParamData = 245;
		public const byte MaxPlayers = 255, IsVisible = 254, IsOpen = 253, PlayerCount = 252, Removed = 251, PlayerName = 255;
	}

	public class LoadBalancingClient
	{
		readonly Queue<Action> inbox = new Queue<Action>();
		ClientState state = ClientState.Uninitialized;

		public string AppId;
		public string CloudRegion;
		public string UserId;
		public Action<ClientState> OnStateChangeAction;
		public Dictionary<string, RoomInfo> RoomInfoList = new Dictionary<string, RoomInfo>();

		public Player LocalPlayer { get; private set; }
		public Room CurrentRoom { get; private set; }

		public string PlayerName
		{
			get { return LocalPlayer.Name; }
			set { LocalPlayer.Name = value; }
		}

		public ClientState State
		{
			get { return state; }
			protected set
			{
				state = value;
				if (OnStateChangeAction != null) OnStateChangeAction(value);
			}
		}

		public bool IsConnected { get { return state != ClientState.Uninitialized && state != ClientState.Disconnected; } }

		/// <summary>
		/// The protocol is ignored: no socket is opened, because every exchange goes through
		/// LocalServer in the same process.
		/// </summary>
		public LoadBalancingClient(ConnectionProtocol protocol = ConnectionProtocol.Udp)
		{
			LocalPlayer = CreatePlayer(string.Empty, -1, true, null);
		}

		protected internal virtual Player CreatePlayer(string actorName, int actorNumber, bool isLocal, Hashtable actorProperties)
		{
			return new Player(actorName, actorNumber, isLocal, actorProperties);
		}

		protected internal virtual Room CreateRoom(string roomName, RoomOptions opt)
		{
			return new Room(roomName, opt);
		}

		internal void Deliver(Action message)
		{
			lock (inbox) inbox.Enqueue(message);
		}

		/// <summary>Hands what the server sent since the last call to the callbacks.</summary>
		public void Service()
		{
			while (true) {
				Action message;
				// Only messages queued by LocalServer are handed out here, whereas Photon's
				// Service also sends the client's queued outgoing commands.
				lock (inbox) {
					if (inbox.Count == 0) return;
					message = inbox.Dequeue();
				}
				message();
			}
		}

		public bool ConnectToRegionMaster(string region)
		{
			if (IsConnected) return false;
			CloudRegion = region;
			State = ClientState.ConnectingToMasterserver;
			// The region is only stored and no server is contacted; the connection is reported as
			// made on the next Service() call.
			Deliver(() => OnStatusChanged(StatusCode.Connect));
			return true;
		}

		public void Disconnect()
		{
			if (!IsConnected || state == ClientState.Disconnecting) return;
			LocalServer.Disconnect(this);
			State = ClientState.Disconnecting;
			Deliver(() => OnStatusChanged(StatusCode.Disconnect));
		}

		bool InLobby { get { return state == ClientState.JoinedLobby || state == ClientState.ConnectedToMaster; } }

		public bool OpJoinRoom(string roomName)
		{
			if (!InLobby) return false;
			State = ClientState.Joining;
			CurrentRoom = CreateRoom(roomName, null);	// as Photon does: the room is there, without its players, until the join is answered
			LocalServer.JoinRoom(this, roomName, null);
			return true;
		}

		public bool OpCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby lobby)
		{
			if (!InLobby) return false;
			State = ClientState.Joining;
			roomName = roomName ?? Guid.NewGuid().ToString();
			CurrentRoom = CreateRoom(roomName, roomOptions);
			LocalServer.JoinRoom(this, roomName, roomOptions ?? new RoomOptions());
			return true;
		}

		public bool OpLeaveRoom()
		{
			if (CurrentRoom == null || state != ClientState.Joined) return false;
			State = ClientState.Leaving;
			LocalServer.LeaveRoom(this, true);
			return true;
		}

		/// <summary>Sends an event to the other players of the room.</summary>
		public virtual bool OpRaiseEvent(byte eventCode, object customEventContent, bool sendReliable, RaiseEventOptions raiseEventOptions)
		{
			if (CurrentRoom == null || state != ClientState.Joined) return false;
			// sendReliable and raiseEventOptions are ignored, so the event always goes to every
			// other player of the room, whereas Photon's options can choose the receivers or cache
			// the event.
			LocalServer.RaiseEvent(this, eventCode, customEventContent);
			return true;
		}

		public virtual void DebugReturn(DebugLevel level, string message)
		{
			System.Diagnostics.Debug.WriteLine(level + ": " + message);
		}

		public virtual void OnOperationResponse(OperationResponse operationResponse)
		{
			if (operationResponse.ReturnCode != 0) {
				DebugReturn(DebugLevel.ERROR, operationResponse.ToStringFull());
				if (state == ClientState.Joining) State = ClientState.JoinedLobby;
				return;
			}
			switch (operationResponse.OperationCode) {
			case Codes.OpJoinLobby:
				State = ClientState.JoinedLobby;
				break;
			case Codes.OpCreateGame:
			case Codes.OpJoinGame:
				EnterRoom(operationResponse);
				break;
			case Codes.OpLeave:
				ClearRoom();
				State = ClientState.ConnectedToMaster;
				LocalServer.JoinLobby(this);
				break;
			}
		}

		void EnterRoom(OperationResponse response)
		{
			var room = CreateRoom((string)response[Codes.ParamRoomName], null);
			room.InternalCacheProperties((Hashtable)response[Codes.ParamGameProperties]);
			room.LoadBalancingClient = this;
			room.MasterClientId = (int)response[Codes.ParamMasterClientId];
			LocalPlayer.ID = (int)response[Codes.ParamActorNr];
			foreach (var actor in (Dictionary<int, Hashtable>)response[Codes.ParamActorList]) {
				AddPlayer(room, actor.Key, actor.Value);
			}
			CurrentRoom = room;
			State = ClientState.Joined;
		}

		void AddPlayer(Room room, int actorNr, Hashtable props)
		{
			Player player = actorNr == LocalPlayer.ID ? LocalPlayer : CreatePlayer((string)props[Codes.PlayerName], actorNr, false, props);
			player.RoomReference = room;
			room.Players[actorNr] = player;
		}

		void ClearRoom()
		{
			CurrentRoom = null;
			LocalPlayer.ID = -1;
			LocalPlayer.RoomReference = null;
		}

		public virtual void OnStatusChanged(StatusCode statusCode)
		{
			switch (statusCode) {
			case StatusCode.Connect:
				State = ClientState.ConnectedToMaster;
				LocalServer.JoinLobby(this);
				break;
			case StatusCode.Disconnect:
				ClearRoom();
				RoomInfoList.Clear();
				State = ClientState.Disconnected;
				break;
			}
		}

		public virtual void OnMessage(object message)
		{
		}

		public virtual void OnEvent(EventData photonEvent)
		{
			Room room = CurrentRoom;
			switch (photonEvent.Code) {
			case EventCode.GameList:
				RoomInfoList.Clear();
				UpdateRoomList((Hashtable)photonEvent[Codes.ParamGameList]);
				break;
			case EventCode.GameListUpdate:
				UpdateRoomList((Hashtable)photonEvent[Codes.ParamGameList]);
				break;
			case EventCode.Join:
				if (room != null) AddPlayer(room, (int)photonEvent[Codes.ParamActorNr], (Hashtable)photonEvent[Codes.ParamPlayerProperties]);
				break;
			case EventCode.Leave:
				if (room != null) {
					room.Players.Remove((int)photonEvent[Codes.ParamActorNr]);
					room.MasterClientId = (int)photonEvent[Codes.ParamMasterClientId];
				}
				break;
			case EventCode.PropertiesChanged:
				if (room == null) break;
				int target = (int)photonEvent[Codes.ParamTargetActorNr];
				var props = (Hashtable)photonEvent[Codes.ParamProperties];
				Player player;
				if (target == 0) room.InternalCacheProperties(props);
				else if (room.Players.TryGetValue(target, out player)) player.InternalCacheProperties(props);
				break;
			}
		}

		void UpdateRoomList(Hashtable rooms)
		{
			foreach (var entry in rooms) {
				var name = (string)entry.Key;
				var props = (Hashtable)entry.Value;
				if (props[Codes.Removed] is bool && (bool)props[Codes.Removed]) {
					RoomInfoList.Remove(name);
				} else {
					RoomInfo info;
					if (RoomInfoList.TryGetValue(name, out info)) info.InternalCacheProperties(props);
					else RoomInfoList[name] = new RoomInfo(name, props);
				}
			}
		}
	}
}
