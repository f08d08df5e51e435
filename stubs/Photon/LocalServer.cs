// Stand-in for the Photon cloud: one in-process server that keeps the lobby and the rooms of every LoadBalancingClient on this machine and passes events between them.
using System.Collections.Generic;
using System.Linq;

namespace ExitGames.Client.Photon.LoadBalancing
{
	static class LocalServer
	{
		class Actor
		{
			public LoadBalancingClient Client;
			public Hashtable Props;
		}

		class ServerRoom
		{
			public string Name;
			public RoomOptions Options;
			public Hashtable Custom = new Hashtable();
			public SortedDictionary<int, Actor> Actors = new SortedDictionary<int, Actor>();
			public int NextActorNr = 1;
			public int MasterClientId;

			public Hashtable GameProperties()
			{
				var props = new Hashtable(Custom);
				props[Codes.MaxPlayers] = Options.MaxPlayers;
				props[Codes.IsOpen] = Options.IsOpen;
				props[Codes.IsVisible] = Options.IsVisible;
				props[Codes.PlayerCount] = Actors.Count;
				return props;
			}

			/// <summary>What the lobby sees: the room's own values and the custom properties listed for it.</summary>
			public Hashtable LobbyProperties()
			{
				var props = GameProperties();
				foreach (var key in Custom.Keys.Where(k => Options.CustomRoomPropertiesForLobby == null || !Options.CustomRoomPropertiesForLobby.Contains(k as string)).ToList()) {
					props.Remove(key);
				}
				props[Codes.Removed] = Actors.Count == 0 || !Options.IsVisible;
				return props;
			}
		}

		static readonly object gate = new object();
		static readonly Dictionary<string, ServerRoom> rooms = new Dictionary<string, ServerRoom>();
		static readonly List<LoadBalancingClient> lobby = new List<LoadBalancingClient>();

		static void Send(LoadBalancingClient client, OperationResponse response)
		{
			client.Deliver(() => client.OnOperationResponse(response));
		}

		static void Send(LoadBalancingClient client, byte code, Dictionary<byte, object> parameters)
		{
			var ev = new EventData { Code = code, Parameters = parameters };
			client.Deliver(() => client.OnEvent(ev));
		}

		static ServerRoom RoomOf(LoadBalancingClient client, out int actorNr)
		{
			foreach (var room in rooms.Values) {
				foreach (var actor in room.Actors) {
					if (actor.Value.Client == client) { actorNr = actor.Key; return room; }
				}
			}
			actorNr = 0;
			return null;
		}

		static void ToOthers(ServerRoom room, LoadBalancingClient sender, byte code, Dictionary<byte, object> parameters)
		{
			foreach (var actor in room.Actors.Values) {
				if (actor.Client != sender) Send(actor.Client, code, new Dictionary<byte, object>(parameters));
			}
		}

		static void ToLobby(ServerRoom room)
		{
			foreach (var client in lobby) {
				var list = new Hashtable();
				list[room.Name] = room.LobbyProperties();
				// Each change is sent to the lobby at once, one room per event, whereas Photon's
				// master server collects room list changes and sends them at intervals.
				Send(client, EventCode.GameListUpdate, new Dictionary<byte, object> { { Codes.ParamGameList, list } });
			}
		}

		public static void JoinLobby(LoadBalancingClient client)
		{
			lock (gate) {
				if (!lobby.Contains(client)) lobby.Add(client);
				Send(client, new OperationResponse { OperationCode = Codes.OpJoinLobby });
				var list = new Hashtable();
				foreach (var room in rooms.Values.Where(r => r.Options.IsVisible)) list[room.Name] = room.LobbyProperties();
				Send(client, EventCode.GameList, new Dictionary<byte, object> { { Codes.ParamGameList, list } });
			}
		}

		/// <summary>Creates the room when options are given, else joins it; refuses a taken name, a missing,
		/// closed or full room with Photon's return codes.</summary>
		public static void JoinRoom(LoadBalancingClient client, string name, RoomOptions options)
		{
			lock (gate) {
				byte op = options != null ? Codes.OpCreateGame : Codes.OpJoinGame;
				ServerRoom room;
				short code = 0;
				string message = null;
				if (options != null) {
					if (rooms.ContainsKey(name)) { code = Codes.GameIdAlreadyExists; message = "A game with the specified id already exist."; }
				} else if (!rooms.TryGetValue(name, out room)) {
					code = Codes.GameDoesNotExist; message = "Game does not exist";
				} else if (!room.Options.IsOpen) {
					code = Codes.GameClosed; message = "Game closed";
				} else if (room.Options.MaxPlayers > 0 && room.Actors.Count >= room.Options.MaxPlayers) {
					code = Codes.GameFull; message = "Game full";
				}
				if (code != 0) {
					Send(client, new OperationResponse { OperationCode = op, ReturnCode = code, DebugMessage = message });
					return;
				}
				if (options != null) {
					room = new ServerRoom { Name = name, Options = new RoomOptions {
						IsOpen = options.IsOpen, IsVisible = options.IsVisible, MaxPlayers = options.MaxPlayers,
						CustomRoomPropertiesForLobby = options.CustomRoomPropertiesForLobby } };
					if (options.CustomRoomProperties != null) room.Custom = new Hashtable(options.CustomRoomProperties);
					rooms[name] = room;
				} else {
					room = rooms[name];
				}
				lobby.Remove(client);
				int actorNr = room.NextActorNr++;
				var props = client.LocalPlayer.AllProperties;
				room.Actors[actorNr] = new Actor { Client = client, Props = props };
				if (room.MasterClientId == 0) room.MasterClientId = actorNr;

				var response = new OperationResponse { OperationCode = op };
				response[Codes.ParamRoomName] = name;
				response[Codes.ParamGameProperties] = room.GameProperties();
				response[Codes.ParamActorNr] = actorNr;
				response[Codes.ParamMasterClientId] = room.MasterClientId;
				response[Codes.ParamActorList] = room.Actors.ToDictionary(a => a.Key, a => new Hashtable(a.Value.Props));
				Send(client, response);
				// The join event goes only to the other players, whereas Photon also sends it to
				// the joining player, together with the full list of actor numbers.
				ToOthers(room, client, EventCode.Join, new Dictionary<byte, object> {
					{ Codes.ParamActorNr, actorNr }, { Codes.ParamPlayerProperties, new Hashtable(props) } });
				ToLobby(room);
			}
		}

		public static void LeaveRoom(LoadBalancingClient client, bool respond)
		{
			lock (gate) {
				int actorNr;
				var room = RoomOf(client, out actorNr);
				if (room != null) {
					room.Actors.Remove(actorNr);
					if (room.Actors.Count == 0) {
						rooms.Remove(room.Name);
					} else {
						if (room.MasterClientId == actorNr) room.MasterClientId = room.Actors.Keys.First();
						ToOthers(room, client, EventCode.Leave, new Dictionary<byte, object> {
							{ Codes.ParamActorNr, actorNr }, { Codes.ParamMasterClientId, room.MasterClientId } });
					}
					ToLobby(room);
				}
				if (respond) Send(client, new OperationResponse { OperationCode = Codes.OpLeave });
			}
		}

		public static void Disconnect(LoadBalancingClient client)
		{
			lock (gate) {
				lobby.Remove(client);
				LeaveRoom(client, false);
			}
		}

		public static void RaiseEvent(LoadBalancingClient client, byte code, object content)
		{
			lock (gate) {
				int actorNr;
				var room = RoomOf(client, out actorNr);
				if (room == null) return;
				ToOthers(room, client, code, new Dictionary<byte, object> { { Codes.ParamData, content }, { Codes.ParamActorNr, actorNr } });
			}
		}

		/// <summary>Sets properties of the sender's room (target 0) or of one of its players, and tells the
		/// other players.</summary>
		public static void SetProperties(LoadBalancingClient client, int target, Hashtable props)
		{
			lock (gate) {
				int actorNr;
				var room = RoomOf(client, out actorNr);
				if (room == null) return;
				Actor actor = null;
				if (target != 0 && !room.Actors.TryGetValue(target, out actor)) return;
				foreach (var p in props) {
					// IsOpen is the only byte-keyed room value that is applied; other byte keys
					// are kept as custom properties, whereas Photon's server also applies
					// visibility and the player limit.
					if (actor == null && p.Key is byte && (byte)p.Key == Codes.IsOpen) room.Options.IsOpen = (bool)p.Value;
					else if (p.Value == null) (actor != null ? actor.Props : room.Custom).Remove(p.Key);
					else (actor != null ? actor.Props : room.Custom)[p.Key] = p.Value;
				}
				ToOthers(room, client, EventCode.PropertiesChanged, new Dictionary<byte, object> {
					{ Codes.ParamTargetActorNr, target }, { Codes.ParamProperties, new Hashtable(props) } });
				if (actor == null) ToLobby(room);
			}
		}
	}
}
