// Stand-in for Photon LoadBalancing's rooms and players (ExitGames.Client.Photon.LoadBalancing).
using System.Collections.Generic;

namespace ExitGames.Client.Photon.LoadBalancing
{
	public class TypedLobby
	{
		public string Name;
	}

	public class RaiseEventOptions
	{
	}

	public class RoomOptions
	{
		public bool IsVisible = true;
		public bool IsOpen = true;
		public byte MaxPlayers;
		public Hashtable CustomRoomProperties;
		public string[] CustomRoomPropertiesForLobby;
	}

	/// <summary>A room as the lobby lists it: its name, the properties listed for the lobby and its counts.</summary>
	public class RoomInfo
	{
		protected bool isOpen = true;
		protected bool isVisible = true;
		protected byte maxPlayers;
		int playerCount;

		public string Name { get; private set; }
		public Hashtable CustomProperties { get; private set; }
		public bool IsOpen { get { return isOpen; } }
		public bool IsVisible { get { return isVisible; } }
		public byte MaxPlayers { get { return maxPlayers; } }
		public virtual int PlayerCount { get { return playerCount; } }

		protected internal RoomInfo(string roomName, Hashtable roomProperties)
		{
			Name = roomName;
			CustomProperties = new Hashtable();
			if (roomProperties != null) InternalCacheProperties(roomProperties);
		}

		/// <summary>Takes in properties as the server sends them: byte keys for the room's own values, other
		/// keys for custom properties, a null value removing the key.</summary>
		internal void InternalCacheProperties(Hashtable props)
		{
			foreach (var p in props) {
				if (p.Key is byte) {
					switch ((byte)p.Key) {
					case Codes.MaxPlayers: maxPlayers = (byte)p.Value; break;
					case Codes.IsOpen: isOpen = (bool)p.Value; break;
					case Codes.IsVisible: isVisible = (bool)p.Value; break;
					case Codes.PlayerCount: playerCount = (int)p.Value; break;
					}
				} else if (p.Value == null) {
					CustomProperties.Remove(p.Key);
				} else {
					CustomProperties[p.Key] = p.Value;
				}
			}
		}
	}

	/// <summary>The room this client is in, with its players; changes made here go to the server and so to
	/// the other players.</summary>
	public class Room : RoomInfo
	{
		public LoadBalancingClient LoadBalancingClient { get; internal set; }
		public Dictionary<int, Player> Players { get; private set; }
		public int MasterClientId { get; internal set; }

		public Room(string roomName, RoomOptions options) : base(roomName, options == null ? null : options.CustomRoomProperties)
		{
			Players = new Dictionary<int, Player>();
			if (options != null) {
				isOpen = options.IsOpen;
				isVisible = options.IsVisible;
				maxPlayers = options.MaxPlayers;
			}
		}

		public override int PlayerCount { get { return Players.Count; } }

		public new bool IsOpen
		{
			get { return isOpen; }
			set
			{
				if (value == isOpen) return;
				isOpen = value;
				var props = new Hashtable();
				props[Codes.IsOpen] = value;
				Send(props);
			}
		}

		public void SetCustomProperties(Hashtable propertiesToSet)
		{
			InternalCacheProperties(propertiesToSet);
			Send(propertiesToSet);
		}

		void Send(Hashtable props)
		{
			if (LoadBalancingClient != null && LoadBalancingClient.CurrentRoom == this) {
				LocalServer.SetProperties(LoadBalancingClient, 0, props);
			}
		}
	}

	public class Player
	{
		public int ID { get; internal set; }
		public bool IsLocal { get; private set; }
		public string Name { get; set; }
		public Hashtable CustomProperties { get; private set; }
		public Room RoomReference { get; internal set; }

		public bool IsMasterClient { get { return RoomReference != null && RoomReference.MasterClientId == ID; } }

		/// <summary>The custom properties with the name under its byte key.</summary>
		public Hashtable AllProperties
		{
			get
			{
				var all = new Hashtable(CustomProperties);
				all[Codes.PlayerName] = Name;
				return all;
			}
		}

		protected internal Player(string name, int actorID, bool isLocal, Hashtable actorProperties)
		{
			Name = name;
			ID = actorID;
			IsLocal = isLocal;
			CustomProperties = new Hashtable();
			if (actorProperties != null) InternalCacheProperties(actorProperties);
		}

		internal void InternalCacheProperties(Hashtable props)
		{
			foreach (var p in props) {
				if (p.Key is byte) {
					if ((byte)p.Key == Codes.PlayerName) Name = (string)p.Value;
				} else if (p.Value == null) {
					CustomProperties.Remove(p.Key);
				} else {
					CustomProperties[p.Key] = p.Value;
				}
			}
		}

		/// <summary>Changes the given properties here and, in a room, for every other player too.</summary>
		public void SetCustomProperties(Hashtable propertiesToSet)
		{
			InternalCacheProperties(propertiesToSet);
			if (RoomReference != null && RoomReference.LoadBalancingClient != null && RoomReference.LoadBalancingClient.CurrentRoom == RoomReference) {
				LocalServer.SetProperties(RoomReference.LoadBalancingClient, ID, propertiesToSet);
			}
		}

		public override string ToString()
		{
			return "'" + Name + "' #" + ID;
		}
	}
}
