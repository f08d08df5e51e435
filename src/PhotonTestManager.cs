using UnityEngine;
using System.Collections;
using ExitGames.Client.Photon;									// already part of the Unity asset
using ExitGames.Client.Photon.LoadBalancing;					// a Photon Client Library based on PUN
using System.Collections.Generic;
using System.Linq;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Test scene: each player's position lives in Photon custom properties "x"/"y", and every client
/// draws one sprite per room player from those values.
/// </summary>
public class PhotonTestManager : MonoBehaviour {

	/// <summary>
	/// 接続管理
	/// </summary>
	private GameClient cli;

	public GameObject sprite;								// SpriteObject

	/// <summary>
	/// Lobby に遷移せずに 事前に Room名を指定して JoinかCreateを間違いなくできる接続モード
	/// </summary>
	public string RoomName = string.Empty;

	/// <summary>
	/// GameClient
	/// </summary>
	class GameClient : LoadBalancingClient
	{
		public PhotonTestManager Manager;												

		public Hashtable RoomProperty = new Hashtable();		// RoomのプロパティのHashTable

		/// <summary>
		/// Roomのプロパティ
		/// </summary>
		enum RoomPropertyKey
		{
			Lock,												// 入室の施錠する/しない
			Rotate												// 回転方向

		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="manager"></param>
		public GameClient(PhotonTestManager manager) : base(ConnectionProtocol.Udp)
		{
			Manager = manager;
			// The same random number feeds both PlayerName and UserId, so two clients can draw the
			// same id.
			int i = UnityEngine.Random.Range(0, 1000);			// ランダム
			PlayerName = "Player" + i;
			UserId = string.Empty + i;
			

			// setup for Client State Change Debug Call
			OnStateChangeAction = OnClientStateChange;
		}
        
		// player local instance
		public GamePlayer LocalTestPlayer
		{
			get
			{
				// This cast only holds because CreatePlayer below builds every player as a
				// GamePlayer.
				return (GamePlayer)LocalPlayer;
			}
		}

		/// <summary>
		/// CreatePlayer
		/// </summary>
		/// <param name="actorName"></param>
		/// <param name="actorNumber"></param>
		/// <param name="isLocal"></param>
		/// <param name="actorProperties"></param>
		/// <returns></returns>
		protected internal override Player CreatePlayer(string actorName, int actorNumber, bool isLocal, Hashtable actorProperties)
		{
			// Every player, local or remote, is created as a GamePlayer, so the casts in Update
			// and LocalTestPlayer depend on this override.
			return new GamePlayer(actorName, actorNumber, isLocal, actorProperties);
		}

		/// <summary>
		/// OnClientStateChange
		/// </summary>
		/// <param name="newState"></param>
		public void OnClientStateChange(ClientState newState)
		{
			Debug.Log("OnClientStateChange:" + newState);
			switch (newState)
			{
				case ClientState.Joined:
					break;
			}
		}

		/// <summary>
		/// DebugReturn
		/// </summary>
		/// <param name="level"></param>
		/// <param name="message"></param>
		public override void DebugReturn(DebugLevel level, string message)
		{
			Debug.Log("DebugReturn:" + level + ":" + message);
			base.DebugReturn(level, message);
		}

		/// <summary>
		/// OnOperationResponse
		/// </summary>
		/// <param name="operationResponse"></param>
		public override void OnOperationResponse(OperationResponse operationResponse)
		{
			// A nonzero ReturnCode marks a failed operation; only those are logged, and the base
			// handler always runs.
			if (operationResponse.ReturnCode != 0)									// no results are OK
			{
				Debug.Log("OnOperationResponse:" + operationResponse.ToStringFull());
			}
			base.OnOperationResponse(operationResponse);
		}

		/// <summary>
		/// OnStatusChanged
		/// </summary>
		/// <param name="statusCode"></param>
		public override void OnStatusChanged(StatusCode statusCode)
		{
			Debug.Log("OnStatusChanged:" + statusCode);
			base.OnStatusChanged(statusCode);
		}

		/// <summary>
		///  MessageOpResponse Handler
		/// </summary>
		/// <param name="message"></param>
		public override void OnMessage(object message)
		{
			Debug.Log("OnMessage:" + message);
			base.OnMessage(message);
		}

		/// <summary>
		/// Eventハンドラー
		/// </summary>
		/// <param name="photonEvent"></param>
		public override void OnEvent(EventData photonEvent)
		{
			byte eventCode = photonEvent.Code;									// eventCode 取得
			switch (eventCode)
			{
				default:
					break;
			}
			base.OnEvent(photonEvent);
		}

		/// <summary>
		/// ルームを作成して入室
		/// </summary>
		/// <param name="roomName"></param>
		public void JoinRoom(string roomName)
		{
			// ルーム名が既にあるか確認する
			if (this.RoomInfoList.Any(r => r.Value.Name == roomName))
			{
				this.OpJoinRoom(roomName);
			}else{
				this.OpCreateRoom(roomName, new RoomOptions() { MaxPlayers = 4 }, null);
			}
		}


	}

	/// <summary>
	/// GamePlayer
	/// </summary>
	class GamePlayer : Player
	{

		public GameObject sprite;

		/// <summary>
		/// 拡張ＸＹ座標
		/// </summary>
		/// <param name="name"></param>
		/// <param name="actorID"></param>
		/// <param name="isLocal"></param>
		/// <param name="playerProperties"></param>
		public GamePlayer(string name, int actorID, bool isLocal, Hashtable playerProperties)
			: base(name, actorID, isLocal, playerProperties)
		{
			// Seeding both keys as float keeps the (float) casts in X and Y from failing before
			// any value arrives.
			CustomProperties["x"] = 0f;
			CustomProperties["y"] = 0f;
		}

		/// <summary>
		/// X
		/// </summary>
		public float X
		{
			set
			{
				// A property update is only sent when the value changes, so holding no key sends
				// nothing.
				if ((float)CustomProperties["x"] != value)
				{
					Hashtable ht = new Hashtable();
					ht.Add("x", value);
					// Only the changed key is sent, so an X update leaves Y untouched on other
					// clients.
					SetCustomProperties(ht);
				}
			}
			get
			{
				return (float)CustomProperties["x"];
			}
		}

		/// <summary>
		/// Y
		/// </summary>
		public float Y
		{
			set
			{
				if ((float)CustomProperties["y"] != value)
				{
					Hashtable ht = new Hashtable();
					ht.Add("y", value);
					SetCustomProperties(ht);
				}
			}
			get
			{
				return (float)CustomProperties["y"];
			}
		}
	}

	/// <summary>
	/// OnPushed
	/// </summary>
	public void OnPushed()
	{
		// Adds one world unit to X per click on any 2D collider, not only the player's own sprite.
		cli.LocalTestPlayer.X += 1.0f;
	}

	/// <summary>
	/// Start
	/// </summary>
	void Start()
	{
		// Update and OnGUI read cli every frame, so it must exist before they run; Start runs
		// before the first of either.
		cli = new GameClient(this);
		cli.AppId = "YOUR_PHOTON_APP_ID";
		
		bool result
			= cli.ConnectToRegionMaster("jp");
		if (!result)
		{
			Debug.Log("error");
		}
	}

	/// <summary>
	///  Update
	/// </summary>
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Vector3  pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Collider2D col2d = Physics2D.OverlapPoint(pos);
			if(col2d)
			{
				GameObject go = col2d.transform.gameObject;		// col2d オブジェクトから、必要なゲームオブジェクトを取得
				OnPushed();
				Debug.Log(go.name);
			}
		}
		if (Input.GetKey(KeyCode.LeftArrow))
		{
			// Moves at one world unit per second of holding; each frame with a change sends one
			// property update.
			cli.LocalTestPlayer.X -= Time.deltaTime;
		}
        if (Input.GetKey(KeyCode.RightArrow))
        {
			cli.LocalTestPlayer.X += Time.deltaTime;
        }
		if (Input.GetKey(KeyCode.UpArrow))
		{
			cli.LocalTestPlayer.Y += Time.deltaTime;
		}
		if (Input.GetKey(KeyCode.DownArrow))
		{
			cli.LocalTestPlayer.Y -= Time.deltaTime;
		}
		if (cli.State == ClientState.Joined)
		{
			foreach (KeyValuePair<int, Player> other in cli.CurrentRoom.Players)
			{
				GamePlayer gp = (GamePlayer)other.Value;
				// A sprite is created lazily the first time a player is seen; sprites of players
				// who leave are never removed here.
				if (gp.sprite == null)
				{
					gp.sprite = Instantiate(sprite) as GameObject;
					gp.sprite.transform.parent = transform;
					gp.sprite.transform.localScale = Vector3.one;
				}
				// Sprite position is set every frame from the synced properties, so the local
				// player is drawn from the same data as others.
				gp.sprite.transform.position = new Vector3(gp.X, gp.Y, 0);
			}
		}
		// Service must be called regularly to send and receive; without it no events, responses or
		// property changes arrive.
		cli.Service();
	}

	void OnApplicationQuit()
	{
		// Disconnecting on quit lets the server drop this player at once.
		cli.Disconnect();
	}

	/// <summary>
	/// OnGUI
	/// </summary>
	void OnGUI()
	{
		GUILayout.BeginVertical();
		GUILayout.Label("State: " + cli.State);

		GUILayout.BeginHorizontal ();
		GUILayout.Label ( "Room: ");
		this.RoomName = GUILayout.TextField (this.RoomName, GUILayout.Width(120) );
		if (GUILayout.Button ("作成")) {
			// JoinRoom joins when the name is listed in the lobby and creates it otherwise.
			cli.JoinRoom (this.RoomName);
		}
		GUILayout.EndHorizontal ();

		// cli State ClientState.JoinedLobby
		if(cli.State == ClientState.JoinedLobby){
			GUILayout.Label("Rooms:");

			// Lobby room list, one join button per room with its current player count.
			foreach (KeyValuePair<string, RoomInfo> v in cli.RoomInfoList) {

				GUILayout.BeginHorizontal ();
				if (GUILayout.Button ("入室")) {
					cli.JoinRoom (v.Key);
				}
				GUILayout.Label ("  " + v.Key + ":" + v.Value.PlayerCount);
				GUILayout.EndHorizontal ();
			}
		}

		// cli State ClientState.Joined
		if (cli.State == ClientState.Joined)
		{
			GUILayout.Label("Players:");
            foreach (KeyValuePair<int, Player> other in cli.CurrentRoom.Players)
            {
                Player p = other.Value;
				GUILayout.Label(p.Name + ":" + p.AllProperties.ToString());
            }
		}
		GUILayout.EndVertical();
	}

}
