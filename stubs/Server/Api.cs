// Stands in for the game's server: one answer per API path the client requests, computed from the request and the user kept.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using static GameServer.Store;

namespace GameServer
{
	public partial class Api
	{
		readonly Store store;
		JsonObject M { get { return store.Data; } }

		public Api(Store store) { this.store = store; }

		public JsonNode Handle(string path, string deviceId, JsonObject p)
		{
			if (path == "login") return Login(deviceId ?? Str(p["device_id"]));
			var u = store.FindUser("device_id", deviceId);
			if (u == null) throw new ApiError(401, "unknown device");
			var answer = Route(path, u, p);
			store.Save();
			return answer;
		}

		JsonNode Route(string path, JsonObject u, JsonObject p)
		{
			switch (path) {
			case "log":
				Console.WriteLine("client log: " + Str(p["message"]) + " " + p["extra"]?.ToJsonString());
				return Success();
			case "unset_role": u["role"] = ""; return Success();
			case "user/get_all": return GetAll(u);
			case "user/update_all": return UpdateAll(u, Int(p["latest_present_id"]));
			case "user/add": return UserAdd(u, p);
			case "user/save_pref": u["pref"] = p["pref"]?.DeepClone(); return Success();
			case "user/set_name": return SetName(u, Str(p["name"]) ?? "");
			case "user/restore_stamina": SetStamina(u, StaminaNow(u) + Int(p["stamina"])); return Pick(u, "stamina", "last_stamina_changed_at");
			case "user/use_item": return UseItem(u, Int(p["stack_item_id"]));
			case "user/extent_fang_box":
				Pay(u, "emerald", 1);
				u["fang_box"] = Int(u["fang_box"]) + Int(M["fang_box_step"]);
				return Pick(u, "fang_box", "emerald");
			case "user/set_equip_fangs":
				u["equip_fang_sets"] = p["ids"]?.DeepClone();
				u["current_equip_fang_set"] = Int(p["current_equip_fang_set"]);
				return Success();
			case "user/login_bonus": return LoginBonus(u);
			case "user/placement_reward":
				return new JsonObject { ["title"] = "報酬", ["message"] = Str(p["item_id"]) + " x" + Int(p["quantity"]) };
			case "user/register_invite_id": return RegisterInvite(u, Str(p["invite_id"]));
			case "user/serial_code": return SerialCode(u, (Str(p["code"]) ?? "").Trim().ToUpperInvariant());
			case "user_moving/create": return MovingCreate(u);
			case "user_moving/execute": return MovingExecute(u, Str(p["moving_code"]));
			case "quests/list": return QuestList(u);
			case "quests/give_reward": return GiveQuestReward(u, Int(p["quest_id"]));
			case "quests/update_user_stat": return UpdateUserStat(u, p["stats"] as JsonObject);
			case "lot/draw": return Draw(u, Str(p["kind"]) ?? "NORMAL", Math.Max(1, Int(p["num"], 1)));
			case "lot/draw_with_friend": return DrawWithFriend(u, p["users"] as JsonObject, Int(p["level"]));
			case "presents/read_and_draw": return ReadAndDraw(u, Int(p["id"]));
			case "presents/delete":
				((JsonArray)u["presents"]).Remove(((JsonArray)u["presents"]).FirstOrDefault(x => Int(x["id"]) == Int(p["id"])));
				return new JsonObject { ["presents"] = u["presents"].DeepClone() };
			case "game/start": return GameStart(u, Int(p["dungeon_id"]));
			case "game/do_continue": Pay(u, "emerald", 1); return Pick(u, "emerald");
			case "game/end": return GameEnd(u, p);
			case "game/unlock_area": return UnlockArea(u, Int(p["area_id"]));
			case "fangs/sell": return Sell(u, Ids(p["ids"]));
			case "fangs/open": Fang(u, Int(p["id"]))["unopen"] = false; return Success();
			case "fangs/protect": Fang(u, Int(p["id"]))["protected"] = p["value"]?.DeepClone(); return Success();
			case "fangs/merge": return Merge(u, Fang(u, Int(p["base_id"])), Ids(p["merge_ids"]), -1, true);
			case "fangs/replace_jewel": return Merge(u, Fang(u, Int(p["base_id"])), Ids(p["merge_ids"]), Int(p["pskill_idx"]), true);
			case "query/dummy_merge": return Merge(u, NewFang(-1, Int(p["base_id"])), Ids(p["merge_ids"]), -1, false);
			case "query/fang_info":
				return new JsonObject { ["fangs"] = new JsonArray(Ids(p["ids"]).Select((card, i) => (JsonNode)NewFang(-(i + 1), card)).ToArray()) };
			case "query/pvp_dummy": return new JsonObject { ["dummies"] = M["pvp_dummies"].DeepClone() };
			case "query/pvp_history":
			case "pvp/histories": return new JsonObject { ["histories"] = u["pvp_histories"].DeepClone() };
			case "pvp/battle": return PvpBattle(u, p);
			case "pvp/set_parties":
				u["pvp"]["parties"] = p["ids"]?.DeepClone();
				u["pvp"]["current_party"] = Int(p["current_party"]);
				return Success();
			case "friend/cross_relations": return CrossRelations(Ids(p["ids"]));
			case "shop/restore_stamina":
				Pay(u, "emerald", 1);
				SetStamina(u, Math.Max(StaminaNow(u), Int(u["stamina_max"])));
				return Pick(u, "stamina", "last_stamina_changed_at", "emerald");
			case "shop/buy_emerald_shop_item": return BuyShopItem(u, Str(p["id"]));
			case "shop/restore_dp": {
				Pay(u, "emerald", 1);
				SetDp(u, Int(M["dp_max"]));
				var o = UpdateFields(u);
				o["emerald"] = Int(u["emerald"]);
				return o;
			}
			case "shop/buy_emerald":
				// No store takes payments here: a receipt is never found paid, so the emeralds stay as they were.
				return new JsonObject { ["result"] = "unpaid", ["emerald"] = Int(u["emerald"]) };
			case "shop/buy_emerald_check":
				// No store takes payments here: an order is never found paid, so nothing is granted.
				return new JsonObject { ["result"] = "unpaid", ["message"] = "order " + Str(p["order_id"]) + " is not paid" };
			}
			throw new ApiError(404, "no such path: " + path);
		}

		JsonNode Login(string deviceId)
		{
			var u = store.FindUser("device_id", deviceId) ?? store.NewUser();
			store.Save();
			return new JsonObject {
				["result"] = "success", ["device_id"] = Str(u["device_id"]), ["user_id"] = Int(u["id"]),
				["user_code"] = Int(u["user_code"]), ["now"] = Now(),
			};
		}

		static JsonObject Success() { return new JsonObject { ["result"] = "success" }; }

		static JsonObject Pick(JsonObject u, params string[] keys)
		{
			var o = new JsonObject();
			foreach (var k in keys) o[k] = u[k]?.DeepClone();
			return o;
		}

		static int[] Ids(JsonNode n)
		{
			return n is JsonArray a ? a.Select(x => Int(x)).ToArray() : new int[0];
		}

		/// <summary>Takes amount of a currency (gold, emerald, scale), or answers 400 when the user has less.</summary>
		static void Pay(JsonObject u, string currency, int amount)
		{
			if (Int(u[currency]) < amount) throw new ApiError(400, "not enough " + currency);
			u[currency] = Int(u[currency]) - amount;
		}

		static JsonObject FindFang(JsonObject u, int id)
		{
			return ((JsonArray)u["fangs"]).OfType<JsonObject>().FirstOrDefault(f => Int(f["id"]) == id);
		}

		static JsonObject Fang(JsonObject u, int id)
		{
			return FindFang(u, id) ?? throw new ApiError(400, "no fang " + id);
		}

		JsonObject Template(string table, int id)
		{
			return Table(table).OfType<JsonObject>().FirstOrDefault(t => Int(t["id"]) == id);
		}

		// Stamina and DP come back one point per interval since their last change, as the client counts them.
		int StaminaNow(JsonObject u)
		{
			int stamina = Int(u["stamina"]), max = Int(u["stamina_max"]);
			if (stamina >= max) return stamina;
			var seconds = (DateTimeOffset.Now - Time(u["last_stamina_changed_at"])).TotalSeconds;
			return (int)Math.Min(max, stamina + Math.Max(0, seconds) / Int(M["stamina_seconds"]));
		}

		static void SetStamina(JsonObject u, int stamina)
		{
			u["stamina"] = stamina;
			u["last_stamina_changed_at"] = Now();
		}

		int DpNow(JsonObject u)
		{
			var pvp = u["pvp"];
			var seconds = (DateTimeOffset.Now - Time(pvp["last_dp_changed_at"])).TotalSeconds;
			return (int)Math.Min(Int(M["dp_max"]), Int(pvp["dp"]) + Math.Floor(Math.Max(0, seconds) / Int(M["dp_seconds"])));
		}

		static void SetDp(JsonObject u, int dp)
		{
			u["pvp"]["dp"] = dp;
			u["pvp"]["last_dp_changed_at"] = Now();
		}

		/// <summary>What UserData.Update reads: stamina, DP, rate-up, time tables, settings, invite info and events.</summary>
		JsonObject UpdateFields(JsonObject u)
		{
			// this user's code entered by others; the codes this user entered (one a day, limit in all)
			int invited = store.Users.OfType<JsonObject>().Count(o => (o["invited_by"] as JsonArray)?.Any(i => Int(i) == Int(u["id"])) == true);
			var o = Pick(u, "stamina", "last_stamina_changed_at", "rate_up_type", "rate_up_desc", "rate_up_types", "custom_buttons");
			o["now"] = Now();
			o["dp"] = u["pvp"]["dp"]?.DeepClone();
			o["last_dp_changed_at"] = u["pvp"]["last_dp_changed_at"]?.DeepClone();
			o["time_tables"] = M["time_tables"].DeepClone();
			o["settings"] = M["settings"].DeepClone();
			o["event"] = M["event"].DeepClone();
			var reward = M["invite_reward"]["action"];
			o["invite_info"] = new JsonObject {
				["used_in_today"] = Str(u["invite_used_on"]) == Today(), ["invite_count"] = invited, ["invited_count"] = (u["invited_by"] as JsonArray)?.Count ?? 0,
				["limit"] = Int(M["invite_reward"]["limit"]), ["reward_emerald"] = Int(reward["emerald"]),
			};
			return o;
		}

		JsonNode GetAll(JsonObject u)
		{
			var user = UpdateFields(u);
			foreach (var k in new[] { "id", "user_code", "name", "invite_id", "secret_code", "role", "scale", "gold", "emerald",
					"stamina_max", "cost_max", "home_level", "home_image_base", "exp", "cur_exp_total", "next_exp_total", "area_no",
					"dungeon_no", "fang_box", "pref", "current_equip_fang_set", "trophy", "missions", "pack_no", "pvp" })
				user[k] = u[k]?.DeepClone();
			user["pvp"]["rankings"] = Rankings(u);
			return new JsonObject {
				["user"] = user, ["fangs"] = u["fangs"].DeepClone(), ["stack_items"] = StackItems(u),
				["presents"] = u["presents"].DeepClone(), ["equip_fang_sets"] = u["equip_fang_sets"]?.DeepClone(),
			};
		}

		/// <summary>
		/// The user's place in each league of the masters: ranked by grade, then points, among the server's users.
		/// </summary>
		JsonArray Rankings(JsonObject u)
		{
			var pvp = u["pvp"];
			int rank = 1 + store.Users.OfType<JsonObject>().Count(o => Int(o["pvp"]["grade"]) > Int(pvp["grade"])
				|| Int(o["pvp"]["grade"]) == Int(pvp["grade"]) && Int(o["pvp"]["point"]) > Int(pvp["point"]));
			return new JsonArray(Table("pvp_leagues").Select(l => (JsonNode)new JsonObject {
				["id"] = Int(l["id"]) * 1000000L + Int(u["id"]), ["user_id"] = Int(u["id"]), ["pvp_league_id"] = Int(l["id"]),
				["season"] = Int(l["season"]), ["point"] = Int(pvp["point"]), ["rank"] = rank,
				["enabled_at"] = l["enabled_at"]?.DeepClone(), ["disabled_at"] = l["disabled_at"]?.DeepClone(),
			}).ToArray());
		}

		JsonNode UpdateAll(JsonObject u, int latestPresentId)
		{
			var o = UpdateFields(u);
			o["presents"] = new JsonArray(((JsonArray)u["presents"]).Where(x => Int(x["id"]) > latestPresentId).Select(x => x.DeepClone()).ToArray());
			o["stack_items"] = StackItems(u);
			return o;
		}

		JsonNode UserAdd(JsonObject u, JsonObject p)
		{
			foreach (var k in new[] { "gold", "emerald", "scale" })
				u[k] = Int(u[k]) + Int(p[k]);
			return Pick(u, "gold", "emerald", "scale");
		}

		JsonNode SetName(JsonObject u, string name)
		{
			name = name.Trim();
			string result = name.Length == 0 ? "empty" : name.Length > Int(M["name_max"]) ? "too_long" : "success";
			if (result == "success") u["name"] = name;
			return new JsonObject { ["result"] = result };
		}

		// Stack items are kept as {"<stack item id>": num}; the client reads them as StackItem records.
		static JsonObject StackItem(JsonObject u, int id)
		{
			return new JsonObject { ["id"] = id, ["stack_item_id"] = id, ["num"] = Int(u["stack_items"][id.ToString()]) };
		}

		static JsonArray StackItems(JsonObject u)
		{
			return new JsonArray(((JsonObject)u["stack_items"]).Select(kv => (JsonNode)StackItem(u, int.Parse(kv.Key))).ToArray());
		}

		static void AddStackItem(JsonObject u, int id, int num)
		{
			int now = Int(u["stack_items"][id.ToString()]);
			if (now + num < 0) throw new ApiError(400, "not enough stack item " + id);
			u["stack_items"][id.ToString()] = now + num;
		}

		JsonNode UseItem(JsonObject u, int id)
		{
			var template = Template("stack_item_templates", id);
			if (template == null || Str(template["type"]) != "consume") throw new ApiError(400, "item " + id + " can't be used");
			AddStackItem(u, id, -1);
			string special = Str(template["special"]);
			if (special != "dp") SetStamina(u, Math.Max(StaminaNow(u), Int(u["stamina_max"])));
			if (special != "stamina") SetDp(u, Int(M["dp_max"]));
			var o = Pick(u, "stamina", "last_stamina_changed_at");
			o["dp"] = Int(u["pvp"]["dp"]);
			o["last_dp_changed_at"] = u["pvp"]["last_dp_changed_at"].DeepClone();
			o["used"] = true;
			o["stack_item"] = StackItem(u, id);
			return o;
		}
	}
}
