// Stands in for the game's server: its users (kept in memory, and in a JSON file when one is given), its settings
// (data/server.json) and the master tables it shares with the client (data/download/masters.json).
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
	public class Store
	{
		public readonly JsonObject Data;
		readonly string stateFile;
		readonly JsonObject state;
		readonly Random random = new Random();

		public Store(string dataDir, string stateFile)
		{
			Data = (JsonObject)JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "server.json")));
			Data["tables"] = JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "download", "masters.json")));
			this.stateFile = stateFile;
			state = stateFile != null && File.Exists(stateFile)
				? (JsonObject)JsonNode.Parse(File.ReadAllText(stateFile))
				: new JsonObject { ["next_user_id"] = 1, ["users"] = new JsonArray() };
		}

		public JsonArray Users { get { return (JsonArray)state["users"]; } }

		public JsonObject FindUser(string key, string value)
		{
			if (string.IsNullOrEmpty(value)) return null;
			return Users.OfType<JsonObject>().FirstOrDefault(u => Str(u[key]) == value);
		}

		public JsonObject FindUser(int id)
		{
			return Users.OfType<JsonObject>().FirstOrDefault(u => Int(u["id"]) == id);
		}

		/// <summary>A new user from server.json's "new_user" record, with its starting fangs.</summary>
		public JsonObject NewUser()
		{
			int id = Int(state["next_user_id"]);
			state["next_user_id"] = id + 1;
			var user = (JsonObject)Data["new_user"].DeepClone();
			var cards = (JsonArray)user["fangs"];
			user["id"] = id;
			user["user_code"] = 100000000 + id;
			user["device_id"] = Guid.NewGuid().ToString("N");
			user["invite_id"] = (1000000 + id * 7919 % 9000000).ToString();
			user["last_stamina_changed_at"] = Now();
			user["fangs"] = new JsonArray();
			user["next_fang_id"] = 1;
			foreach (var card in cards) AddFang(user, Int(card));
			user["pvp"]["last_dp_changed_at"] = Now();
			user["pvp"]["last_cp_changed_at"] = Now();
			Users.Add(user);
			return user;
		}

		public JsonObject AddFang(JsonObject user, int cardId)
		{
			int id = Int(user["next_fang_id"]);
			user["next_fang_id"] = id + 1;
			var fang = NewFang(id, cardId);
			((JsonArray)user["fangs"]).Add(fang);
			return fang;
		}

		public static JsonObject NewFang(long id, int cardId)
		{
			return new JsonObject {
				["id"] = id, ["card_id"] = cardId, ["level"] = 1, ["exp"] = 0, ["skill_level"] = 1, ["skill_exp"] = 0,
				["protected"] = false, ["unopen"] = true, ["discovery"] = false, ["plus_hp"] = 0, ["plus_attack"] = 0,
				["plus_defense"] = 0, ["limit_break_count"] = 0, ["mvp_count"] = 0, ["custom_soul_ids"] = new JsonArray(),
			};
		}

		public int Random(int n) { return random.Next(n); }

		public void Save()
		{
			if (stateFile != null) File.WriteAllText(stateFile, state.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
		}

		public static string Now() { return DateTimeOffset.Now.ToString("yyyy-MM-dd'T'HH:mm:sszzz"); }

		public static string Today() { return DateTimeOffset.Now.ToString("yyyy-MM-dd"); }

		public static DateTimeOffset Time(JsonNode n) { return DateTimeOffset.Parse(Str(n)); }

		public static int Int(JsonNode n, int otherwise = 0)
		{
			var v = n as JsonValue;
			if (v == null) return otherwise;
			if (v.TryGetValue(out int i)) return i;
			if (v.TryGetValue(out long l)) return (int)l;
			if (v.TryGetValue(out double d)) return (int)d;
			if (v.TryGetValue(out bool b)) return b ? 1 : 0;
			string s;
			return v.TryGetValue(out s) && int.TryParse(s, out i) ? i : otherwise;
		}

		public static string Str(JsonNode n)
		{
			var v = n as JsonValue;
			if (v == null) return null;
			string s;
			return v.TryGetValue(out s) ? s : v.ToJsonString();
		}
	}
}
