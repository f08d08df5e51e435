// Stands in for the game's server: rewards, presents, quests, draws, dungeons, fangs, PvP, friends and the shop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using static GameServer.Store;

namespace GameServer
{
	public partial class Api
	{
		/// <summary>
		/// Grants a PresentCommand ({emerald, gold, scale, stack_items, cards}: a card's other fields, its level, …, set on each
		/// of its fangs) and answers a PresentCommandResult.
		/// </summary>
		JsonObject Grant(JsonObject u, JsonNode action)
		{
			foreach (var k in new[] { "gold", "emerald", "scale" })
				u[k] = Int(u[k]) + Int(action[k]);
			var items = new JsonArray();
			foreach (var si in action["stack_items"] as JsonArray ?? new JsonArray()) {
				AddStackItem(u, Int(si["id"]), Int(si["num"]));
				items.Add(StackItem(u, Int(si["id"])));
			}
			var fangs = new JsonArray();
			foreach (var card in action["cards"] as JsonArray ?? new JsonArray())
				for (int i = 0; i < Int(card["num"], 1); i++) {
					var fang = store.AddFang(u, Int(card["card_id"]));
					foreach (var kv in (JsonObject)card) if (kv.Key != "num") fang[kv.Key] = kv.Value?.DeepClone();
					fangs.Add(fang.DeepClone());
				}
			var result = Pick(u, "emerald", "gold", "scale");
			result["fangs"] = fangs;
			result["stack_items"] = items;
			result["action"] = action.DeepClone();
			return result;
		}

		void GivePresent(JsonObject u, JsonNode action, string message)
		{
			int id = Int(u["next_present_id"], 1);
			u["next_present_id"] = id + 1;
			((JsonArray)u["presents"]).Add(new JsonObject {
				["id"] = id, ["read"] = false, ["action"] = action.DeepClone(), ["created_at"] = Now(), ["message"] = message,
			});
		}

		JsonNode LoginBonus(JsonObject u)
		{
			var sheets = (JsonArray)M["tables"]["login_sheets"];
			var state = u["login_bonus"] as JsonObject ?? new JsonObject { ["sheet"] = 0, ["num"] = 0, ["date"] = "" };
			string today = Today();
			if (Str(state["date"]) == today || sheets.Count == 0)
				return new JsonObject { ["has_bonus"] = false, ["login_sheets"] = new JsonArray(), ["bonuses"] = new JsonArray() };
			int sheet = Int(state["sheet"]), num = Int(state["num"]) + 1;
			if (num > ((JsonArray)sheets[sheet]["bonuses"]).Count) {
				sheet = (sheet + 1) % sheets.Count;
				num = 1;
			}
			u["login_bonus"] = new JsonObject { ["sheet"] = sheet, ["num"] = num, ["date"] = today };
			var bonus = sheets[sheet]["bonuses"][num - 1];
			GivePresent(u, bonus["action"], "ログインボーナス " + Str(bonus["name"]));
			// tomorrow's bonus: its sheet and its index there (the next sheet's first when this one is done)
			bool last = num == ((JsonArray)sheets[sheet]["bonuses"]).Count;
			var next = new JsonObject { ["sheet_id"] = sheets[last ? (sheet + 1) % sheets.Count : sheet]["id"].DeepClone(), ["num"] = last ? 0 : num };
			return new JsonObject {
				["has_bonus"] = true, ["bonuses"] = new JsonArray(bonus.DeepClone()),
				["login_sheets"] = new JsonArray(new JsonObject { ["sheet_id"] = sheets[sheet]["id"].DeepClone(), ["num"] = num, ["next_sheet"] = next }),
			};
		}

		/// <summary>Another user's invite id entered: once a user, one a day, and the limit in all; each gives the reward.</summary>
		JsonNode RegisterInvite(JsonObject u, string inviteId)
		{
			var inviter = store.FindUser("invite_id", inviteId);
			var invitedBy = u["invited_by"] as JsonArray ?? (JsonArray)(u["invited_by"] = new JsonArray());
			string result = inviter == null ? "not_found" : inviter == u ? "self" : invitedBy.Any(i => Int(i) == Int(inviter["id"])) ? "already_registered"
				: Str(u["invite_used_on"]) == Today() ? "used_in_today" : invitedBy.Count >= Int(M["invite_reward"]["limit"]) ? "limit" : "success";
			if (result != "success") return new JsonObject { ["result"] = result, ["message"] = "招待IDを登録できません (" + result + ")" };
			invitedBy.Add(Int(inviter["id"]));
			u["invite_used_on"] = Today();
			return new JsonObject { ["result"] = result, ["action_result"] = Grant(u, M["invite_reward"]["action"]) };
		}

		JsonNode MovingCreate(JsonObject u)
		{
			u["moving_code"] = (10000000 + store.Random(90000000)).ToString();
			u["moving_expired_at"] = DateTimeOffset.Now.AddDays(7).ToString("yyyy-MM-dd'T'HH:mm:sszzz");
			return new JsonObject { ["result"] = "success", ["moving_code"] = Str(u["moving_code"]), ["expired_at"] = Str(u["moving_expired_at"]) };
		}

		/// <summary>This device takes over the user that published the code; the user it had is left without a device.</summary>
		JsonNode MovingExecute(JsonObject u, string code)
		{
			var from = store.FindUser("moving_code", code);
			if (from == null || from == u || Time(from["moving_expired_at"]) < DateTimeOffset.Now)
				return new JsonObject { ["result"] = "not_found", ["message"] = "引継ぎコードが見つかりません。" };
			from["device_id"] = u["device_id"].DeepClone();
			from["moving_code"] = null;
			u["device_id"] = null;
			return Success();
		}

		int Stat(JsonObject u, int id) { return Int(u["stats"][id.ToString()]); }

		JsonObject StatTemplate(string name)
		{
			return ((JsonArray)M["tables"]["user_stat_templates"]).OfType<JsonObject>().FirstOrDefault(t => Str(t["name"]) == name);
		}

		JsonArray Stats(JsonObject u)
		{
			return new JsonArray(((JsonObject)u["stats"]).Select(kv => (JsonNode)new JsonArray(int.Parse(kv.Key), Int(kv.Value))).ToArray());
		}

		// A quest shows once the quest it requires is given; it is achieved when its stat reaches the count.
		string QuestStatus(JsonObject u, JsonNode q)
		{
			var given = (JsonArray)u["quests_given"];
			if (given.Any(g => Int(g) == Int(q["id"]))) return "Given";
			var stat = StatTemplate(Str(q["cond_stat"]));
			return stat != null && Stat(u, Int(stat["id"])) >= Int(q["cond_num"]) ? "Achieved" : "Opened";
		}

		JsonNode QuestList(JsonObject u)
		{
			var given = (JsonArray)u["quests_given"];
			var quests = ((JsonArray)M["tables"]["quest_templates"])
				.Where(q => Int(q["require_id"]) == 0 || given.Any(g => Int(g) == Int(q["require_id"])))
				.Select(q => (JsonNode)new JsonObject { ["id"] = Int(q["id"]), ["quest_id"] = Int(q["id"]), ["status"] = QuestStatus(u, q) });
			return new JsonObject { ["quests"] = new JsonArray(quests.ToArray()), ["stats"] = Stats(u) };
		}

		JsonNode GiveQuestReward(JsonObject u, int questId)
		{
			var q = ((JsonArray)M["tables"]["quest_templates"]).FirstOrDefault(t => Int(t["id"]) == questId);
			if (q == null || QuestStatus(u, q) != "Achieved") throw new ApiError(400, "quest " + questId + " is not achieved");
			((JsonArray)u["quests_given"]).Add(questId);
			GivePresent(u, q["reward"], Str(q["title"]));
			return Success();
		}

		/// <summary>Stats by name: "=name" sets the count, "+name" adds to it.</summary>
		JsonNode UpdateUserStat(JsonObject u, JsonObject stats)
		{
			foreach (var kv in stats ?? new JsonObject()) {
				var t = StatTemplate(kv.Key.Substring(1));
				if (t == null) throw new ApiError(400, "unknown stat " + kv.Key);
				string id = Int(t["id"]).ToString();
				u["stats"][id] = (kv.Key[0] == '+' ? Int(u["stats"][id]) : 0) + Int(kv.Value);
			}
			return new JsonObject { ["stats"] = Stats(u) };
		}

		// one fang of the lot's, of the rarity given and above when the lot has such (else any of the lot's)
		JsonObject DrawOne(JsonObject u, string lot, int rarity = 0)
		{
			var cards = ((JsonArray)M["lots"][lot]["cards"]).Select(c => Int(c)).ToList();
			var rare = cards.Where(c => Int(Template("fang_templates", c)?["rarity"]) >= rarity).ToList();
			if (rare.Count > 0) cards = rare;
			return store.AddFang(u, cards[store.Random(cards.Count)]);
		}

		/// <summary>
		/// A draw of num fangs of a kind: its cost is paid first: scale or emerald, or for a kind ending in a stack item id
		/// (TICKET2001, EXCHANGE30600) one of that item a draw.
		/// </summary>
		JsonNode Draw(JsonObject u, string kind, int num)
		{
			string lot = kind.TrimEnd("0123456789".ToCharArray());
			int item = lot.Length < kind.Length ? int.Parse(kind.Substring(lot.Length)) : 0;
			var def = M["lots"][lot] ?? throw new ApiError(400, "unknown lot " + kind);
			if (item != 0) AddStackItem(u, item, -num);
			else if (def["bulk"] != null && Int(def["bulk"]["num"]) == num) Pay(u, "emerald", Int(def["bulk"]["emerald"]));
			else foreach (var kv in (JsonObject)def["cost"]) Pay(u, kv.Key, Int(kv.Value) * num);
			var fangs = Enumerable.Range(0, num).Select(_ => DrawOne(u, lot).DeepClone()).ToArray();
			var o = Pick(u, "scale", "emerald");
			if (def["as_presents"] != null)
				o["presents"] = new JsonArray(fangs.Select(f => (JsonNode)new JsonObject {
					["emerald"] = Int(u["emerald"]), ["gold"] = Int(u["gold"]), ["scale"] = Int(u["scale"]),
					["fangs"] = new JsonArray(f), ["stack_items"] = new JsonArray(),
					["action"] = new JsonObject { ["cards"] = new JsonArray(new JsonObject { ["card_id"] = Int(f["card_id"]), ["num"] = 1 }) },
				}).ToArray());
			else o["fangs"] = new JsonArray(fangs);
			if (item != 0) o["stack_item"] = StackItem(u, item);
			return o;
		}

		/// <summary>
		/// A friend summon of the room's players, as each plate counts it: a player who bet pays a friend ticket (or 5
		/// emeralds without one). Each player draws premium fangs (type -1, from the PREMIUM lot): one for its own bet and
		/// one with each player it never drew with (either of the two bet), at most 10 less its friend draws so far; and
		/// bonus fangs (from the FRIEND lot): one a bet in the room and one for each pair over that limit. A bonus fang's
		/// grade (type 1 S to 4 C) is rolled with the room's level (server.json's friend_bonus_grades: the least of 0-9 plus
		/// the level for S, A and B) and draws among the lot's fangs of rarity 3 (S), 2 (A), 1 (B) or any (C) and above.
		/// The answer is what the room's players read: each fang with its drawer (the partner of a pair), and each
		/// player's emeralds and friend tickets after.
		/// </summary>
		JsonNode DrawWithFriend(JsonObject u, JsonObject users, int level)
		{
			var room = (users ?? new JsonObject())
				.Select(kv => (user: store.FindUser("user_code", kv.Key) ?? (Str(u["user_code"]) == kv.Key ? u : null), bet: kv.Value["bet"]?.GetValue<bool>() == true))
				.Where(x => x.user != null).ToList();
			foreach (var d in room.Where(x => x.bet).Select(x => x.user)) {
				if (Int(d["stack_items"][FriendTicket.ToString()]) > 0) AddStackItem(d, FriendTicket, -1);
				else Pay(d, "emerald", 5);
			}
			int bets = room.Count(x => x.bet);
			var friendLots = room.ToDictionary(x => x.user, x => x.user["friend_lots"] as JsonObject ?? (JsonObject)(x.user["friend_lots"] = new JsonObject()));
			var fangs = new JsonArray();
			var result = new JsonArray();
			foreach (var (d, bet) in room) {
				var lots = friendLots[d];
				var firsts = room.Where(o => o.user != d && (o.bet || bet) && Int(lots[Int(o.user["id"]).ToString()]) == 0).Select(o => o.user).ToList();
				int limit = Math.Max(10 - lots.Sum(kv => Int(kv.Value)), 0);
				Action<JsonObject, int, bool, JsonObject> draw = (drawer, type, first, fang) => fangs.Add(new JsonObject {
					["user_id"] = Int(d["id"]), ["drawer_name"] = Str(drawer["name"]), ["type"] = type, ["is_first_lot"] = first, ["fang"] = fang.DeepClone(),
				});
				if (bet) draw(d, -1, false, DrawOne(d, "PREMIUM"));
				foreach (var partner in firsts.Take(limit)) draw(partner, -1, true, DrawOne(d, "PREMIUM"));
				for (int i = 0; i < bets + Math.Max(firsts.Count - limit, 0); i++) {
					int roll = store.Random(10) + Math.Max(level, 0);
					int grade = 1 + ((JsonArray)M["friend_bonus_grades"]).TakeWhile(least => roll < Int(least)).Count();
					draw(d, grade, false, DrawOne(d, "FRIEND", 4 - grade));
				}
				result.Add(new JsonObject { ["user_id"] = Int(d["id"]), ["emerald"] = Int(d["emerald"]), ["stack_item"] = StackItem(d, FriendTicket) });
			}
			foreach (var (d, bet) in room)
				foreach (var other in room.Where(o => o.user != d && (o.bet || bet)))
					friendLots[d][Int(other.user["id"]).ToString()] = Int(friendLots[d][Int(other.user["id"]).ToString()]) + 1;
			return new JsonObject { ["fangs"] = fangs, ["users"] = result };
		}

		const int FriendTicket = 1006;

		JsonNode CrossRelations(int[] ids)
		{
			var stats = new JsonObject();
			var relations = new JsonObject();
			foreach (int id in ids) {
				var lots = store.FindUser(id)?["friend_lots"] as JsonObject ?? new JsonObject();
				stats[id.ToString()] = new JsonObject { ["user_id"] = id, ["friend_lot_num"] = lots.Sum(kv => Int(kv.Value)) };
				var row = new JsonObject();
				foreach (int other in ids.Where(o => o != id))
					row[other.ToString()] = new JsonObject { ["user_id"] = id, ["target_id"] = other, ["friend_lot_num"] = Int(lots[other.ToString()]) };
				relations[id.ToString()] = row;
			}
			return new JsonObject { ["friend_stats"] = stats, ["relations"] = relations };
		}

		/// <summary>
		/// A present is received once and kept read: one holding a draw ({"lot": kind, "num": n}) is drawn for free; one
		/// holding fangs ({"cards": …}, which the client draws from the box) gives its fangs; any other (emerald, gold,
		/// scale, stack items, opened in the box) is credited and answered as a PresentCommandResult.
		/// </summary>
		JsonNode ReadAndDraw(JsonObject u, int id)
		{
			var present = ((JsonArray)u["presents"]).FirstOrDefault(x => Int(x["id"]) == id);
			var action = present?["action"];
			if (present == null || present["read"].GetValue<bool>())
				throw new ApiError(400, "present " + id + " is not there to receive");
			present["read"] = true;
			if (action["lot"] == null && action["cards"] == null) return Grant(u, action);
			if (action["lot"] == null) return new JsonObject { ["fangs"] = Grant(u, action)["fangs"].DeepClone() };
			string lot = Str(action["lot"]);
			var fangs = Enumerable.Range(0, Int(action["num"], 1)).Select(_ => DrawOne(u, lot).DeepClone()).ToArray();
			return new JsonObject { ["fangs"] = new JsonArray(fangs) };
		}

		JsonObject Dungeon(int id)
		{
			return Template("dungeons", id) ?? throw new ApiError(400, "no dungeon " + id);
		}

		/// <summary>A run of a dungeon of the masters: its stamina is paid, and its fangs to drop are handed to the client.</summary>
		JsonNode GameStart(JsonObject u, int dungeonId)
		{
			var dungeon = Dungeon(dungeonId);
			int cost = Int(dungeon["stamina"]);
			int stamina = StaminaNow(u);
			if (stamina < cost) throw new ApiError(400, "not enough stamina");
			SetStamina(u, stamina - cost);
			var o = Pick(u, "stamina", "last_stamina_changed_at");
			o["now"] = Now();
			o["drop_fangs"] = dungeon["drop_fangs"]?.DeepClone() ?? new JsonArray();
			string uuid = Guid.NewGuid().ToString();
			u["dungeon_start_uuid"] = uuid;
			o["dungeon_start_uuid"] = uuid;
			return o;
		}

		/// <summary>
		/// The end of the run started by game/start (its uuid): the gold and experience picked up and the fangs won (the
		/// drops the player struck down, as the client sends them) are kept; a clear adds the dungeon's exp, gold and scale
		/// from the masters, the first clear of a dungeon its emerald, and a clear of the newest open dungeon of a normal
		/// area opens the next one (the area's next dungeon, or the next area's first). The home level follows the exp by
		/// the home_levels table, and a new level refills the stamina to its new maximum, as the client does. A run in a
		/// hell area (its kind holds "HELL") counts its souls (the gold counter there) in the trophy.
		/// </summary>
		JsonNode GameEnd(JsonObject u, JsonObject p)
		{
			string uuid = Str(p["dungeon_start_uuid"]);
			if (string.IsNullOrEmpty(uuid) || uuid != Str(u["dungeon_start_uuid"]))
				return new JsonObject { ["result"] = "invalid", ["message"] = "このダンジョンの記録がありません。" };
			int dungeonId = Int(p["dungeon_id"]);
			var reward = Dungeon(dungeonId);
			u["dungeon_start_uuid"] = null;
			bool clear = p["clear"]?.GetValue<bool>() == true;
			var cleared = (JsonArray)u["cleared_dungeons"];
			bool first = clear && !cleared.Any(d => Int(d) == dungeonId);
			if (first) cleared.Add(dungeonId);
			var o = new JsonObject { ["result"] = "success", ["exp_before"] = Int(u["exp"]), ["gold_before"] = Int(u["gold"]), ["scale_before"] = Int(u["scale"]) };
			int oldLevel = Int(u["home_level"]);
			u["gold"] = Int(u["gold"]) + Int(p["gold"]) + (clear ? Int(reward["gold"]) : 0);
			u["scale"] = Int(u["scale"]) + (clear ? Int(reward["scale"]) : 0);
			u["exp"] = Int(u["exp"]) + Int(p["exp"]) + (clear ? Int(reward["exp"]) : 0);
			int emerald = first ? Int(M["first_clear_emerald"]) : 0;
			u["emerald"] = Int(u["emerald"]) + emerald;
			var fangs = new JsonArray();
			foreach (var drop in p["fangs"] as JsonArray ?? new JsonArray()) {
				int card = Int(drop["enemy_id"]);	// the enemy's card_id: the fang it dropped, as the client keeps it
				if (Template("fang_templates", card) == null) throw new ApiError(400, "no fang template " + card);
				var fang = store.AddFang(u, card);
				foreach (var k in new[] { "level", "plus_hp", "plus_attack", "plus_defense" }) fang[k] = Int(drop[k], k == "level" ? 1 : 0);
				fangs.Add(fang.DeepClone());
			}
			var levels = ((JsonArray)M["home_levels"]).Where(l => Int(l["level"]) >= oldLevel && Int(l["exp_total"]) <= Int(u["exp"])).ToList();
			var now = levels.Last();
			foreach (var k in new[] { "cost_max", "stamina_max", "next_exp_total" }) u[k] = Int(now[k]);
			u["home_level"] = Int(now["level"]);
			u["home_image_base"] = Int(now["image_base"]);
			u["cur_exp_total"] = Int(now["exp_total"]);
			if (Int(now["level"]) != oldLevel && StaminaNow(u) <= Int(u["stamina_max"])) SetStamina(u, Int(u["stamina_max"]));
			bool opened = clear && Str(reward["kind"]) == "NORMAL" && Int(reward["area_no"]) == Int(u["area_no"]) && Int(reward["dungeon_no"]) == Int(u["dungeon_no"]);
			if (opened && Table("dungeons").Any(d => Int(d["area_no"]) == Int(u["area_no"]) && Int(d["dungeon_no"]) == Int(u["dungeon_no"]) + 1)) {
				u["dungeon_no"] = Int(u["dungeon_no"]) + 1;
			} else if (opened) {
				u["area_no"] = Int(u["area_no"]) + 1;
				u["dungeon_no"] = 0;
			}
			if (Str(reward["kind"]).Contains("HELL")) {
				var helheim = u["trophy"]["helheim"];
				helheim["num_clear"] = Int(helheim["num_clear"]) + (clear ? 1 : 0);
				helheim["max_soul"] = Math.Max(Int(helheim["max_soul"]), Int(p["gold"]));
				helheim["total_soul"] = Int(helheim["total_soul"]) + Int(p["gold"]);
			}
			o["exp_total"] = Int(u["exp"]);
			o["gold"] = Int(u["gold"]);
			o["scale"] = Int(u["scale"]);
			o["emerald"] = Int(u["emerald"]);
			o["reward_emerald"] = emerald;
			o["dungeon_clear_present"] = first;
			o["new_dungeon"] = opened;
			o["fangs"] = fangs;
			o["home_level_history"] = new JsonArray(levels.Select(l => l.DeepClone()).ToArray());
			o["dungeon_no"] = Int(u["dungeon_no"]);
			o["area_no"] = Int(u["area_no"]);
			return o;
		}

		JsonNode SerialCode(JsonObject u, string code)
		{
			var serial = M["serial_codes"][code];
			var used = (JsonArray)u["serial_codes_used"];
			if (serial == null || used.Any(c => Str(c) == code))
				return new JsonObject { ["result"] = "not_found", ["message"] = "このシリアルコードは使えません。" };
			used.Add(code);
			GivePresent(u, serial["action"], Str(serial["message"]));
			return new JsonObject { ["result"] = "success", ["message"] = Str(serial["message"]) };
		}

		JsonNode UnlockArea(JsonObject u, int areaId)
		{
			var area = M["areas"][areaId.ToString()] ?? throw new ApiError(400, "area " + areaId + " has no lock");
			AddStackItem(u, Int(area["stack_item_id"]), -1);
			((JsonArray)u["unlocked_areas"]).Add(areaId);
			return Success();
		}

		JsonNode Sell(JsonObject u, int[] ids)
		{
			foreach (int id in ids) {
				var fang = Fang(u, id);
				if (fang["protected"]?.GetValue<bool>() == true) throw new ApiError(400, "fang " + id + " is protected");
				u["gold"] = Int(u["gold"]) + Int(Template("fang_templates", Int(fang["card_id"]))?["gold"]);
				((JsonArray)u["fangs"]).Remove(fang);
			}
			return new JsonObject { ["ids"] = new JsonArray(ids.Select(i => (JsonNode)i).ToArray()), ["gold"] = Int(u["gold"]) };
		}

		JsonArray Table(string name) { return (JsonArray)M["tables"][name]; }

		JsonObject FangTemplate(JsonNode fang)
		{
			return Table("fang_templates").OfType<JsonObject>().FirstOrDefault(t => Int(t["id"]) == Int(fang["card_id"]))
				?? throw new ApiError(400, "no fang template " + Int(fang["card_id"]));
		}

		/// <summary>
		/// Feeds the fangs into base as the merge screen reckons it: each feed gives its level times its plus_exp, half again
		/// on the base's property, and the merge's success rate (1, or a great 1.5 or super 2 by their percent in
		/// server.json, doubled while the settings' merge bonus runs) multiplies the sum; the base levels up by the level
		/// table (capped at its max level and 5 a limit break). The feeds' plus values add to the base's (33 at most), and
		/// the cost is 50 gold a feed at the base's level and the plus values' cost. The skill gains each feed's skill exp
		/// (10 for the same skill, else its plus_skill_exp, twice on the same property) and levels up by the skill's table;
		/// a rise is the skill success. A feed of the base's own card given to a base at its max level with a limit break
		/// left (its template's limit_break_type) breaks its limit first: limit_break_count goes up, and each feed that is a
		/// jewel (limit_break_item 2) adds its soul (pskill_id) to custom_soul_ids. With pskillIdx it takes the first feed's
		/// soul instead, for server.json's replace_jewel_gold and one replace_jewel_item. Only a merge of the user's own
		/// fangs is kept and costs gold.
		/// </summary>
		JsonNode Merge(JsonObject u, JsonObject fang, int[] feedIds, int pskillIdx, bool keep)
		{
			var feeds = feedIds.Select(id => keep ? Fang(u, id) : FindFang(u, id) ?? NewFang(id, Int(fang["card_id"]))).ToList();
			if (feeds.Count == 0) throw new ApiError(400, "no feeds");
			var template = FangTemplate(fang);
			int cost = Int(M["merge_gold"]) * Int(fang["level"]) * feeds.Count;
			double rate = 1;
			bool skillUp = false;
			if (pskillIdx >= 0) {
				if (keep) {
					Pay(u, "gold", Int(M["replace_jewel_gold"]));
					AddStackItem(u, Int(M["replace_jewel_item"]), -1);
				}
				var souls = (JsonArray)fang["custom_soul_ids"];
				while (souls.Count <= pskillIdx) souls.Add(0);
				souls[pskillIdx] = Int(FangTemplate(feeds[0])["pskill_id"]);
			} else {
				int breaks = Int(fang["limit_break_count"]);
				if (Int(fang["level"]) >= Int(template["max_level"]) + 5 * breaks && breaks < ((JsonArray)template["limit_break_type"]).Count
					&& feeds.Any(f => Int(f["card_id"]) == Int(fang["card_id"]))) {
					fang["limit_break_count"] = breaks + 1;
					foreach (var f in feeds.Where(f => Int(FangTemplate(f)["limit_break_item"]) == 2))
						((JsonArray)fang["custom_soul_ids"]).Add(Int(FangTemplate(f)["pskill_id"]));
				}
				rate = SuccessRate();
				int gain = feeds.Sum(f => (int)(Int(f["level"]) * Int(FangTemplate(f)["plus_exp"]) * (Str(FangTemplate(f)["property"]) == Str(template["property"]) ? 1.5 : 1)));
				int exp = Int(fang["exp"]) + (int)(gain * rate);
				int max = Int(template["max_level"]) + 5 * Int(fang["limit_break_count"]);
				var levels = Table("monster_levels");
				int level = Int(fang["level"]);
				while (level < max && level + 1 < levels.Count && Int(levels[level + 1]["exp_total"]) <= exp) level++;
				var plus = new[] { "plus_hp", "plus_attack", "plus_defense" }.ToDictionary(k => k, k => Int(fang[k]));
				if (feeds.Any(f => plus.Keys.Any(k => Int(f[k]) > 0))) {
					foreach (var k in plus.Keys.ToList()) plus[k] = Math.Min(plus[k] + feeds.Sum(f => Int(f[k])), 33);
					cost += plus.Values.Sum() * Int(M["settings"]["merge_plus_cost"]);
				}
				var skill = Template("skills", Int(template["skill_id"]));
				int skillLevel = Int(fang["skill_level"], 1), skillExp = Int(fang["skill_exp"]) + feeds.Sum(f => MergeSkillExp(template, FangTemplate(f), skill));
				while (skill != null && skillLevel < Int(skill["level_max"]) && skillExp >= SkillExpMax(skill, skillLevel)) skillExp -= SkillExpMax(skill, skillLevel++);
				skillUp = skillLevel > Int(fang["skill_level"], 1);
				if (keep) Pay(u, "gold", cost);
				fang["exp"] = exp;
				fang["level"] = level;
				foreach (var kv in plus) fang[kv.Key] = kv.Value;
				fang["skill_level"] = skillLevel;
				fang["skill_exp"] = skillExp;
			}
			if (keep) foreach (var f in feeds) ((JsonArray)u["fangs"]).Remove(f);
			var o = new JsonObject {
				["fang"] = fang.DeepClone(), ["gold_after"] = Int(u["gold"]), ["success_rate"] = rate, ["is_skill_success"] = skillUp,
				["merge_ids"] = new JsonArray(feedIds.Select(i => (JsonNode)i).ToArray()),
			};
			return o;
		}

		double SuccessRate()
		{
			var settings = M["settings"];
			int times = Time(settings["merge_bonus_enabled_at"]) <= DateTimeOffset.Now && Time(settings["merge_bonus_disabled_at"]) > DateTimeOffset.Now ? 2 : 1;
			int roll = store.Random(100);
			foreach (var success in (JsonArray)M["merge_success"]) {
				roll -= Int(success["percent"]) * times;
				if (roll < 0) return success["rate"].GetValue<double>();
			}
			return 1;
		}

		// the skill exp a feed gives the base (MonsterFang.GetMergeSkillExp)
		int MergeSkillExp(JsonObject baseTemplate, JsonObject feedTemplate, JsonObject skill)
		{
			if (skill != null && Int(feedTemplate["skill_id"]) == Int(baseTemplate["skill_id"])) return 10;
			if (Int(feedTemplate["plus_skill_exp"]) <= 0 || Int(feedTemplate["plus_skill_rarity"]) != 0 && Int(feedTemplate["plus_skill_rarity"]) < Int(baseTemplate["rarity"])) return 0;
			bool same = Str(feedTemplate["property"]) == Str(baseTemplate["property"]) && baseTemplate["no_plus_skill_property_bonus"]?.GetValue<bool>() != true;
			return Int(feedTemplate["plus_skill_exp"]) * (same ? 2 : 1);
		}

		// the skill exp from a level to the next (Skill.GetExpMax)
		static int SkillExpMax(JsonObject skill, int level)
		{
			return Int(skill["skill_level_rate"]) * 10 / Math.Max(1, Int(skill["base_turn"]) - (level - 1) - Int(skill["skill_level_rate2"]));
		}

		JsonObject PvpUser(string name, int userId, IEnumerable<JsonNode> fangs, JsonNode pvp)
		{
			return new JsonObject {
				["user_id"] = userId, ["name"] = name, ["fangs"] = new JsonArray(fangs.Select(f => f.DeepClone()).ToArray()),
				["grade"] = Int(pvp["grade"], 1), ["point"] = Int(pvp["point"]),
			};
		}

		int Power(JsonObject side) { return side["fangs"].AsArray().Sum(f => Int(f["level"]) * 10 + Int(FangTemplate(f)["rarity"])); }

		/// <summary>
		/// A fight against a dummy (the debug pair, or one drawn from the dummies): the side with more levels and rarity
		/// wins; the user's points move by pvp_point, and its grade rises or falls at the grade's promote/depromote points.
		/// </summary>
		JsonNode PvpBattle(JsonObject u, JsonObject p)
		{
			var dummies = ((JsonArray)M["pvp_dummies"]).OfType<JsonObject>().ToList();
			var pick = Ids(p["debug_dummy_ids"]);
			var sides = new List<JsonObject>();
			var pvp = u["pvp"];
			if (pick.Length >= 2) {
				foreach (int id in pick.Take(2)) {
					var d = dummies.First(x => Int(x["id"]) == id);
					sides.Add(PvpUser(Str(d["name"]), -id, ((JsonArray)d["fangs"]).Select(c => (JsonNode)NewFang(0, Int(c))), d));
				}
			} else {
				int dp = DpNow(u);
				if (dp < 1) throw new ApiError(400, "not enough dp");
				SetDp(u, dp - 1);
				pvp["current_party"] = Int(p["current_party"], Int(pvp["current_party"]));
				var party = ((JsonArray)pvp["parties"])[Int(pvp["current_party"])].AsArray().Select(x => Int(x)).Where(x => x != 0);
				sides.Add(PvpUser(Str(u["name"]), Int(u["id"]), party.Select(id => (JsonNode)FindFang(u, id)).Where(f => f != null), pvp));
				var d = dummies[store.Random(dummies.Count)];
				sides.Add(PvpUser(Str(d["name"]), -Int(d["id"]), ((JsonArray)d["fangs"]).Select(c => (JsonNode)NewFang(0, Int(c))), d));
			}
			int winner = Power(sides[0]) >= Power(sides[1]) ? 0 : 1;
			var grades = Table("pvp_grades");
			bool firstPromote = false;
			foreach (var (side, i) in sides.Select((s, i) => (s, i))) {
				int point = Int(side["point"]) + (i == winner ? 1 : -1) * Int(M["pvp_point"]);
				int grade = Int(side["grade"]);
				if (grade + 1 < grades.Count && point >= Int(grades[grade]["promote_point"])) { grade++; point = 0; }
				else if (grade > 1 && point < Int(grades[grade]["depromote_point"])) { grade--; point = 0; }
				side["point_after"] = Math.Max(0, point);
				side["grade_after"] = grade;
				side["fangs_after"] = side["fangs"].DeepClone();
				if (i == 0 && pick.Length < 2) {
					firstPromote = grade > Int(pvp["best_grade"]);
					pvp["point"] = Math.Max(0, point);
					pvp["grade"] = grade;
					pvp["best_grade"] = Math.Max(grade, Int(pvp["best_grade"]));
				}
			}
			var histories = (JsonArray)u["pvp_histories"];
			var history = new JsonObject {
				["id"] = histories.Count + 1, ["winner"] = winner, ["created_at"] = Now(),
				["data"] = new JsonObject { ["version"] = 1, ["is_first_promote"] = firstPromote, ["users"] = new JsonArray(sides.ToArray()) },
			};
			if (pick.Length < 2) histories.Add(history.DeepClone());
			return new JsonObject { ["history"] = history };
		}

		JsonNode BuyShopItem(JsonObject u, string id)
		{
			var item = Table("emerald_shop_items").FirstOrDefault(i => Str(i["id"]) == id) ?? throw new ApiError(400, "no shop item " + id);
			if (Int(u["home_level"]) < Int(item["require_home_level"])) throw new ApiError(400, "home level too low");
			Pay(u, "emerald", Int(item["price"]));
			return new JsonObject { ["present_result"] = Grant(u, item["action"]) };
		}
	}
}
