/*
 * Applies a dungeon-clear response to the player's stored state and builds the summary for the
 * result screen. A non-success response opens an error dialog instead, and closing it sends the
 * player back to the home scene. On success, each section follows the same pattern. It reads a
 * before value, writes the response's after value into UserData, and stores both values and their
 * difference in the ResultData singleton. Next, house level, stamina and dungeon progress are
 * taken from the last home-level entry, preferences are flushed and analytics events are sent.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using RogueLib;
using SLua;


using PellevoLib.CS;

using JsonValue = System.Collections.Generic.Dictionary<string, object>;
using JsonArray = System.Collections.Generic.IList<System.Collections.Generic.Dictionary<string, object>>;
using Newtonsoft.Json.Linq;
using System.Linq;
using FiveRocksUnity;

public partial class GameManager : MonoSingleton<GameManager>{
	private sealed partial class wu {
		internal void OnClearResult(JToken result) {
			// A missing "result" key defaults to "success", so only an explicit other value takes
			// the error path. That early return leaves UserData and ResultData untouched.
			if (JsonExtension.GetOrDefault<string>(result, "result", "success") != "success") {
				CommonDialog.Instance.Open("エラー", (string)result["message"], new Action<int>(OnErrorDialogClosed), "閉じる");
				return;
			}
			// Cleared only on the success path; the error path returns before reaching it.
			fqj.isRequest = false;
			int dungeonId = PellevoLib.CS.PlayerPrefs.GetInt("dungeon_id", 0);
			// The key is built from the dungeon id read just above, so id 12 writes
			// "dungeon_info_12".
			PellevoLib.CS.PlayerPrefs.SetInt("dungeon_info_" + dungeonId, 3);
			int areaId = StageDataManager.Instance.dungeonDataDict[dungeonId].area.areaId;
			int dungeonIndex = StageDataManager.Instance.dungeonDataDict[dungeonId].dungeonNo;

			ResultData resultData = PellevoLib.CS.Singleton<ResultData>.Instance;
			// Only the result list is cleared, so the result screen shows just this clear's fangs.
			// The same objects are also appended to the player's collection, which is not cleared.
			resultData.Fangs.Clear();
			UserData userData = PellevoLib.CS.Singleton<UserData>.Instance;
			foreach (JToken fangJson in result["fangs"]) {
				MonsterFang fang = JsonUtil.Deserialize<MonsterFang>(fangJson);
				userData.Fangs.Add(fang);
				resultData.Fangs.Add(fang);
			}
			resultData.RewardEmerald = (int)result["reward_emerald"];
			// The emerald balance is taken from the response only when the reward is positive;
			// otherwise the local balance is kept.
			if (resultData.RewardEmerald > 0) {
				userData.Emerald = (int)result["emerald"];
			}

			//経験値
			resultData.ExpBefore = JsonExtension.GetOrDefault<int>(result, "exp_before", userData.Exp);
			// Without "exp_before", the before value falls back to the local Exp, read before this
			// line overwrites it. For example, local 50 and exp_total 80 give Exp 30.
			resultData.ExpAfter = userData.Exp = (int)result["exp_total"];
			resultData.Exp = resultData.ExpAfter - resultData.ExpBefore;

			//ゴールド
			resultData.GoldBefore = JsonExtension.GetOrDefault<int>(result, "gold_before", userData.Gold);
			resultData.GoldAfter = userData.Gold = (int)result["gold"];
			resultData.ItemGold = item_gold;
			// Gold from items picked up in the dungeon is subtracted, so Gold holds only the clear
			// reward: before 1000, after 1500 and item gold 200 give 300.
			resultData.Gold = resultData.GoldAfter - resultData.GoldBefore - resultData.ItemGold;

			//スケール
			resultData.ScaleBefore = JsonExtension.GetOrDefault<int>(result, "scale_before", userData.Scale);
			resultData.ScaleAfter = userData.Scale = (int)result["scale"];
			resultData.Scale = resultData.ScaleAfter - resultData.ScaleBefore;

			resultData.DungeonClearPresent = (bool)result["dungeon_clear_present"];

			//スタックアイテム
			resultData.StackItemId = JsonExtension.GetOrDefault<int>(result, "reward_stack_item_id", 0);
			Dictionary<int, int> dropStackItems = JsonUtil.Deserialize<Dictionary<int, int>>(JsonExtension.GetOrDefault<JObject>(result, "drop_stack_items", new JObject()));
			List<UserData.StackItem> stackItems = JsonUtil.Deserialize<List<UserData.StackItem>>(JsonExtension.GetOrDefault<JArray>(result, "stack_items", new JArray()));
			// The before and after counts look up the same reward id, so their difference includes
			// the stack-item updates applied below. When the id is 0, no update runs and the
			// reward and drop counts stay 0.
			resultData.StackItemBefore = userData.FindStackItemById(resultData.StackItemId).Num;
			resultData.StackItemRewardNum = 0;
			resultData.StackItemDropNum = 0;
			if (resultData.StackItemId != 0) {
				foreach (UserData.StackItem stackItem in stackItems) {
					userData.UpdateStackItem(stackItem);
				}
				resultData.StackItemRewardNum = JsonExtension.GetOrDefault<int>(result, "reward_stack_item_num", 0);
				if (dropStackItems.ContainsKey(resultData.StackItemId)) {
					resultData.StackItemDropNum = dropStackItems[resultData.StackItemId];
				} else {
					resultData.StackItemDropNum = 0;
				}
			}
			resultData.StackItemAfter = userData.FindStackItemById(resultData.StackItemId).Num;

			//ミッション
			resultData.AchievedMissions = null;
			// Every achieved mission is applied to UserData, but the result screen keeps only the
			// last one. It stays null when the key is missing or the array is empty.
			if (result["achieved_missions"] != null) {
				UserData.Mission[] missions = JsonUtil.Deserialize<UserData.Mission[]>(result["achieved_missions"]);
				foreach (UserData.Mission mission in missions) {
					userData.AchieveMission(mission);
				}
				if (missions.Length > 0) {
					resultData.AchievedMissions = missions[missions.Length - 1];
				}
			}

			//ホームレベル
			resultData.HomeLevelHistory = JsonUtil.Deserialize<List<ResultData.HomeLevel>>(result["home_level_history"]);
			// This comparison runs before HouseImage is overwritten from the same last entry
			// further down. The flag is therefore set only when the image base rises.
			if (resultData.HomeLevelHistory.Last().ImageBase > userData.HouseImage) {
				PellevoLib.CS.PlayerPrefs.SetBool("is_house_change", true);
			}
			// NewDungeon here still holds the value from before this clear. It is replaced from
			// the response further down, and the analytics check below reads the new value.
			if (userData.NewDungeon) {
				resultData.PlacementNames = new string[]{ "Clear" + fqj.dungeonNo, "Clear" };
			} else {
				resultData.PlacementNames = new string[]{ "Result" + fqj.dungeonNo, "Result" };
			}
			PellevoLib.CS.PlayerPrefs.Flush();

			// Captured before HouseLevel is overwritten, so a level change can be detected for the
			// stamina refill.
			int prevHouseLevel = userData.HouseLevel;
			resultData.DungeonId = fqj.dungeonNo;
			userData.DungeonNo = (int)result["dungeon_no"];
			userData.AreaNo = (int)result["area_no"];
			userData.NewDungeon = (bool)result["new_dungeon"];
			ResultData.HomeLevel homeLevel = resultData.HomeLevelHistory.Last();
			userData.HouseLevel = homeLevel.Level;
			userData.HouseImage = homeLevel.ImageBase;
			userData.CostMax = homeLevel.CostMax;
			userData.StaminaMax = homeLevel.StaminaMax;
			userData.NextExpTotal = homeLevel.NextExpTotal;
			userData.CurExpTotal = homeLevel.ExpTotal;
			// Stamina is refilled to the new maximum only when the house level changed and current
			// stamina does not already exceed that maximum.
			if (prevHouseLevel != userData.HouseLevel && userData.StaminaNow <= userData.StaminaMax) {
				userData.Stamina = userData.StaminaMax;
			}

			//計測
			if (userData.NewDungeon) {
				FiveRocks.TrackEvent("dungeon", "new", (userData.AreaNo + 1).ToString(), (userData.DungeonNo + 1).ToString(), 1);
			}
			FiveRocksHelper.Fang(userData.Fangs.Count);
			FiveRocksHelper.Emerald(userData.Emerald);
			FiveRocksHelper.Gold(userData.Gold);
			FiveRocksHelper.Scale(userData.Scale);
			// The fang list is parsed a second time only to read each card id, and one pair of
			// events is sent per fang.
			foreach (JToken fangJson in result["fangs"]) {
				int cardId = JsonUtil.Deserialize<MonsterFang>(fangJson).CardId;
				FiveRocks.TrackEvent("fang", "clear_dungeon", cardId.ToString(), areaId.ToString(), 1);
				FiveRocks.TrackEvent("fang", "dropid_dungeon", areaId.ToString(), (dungeonIndex + 1).ToString(), cardId);
			}
			if (resultData.Gold > 0) {
				FiveRocks.TrackEvent("gold", "clear_dungeon", areaId.ToString(), (dungeonIndex + 1).ToString(), resultData.Gold);
			}
			if (resultData.ItemGold > 0) {
				FiveRocks.TrackEvent("gold", "item_dungeon", areaId.ToString(), (dungeonIndex + 1).ToString(), resultData.ItemGold);
			}
			if (resultData.RewardEmerald > 0) {
				FiveRocks.TrackEvent("emerald", "clear_dungeon", areaId.ToString(), (dungeonIndex + 1).ToString(), resultData.RewardEmerald);
			}
			FiveRocks.TrackEvent("dungeon", "experience", areaId.ToString(), (dungeonIndex + 1).ToString(), resultData.Exp);
			FiveRocks.TrackEvent("dungeon", "clear", areaId.ToString(), (dungeonIndex + 1).ToString(), 1);
		}

		/// <summary>
		/// Sound, engine state and time scale are reset before the scene-change object is activated
		/// and the home scene load starts.
		/// </summary>
		internal void OnErrorDialogClosed(int index) {
			SoundManager.StopBGM(0);
			RogueEngine.Instance.StateDelete();
			fqj.SetTimeScale(MOVE_PLAYER_MODE.RESET);
			fqj.changeScene.gameObject.SetActive(true);
			fqj.changeScene.StartLoadScene("02_Home", true);
		}
	}

	private enum MOVE_PLAYER_MODE
	{
		NONE = 0,
		RESET = 1,
		STOP = 2,
		SHORT = 3,
		LONG = 4,
		AUTO = 5,
	}
}
