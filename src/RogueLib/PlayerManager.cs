/*
 * Handles the player's side of a turn-based dungeon: picking up gold, arrows and items from the
 * map, moving bag entries to the floor, to an enemy or into a throw, and resetting player state at
 * stage start, state load and continue. One PlayerManager stores itself in a static instance when
 * constructed and owns a PlayerClass whose fixed-size bag array is addressed by 1-based item
 * numbers, where an excelId of 0 marks an empty slot. The pickup and drop helpers change the bag,
 * MapManager's item dictionary and its grid together, then queue message, sound and notification
 * commands through Helper. Generate or GenerateFromStateLoad set the flags that turnFirst reads
 * afterwards.
 */
namespace RogueLib
{
	using System;
	using RogueLib.COMMAND;

	public partial class PlayerManager
	{
		/// <summary>
		/// Set by the constructor, so Instance returns whichever PlayerManager was built last;
		/// before any is built it is null.
		/// </summary>
		static PlayerManager instance;

		public PlayerClass playerClass;

		/// <summary>
		/// Only index 0 is written in this file: Generate and GenerateFromStateLoad clear it to 0
		/// at stage start.
		/// </summary>
		private int[] commandParams = new int[4];

		private bool beforeTurnStartFlag = true;
		
		/// <summary>
		/// When this is true, Generate clears it and returns at once, so the stage-start reset is
		/// skipped exactly once.
		/// </summary>
		private bool isGanaratedFlag;
		private bool isResetInputWaitFlag;
		
		[UnityEngine.HideInInspector]
		public bool isEventWaltFlag;
		[UnityEngine.HideInInspector]
		public bool isSendDeadCommandFlag;
		
		/// <summary>
		/// True only after GenerateFromStateLoad; turnFirst reads it to keep the loaded turn
		/// counter instead of zeroing it.
		/// </summary>
		private bool isStateLoadFlag;

		private bool isOnStartRoomFlag;
		
		private bool isRequiredReroute;

		private bool isPassTillNextTurnFlag;

		public bool isHellHeim = false;

		/// <summary>
		/// Holds the table returned by calcStatusByFangSkill(true) in Reset.
		/// </summary>
		private System.Collections.Generic.List<SkillSoulInvokeTableData> skillSoulInvokeTableData = new System.Collections.Generic.List<SkillSoulInvokeTableData>();

		public PlayerManager()
		{
			instance = this;
			
			playerClass = new PlayerClass();

			// Field initializers run before the constructor body, so gridData is already allocated
			// here; this loop fills every cell of the MAX_WIDTH by MAX_HEIGHT grid with its own
			// GridData object.
			for(int y = 0; y < MAP.CONST.MAX_HEIGHT; ++y)
			{
				for(int x = 0; x < MAP.CONST.MAX_WIDTH; ++x)
				{
					gridData[x, y] = new RogueLib.Algorithm.AStar.GridData();
				}
			}
		}

		public static PlayerManager Instance
		{
			get { return instance; }
		}

		public PlayerClass FindCharacterClass()
		{
			return playerClass;
		}
		
		/// <summary>
		/// Indexed [x, y], matching the order of mapArray lookups elsewhere in this class.
		/// </summary>
		RogueLib.Algorithm.AStar.GridData[,] gridData = new RogueLib.Algorithm.AStar.GridData[MAP.CONST.MAX_WIDTH, MAP.CONST.MAX_HEIGHT];
		PathFinder RoutePath = new PathFinder();

		public static bool isPlayerBagFree()
		{
			return true;
		}

		/// <summary>
		/// Adds a gold pile's stackCount to the player, boosted only on its first pickup, and
		/// removes it from the map when accepted; returns false if nothing was added and
		/// alwaysPickup is off, leaving the pile in place.
		/// </summary>
		private bool pickupGold(
			int itemNo,
			RogueLib.MAP.ITEM.DATA mapItemData,
			ExcelItems.Item excelItemData,
			bool mapUpdate = true,
			bool alwaysPickup = false
			)
		{
			var mapManager = MapManager.Instance;
			var gold = mapItemData.stackCount;

			// The boost is applied only while IsPickuped is false, so gold that has already been
			// held once is added at face value.
			if(!mapItemData.IsPickuped)
			{
				// 拾得金額増加状態。
				if(playerClass.adjust.getGold > 0)
				{
					// Each equipped fang whose passive skill is a STATUS skill with param UPGOLD,
					// or BurstParam when the fang is bursted, has its soul-invoke effect queued;
					// the percent bonus itself is added only once, before this loop.
					gold += Calculation.CalcPercent(gold, playerClass.adjust.getGold);

					foreach(var f in playerClass.equippedFangs)
					{
						if(f != null && f.fang != null && f.fang.PSkill != null
							&& f.fang.PSkill.Type == "STATUS")
						{
							var param = f.fang.PSkill.Param;

							if(f.bursted)
							{
								param = f.fang.PSkill.BurstParam;
							}

							if(param == "UPGOLD")
							{
								soulInvoke(f.fang.Name, f.fang.PSkill.Name);
							}
						}
					}
				}

				{
					// 拾得金額増加。
					var addPow = 1.0f;

					// Each on_pick_gold passive adds pow percent to a shared multiplier. Example:
					// pow 10 and 5 give addPow 1.15, so 200 gold at goldRate 1.0 becomes (int)(200
					// * 1.0 * 1.15) = 230, with the cast dropping any fraction.
					foreach(var pr in CollectPassiveSkills("on_pick_gold"))
					{
						addPow += pr.Special.pow / 100f;
						soulInvoke(pr.Fang.Name, pr.PSkill.Name);
					}

					gold = (int)(gold * playerClass.goldRate * addPow);
				}
			}
			
			var addGold = playerClass.AddGold(gold);
			
			// When AddGold accepts nothing, the pile stays on the map; message P176 is queued only
			// if the pile had a nonzero amount.
			if( ! alwaysPickup && addGold == 0)
			{
				if( gold != 0 )
				{
					Helper.Add("P176");
				}
				
				return false;
			}
			
			// The dictionary entry is removed even when mapUpdate is false; only the grid cell
			// under the player is left untouched in that case.
			mapManager.itemDict.Remove(itemNo);
			
			if( mapUpdate )
			{
				mapManager.clearItem(playerClass.position.x, playerClass.position.y);
			}
			
			Helper.AddSE("getCoin");

			// The final, boosted amount goes into both the message arguments and dataYml.
			var data = new global::RogueLib.COMMAND.DATA( "P22", "{\"0\":\"" + gold + "\"}");
			data.dataYml = "{\"0\":\"" + gold + "\"}";
			data.FromDirection(playerClass.position, playerClass.direction);

			Helper.Add(data);

			Helper.Add(RogueLib.COMMAND.ACTION.NOTIFICATION, "S13");

			return true;
		}

		/// <summary>
		/// Arrows are all-or-nothing against a cap of 99: with 95 held and a stack of 10, 105 &gt;
		/// 99, so P59 is queued and none are taken.
		/// </summary>
		private bool pickupArrow(
			int itemNo,
			RogueLib.MAP.ITEM.DATA mapItemData,
			ExcelItems.Item excelItemData,
			bool mapUpdate = true
			)
		{
			var mapManager = MapManager.Instance;

			if(playerClass.arrow + mapItemData.stackCount > 99)
			{
				var cmdData = new RogueLib.COMMAND.DATA("P59", "{\"0\":\"" + excelItemData.name + "\"}");
				cmdData.FromDirection(playerClass.position, playerClass.direction);
				Helper.Add(cmdData);
				
				return false;
			}
			
			playerClass.AddArrow(mapItemData.stackCount);

			if( mapUpdate )
			{
				// With mapUpdate on, an itemNo of -1 or lower means the arrows came from no map
				// entry, so neither the dictionary nor the grid is touched.
				if(itemNo > -1)
				{
					mapManager.itemDict.Remove(itemNo);
					mapManager.clearItem(playerClass.position.x, playerClass.position.y);
				}
			}
			else
			{
				mapManager.itemDict.Remove(itemNo);
			}
			
			Helper.AddSE("getItem");
			
			var data = new RogueLib.COMMAND.DATA("P102", "{\"0\":\"" + mapItemData.stackCount + "\"}");
			data.FromDirection(playerClass.position, playerClass.direction);

			Helper.Add(data);

			return true;
		}
		
		/*!
		 * @brief	アイテムを拾得します。
		 */
		private void pickupItem(
			int itemNo,
			RogueLib.MAP.ITEM.DATA mapItemData,
			ExcelItems.Item excelItemData,
			bool mapUpdate = true
			)
		{
			var excelDataManager = ExcelDataManager.Instance;
			var mapManager = MapManager.Instance;
			var pickupNotificate = false;

			var pickUpStackCount = mapItemData.stackCount;
			
			// Non-stacking items have stackCount 0 on the map, so they count as a single unit.
			if( pickUpStackCount < 1 )
			{
				pickUpStackCount = 1;
			}
			
			// The loop does not stop at the first match: any overflow left in pickUpStackCount is
			// offered to each later matching slot that is not full.
			for(var i = 0; i < PLAYER.CONST.MAX_BAGSIZE; ++i)
			{
				{
					if( playerClass.bag[i].excelId == excelItemData.id )
					{
						// Items with margeCount of 0 or less never merge and always go to the
						// new-slot path below.
						if( excelItemData.margeCount > 0 )
						{
							if( playerClass.bag[i].stackCount < excelItemData.margeCount )
							{
								var itemTotal = pickUpStackCount;
								
								
								playerClass.bag[i].stackCount += pickUpStackCount;

								if(playerClass.bag[i].stackCount > excelItemData.margeCount)
								{
									// stackMax を超えた場合、その超過分を floor に戻す。

									pickUpStackCount = playerClass.bag[i].stackCount - excelItemData.margeCount;
									itemTotal -= pickUpStackCount;
									mapItemData.stackCount = pickUpStackCount;									
									playerClass.bag[i].stackCount = excelItemData.margeCount;
								}
								else
								{
									pickUpStackCount = 0;
								}
								
								// Sound, pickup message and first-get notification are queued once
								// per pickup, for the first slot that took items.
								if( ! pickupNotificate )
								{
									Helper.AddSE("getItem");

									var name = getInventoryName(i+1);

									{
										var data = new RogueLib.COMMAND.DATA("P23", "{\"0\":\"" + name + "\"}");
										data.itemNo = playerClass.bag[i].itemNo;
										data.FromDirection(playerClass.position, playerClass.direction);

										Helper.Add(data);
									}

									// IsGetNotification is stored on the map item, so notification
									// A09 is shown only the first time this item is picked up.
									if( ! mapItemData.IsGetNotification)
									{
										mapItemData.IsGetNotification = true;

										var data = new global::RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.NOTIFICATION, "A09");
										data.dataYml = "{\"itemCode\":\"" + excelItemData.itemCode + "\"," + "\"itemCount\":" + itemTotal + "}";
										
										Helper.Add(data);
									}
									
									pickupNotificate = true;
								}
							}
						}
					}
				}
			}

			if( mapUpdate )
			{
				// With mapUpdate on, the floor entry is cleared only when nothing remains; with it
				// off, the dictionary entry is removed first and the remainder still goes on to
				// the new-slot step.
				if(pickUpStackCount == 0)
				{
					mapManager.itemDict.Remove(itemNo);
					mapManager.clearItem(playerClass.position.x, playerClass.position.y);

					return;
				}
			}
			else
			{
				mapManager.itemDict.Remove(itemNo);

				if(pickUpStackCount == 0)
				{
					return;
				}
			}
			
			// findNewItemNoForBag returns a 1-based slot number, or 0 when the bag is full.
			var newItemNo = findNewItemNoForBag();
			
			if(newItemNo != 0)
			{
				var newItem = new RogueLib.PLAYER.BAG();

				newItem.itemNo = newItemNo;
				newItem.excelId = mapItemData.excelId;
				newItem.durability = mapItemData.durability;
				newItem.attackPercent = mapItemData.attackPercent;
				newItem.defensePercent = mapItemData.defensePercent;
				// Copies the map item's current stackCount, which already holds only the remainder
				// when a merge overflowed above.
				newItem.stackCount = mapItemData.stackCount;
				
				newItem.IsEquipment = false;
				newItem.IsGetNotification = mapItemData.IsGetNotification;
				newItem.IsPickuped = true;
				
				addInventory(newItem);

				mapManager.itemDict.Remove(itemNo);
				
				if( mapUpdate )
				{
					mapManager.clearItem(playerClass.position.x, playerClass.position.y);
				}
				
				if( ! pickupNotificate )
				{
					Helper.AddSE("getItem");

					var name = excelDataManager.GetItemName(excelItemData.id);
					
					{
						var data = new RogueLib.COMMAND.DATA("P23", "{\"0\":\"" + name + "\"}");
						data.itemNo = newItemNo;
						data.FromDirection(playerClass.position, playerClass.direction);

						Helper.Add(data);
					}
				}
				
				if(! newItem.IsGetNotification)
				{
					newItem.IsGetNotification = true;

					var data = new global::RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.NOTIFICATION, "A09");

					// Only slings fitted with arrows report their stack size in the notification;
					// every other item reports a count of 1.
					if(excelItemData.type == "SLING" && excelItemData.fittingType == "arrow")
					{
						data.dataYml = "{\"itemCode\":\"" + excelItemData.itemCode + "\"," + "\"itemCount\":" + newItem.stackCount + "}";
					}
					else
					{
						data.dataYml = "{\"itemCode\":\"" + excelItemData.itemCode + "\"," + "\"itemCount\":" + 1 + "}";
					}

					Helper.Add(data);
				}
			}
			else if( mapUpdate )
			{
				var name = excelDataManager.GetItemName(excelItemData.id);

				var data = new RogueLib.COMMAND.DATA("P59", "{\"0\":\"" + name + "\"}");
				data.itemNo = itemNo;
				data.FromDirection(playerClass.position, playerClass.direction);

				Helper.Add(data);
			}
		}

		/// <summary>
		/// Adds one random item from the floor's available list to the bag, or a fixed fallback
		/// item when that list is empty; money items are never added and the method ends silently
		/// in that case.
		/// </summary>
		public void stealItemFromEnemy()
		{
			var excelDataManager = ExcelDataManager.Instance;
			var mapManager = MapManager.Instance;
			var pickOutItem = excelDataManager.GetItemData(24);

			if(0 < mapManager.floorAvailableItems.Count)
			{
				pickOutItem = mapManager.floorAvailableItems[RogueDataManager.Random.RangeInt(0, mapManager.floorAvailableItems.Count)];
			}

			if(pickOutItem != null && !pickOutItem.fittingType.Contains("money"))
			{
				var newItemNo = this.findNewItemNoForBag();

				if(newItemNo != 0)
				{
					var addItem = new RogueLib.PLAYER.BAG();

					addItem.itemNo = newItemNo;
					addItem.excelId = pickOutItem.id;
					addItem.durability = pickOutItem.durability;
					addItem.IsPickuped = true;

					// Stackable items arrive as a stack of 1, others with stackCount 0, following
					// the bag's convention for single items.
					if(0 < pickOutItem.margeCount)
					{
						addItem.stackCount = 1;
					}
					else
					{
						addItem.stackCount = 0;
					}

					this.addInventory(addItem);

					var name = excelDataManager.GetItemName(pickOutItem.id);

					var data = new RogueLib.COMMAND.DATA("P79", "{\"0\":\"" + name + "\"}");
					data.itemNo = newItemNo;
					data.FromDirection(playerClass.position, playerClass.direction);

					Helper.Add(data);
				}
				else
				{
					// Queued when the bag has no empty slot, so nothing is added.
					Helper.Add("P142");
				}
			}
		}
		/// <summary>
		/// Moves bag slot itemNo (1-based) into MapManager's list of items held by enemies and
		/// returns the new enemy-side item number, or 0 without changing the bag when that list has
		/// no free number.
		/// </summary>
		public int ChangeBagToEnemyItem(int itemNo)
		{
			var mapManager = MapManager.Instance;
			var newItemNo = mapManager.FindNewItemNoForHaveEnemy();
			
			if(newItemNo == 0)
			{
				return 0;
			}
			
			var drop = new RogueLib.MAP.ITEM.DATA();
			drop.itemNo = newItemNo;
			drop.excelId = playerClass.bag[itemNo-1].excelId;
			drop.durability = playerClass.bag[itemNo-1].durability;
			drop.attackPercent = playerClass.bag[itemNo-1].attackPercent;
			drop.defensePercent = playerClass.bag[itemNo-1].defensePercent;
			drop.stackCount = playerClass.bag[itemNo-1].stackCount;
			drop.attackAdjust = playerClass.bag[itemNo-1].attackAdjust;
			drop.defenseAdjust = playerClass.bag[itemNo-1].defenseAdjust;

			drop.IsGetNotification = playerClass.bag[itemNo-1].IsGetNotification;
			drop.IsJudge = playerClass.bag[itemNo-1].IsJudge;
			drop.IsCoating = playerClass.bag[itemNo-1].IsCoating;
			drop.IsCurse = playerClass.bag[itemNo-1].IsCurse;

			// The copy is marked as not on the floor, as opposed to the floor drops below, which
			// set IsFloor to true.
			drop.IsShow = true;
			drop.IsFloor = false;
			drop.IsPickuped = true;
			
			mapManager.AddHaveEnemyItem( drop );

			// A count of 999 with allClearFlag set empties the slot whatever its stack; equipment
			// stats are then recalculated in case the item was equipped.
			deleteInventory(itemNo, 999, true);
			calcEquipPlayer();
			
			return newItemNo;
		}

		/// <summary>
		/// Counts only occupied slots that are not equipped, so a bag holding nothing but equipment
		/// gives false.
		/// </summary>
		public bool IsHaveItem()
		{
			for( int i = 0; i < PLAYER.CONST.MAX_BAGSIZE; ++i )
			{
				if( playerClass.bag[i].excelId != 0 &&
				  !playerClass.bag[i].IsEquipment )
				{
					return true;
				}
			}

			return false;
		}

		public bool IsHaveGold()
		{
			if( playerClass.gold > 0 )
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns a random 1-based slot number among occupied, unequipped slots, or 0 when there
		/// are none; broadcastInventory relies on the 0 case to stop choosing items.
		/// </summary>
		public int GetRandomItemNo()
		{
			var itemNoList = new System.Collections.Generic.List<int>();

			for( int i = 0; i < PLAYER.CONST.MAX_BAGSIZE; ++i )
			{
				if( playerClass.bag[i].excelId != 0 &&
				  !playerClass.bag[i].IsEquipment )
				{
					itemNoList.Add( i+1 );
				}
			}

			if( itemNoList.Count == 0 )
			{
				return 0;
			}

			return itemNoList[RogueDataManager.Random.RangeInt(0, itemNoList.Count)];
		}

		/// <summary>
		/// Scatters bag items onto the square of cells around the player, bounded by range: each
		/// cell that has a positive distance value, can take an item, lies in a room and is not a
		/// door gets a 50% chance of receiving a random unequipped item.
		/// </summary>
		private void broadcastInventory(
			int range
		)
		{
			var mapManager = MapManager.Instance;
			var distance = new MapDistanceDistribution();
			distance.GenerateDistance(playerClass.position.x, playerClass.position.y, range);

			POINT leftTop;
			POINT rightButtom;
			POINTHelper.CalcLeftTopRightBottom( playerClass.position, range, out leftTop, out rightButtom );

			var dropCount = 0;
			// GetRandomItemNo rescans the bag for each cell, so a slot emptied by an earlier drop
			// is not chosen again.
			for( int dy = leftTop.y; dy <= rightButtom.y; ++dy )
			{
				for( int dx = leftTop.x; dx <= rightButtom.x; ++dx )
				{
					if( 0 < distance.valueArray[dx, dy] &&
					    mapManager.IsItemPutDownReady(dx, dy) &&
					    mapManager.mapArray[dx, dy].roomNo != 0 &&
					    mapManager.mapArray[dx, dy].isDoorBit == 0 &&
					    RogueDataManager.Random.Probability(50)
					)
					{
						var itemNo = GetRandomItemNo();
						if( itemNo > 0 )
						{
							// dropCount also grows when the chosen cell already holds an item and
							// nothing is dropped; P50 is queued only when no cell chose an item at
							// all.
							dropCount += 1;
							if( mapManager.mapArray[dx, dy].itemNo == 0 )
							{
								dropItemToFloor(itemNo, new POINT( dx, dy ));
							}
						}
					}
				}
			}

			if( dropCount == 0 )
			{
				var data = new global::RogueLib.COMMAND.DATA( "P50" );
				data.FromDirection(playerClass.position, playerClass.direction);

				Helper.Add(data);
			}

			calcEquipPlayer();
		}

		/// <summary>
		/// Linear scan returning the first empty slot as a 1-based number, or 0 when all
		/// MAX_BAGSIZE slots hold an item.
		/// </summary>
		public int findNewItemNoForBag()
		{
			for(int i = 0; i < PLAYER.CONST.MAX_BAGSIZE; ++i)
			{
				if(playerClass.bag[i].excelId == 0)
				{
					return i+1;
				}
			}

			return 0;
		}

		/// <summary>
		/// Places item into the slot named by its own 1-based itemNo, giving it a fresh sort value;
		/// returns false and leaves the bag unchanged when that slot is taken. An itemNo outside
		/// 1..MAX_BAGSIZE would index outside the array.
		/// </summary>
		public bool addInventory(
			RogueLib.PLAYER.BAG item
		)
		{
			var index = item.itemNo-1;
			
			if(playerClass.bag[index].excelId == 0)
			{
				item.sortValue = Calculation.getSortValue();
				playerClass.bag[index] = item;
				
				return true;
			}

			return false;
		}

		// 持ち物追加（空きがなければ false）
		public bool addInventoryForExternal(
			RogueLib.PLAYER.BAG bagItemData
		)
		{
			// The slot is chosen here, so callers need not set itemNo beforehand.
			bagItemData.itemNo = findNewItemNoForBag();

			if(bagItemData.itemNo == 0)
			{
				return false;
			}

			return addInventory(bagItemData);
		}

		/// <summary>
		/// Returns true for items that cannot be used here: teleport or convene specials, or cure
		/// items with a TELEPORT spell parameter; once the stage is ready for teleport, every item
		/// is allowed.
		/// </summary>
		private bool IsUnavailableItem(
			ExcelItems.Item excelItemData
		)
		{
			var roguEngine = RogueEngine.Instance;

			// 転送可能な場合は全てのアイテム使用可能。
			if(roguEngine.Stage.isTeleportReadyFlag)
			{
				return false;
			}

			// Items whose paramJson lacks special.type make the lookup throw; the empty catch
			// turns that into the fallback checks below.
			try
			{
				var item_paramJson_special_type = excelItemData.paramJson["special"]["type"].ToString();

				if(item_paramJson_special_type == "teleport" || item_paramJson_special_type == "convene")
				{
					return true;
				}
			}
			catch
			{
			}

			var str_params = PellevoLib.CS.StringToDictionary.Parse(excelItemData.param, ",");

			if(excelItemData.attribute == "cure")
			{
				// Any parameter whose key contains spell and whose value is TELEPORT marks the
				// cure item as unavailable.
				foreach(var pair in str_params)
				{
					if(pair.Key.Contains("spell") && pair.Value == "TELEPORT")
					{
						return true;
					}
				}
			}
			else if(excelItemData.attribute == "special")
			{
				var jsonData = excelItemData.paramJson;
				
				// Only an object-valued special entry is examined, and its type is compared in
				// lower case.
				if(jsonData["special"].Type == Newtonsoft.Json.Linq.JTokenType.Object)
				{
					var type = ((string)jsonData["special"]["type"]).ToLower();
					
					if(type == "convene") 
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Removes count units from slot itemNo (1-based), clearing the slot when the stack reaches
		/// 0 or less or when allClearFlag is set; returns false only for an itemNo outside
		/// 1..MAX_BAGSIZE.
		/// </summary>
		public bool deleteInventory(
			int itemNo, 
			int count, 
			bool allClearFlag
		)
		{
			if(0 < itemNo && itemNo <= PLAYER.CONST.MAX_BAGSIZE)
			{
				var index = itemNo - 1;
				
				if(!allClearFlag)
				{
					// Slots with stackCount 0 hold a single non-stacking item, so any delete
					// clears them. Example: stack 3, count 5 gives -2, which also clears the slot.
					if( playerClass.bag[index].stackCount > 0 )
					{
						playerClass.bag[index].stackCount -= count;
					}
					
					if(playerClass.bag[index].stackCount <= 0)
					{
						allClearFlag = true;
					}
				}
				
				if(allClearFlag)
				{
					playerClass.bag[index].Reset();
				}
				
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Builds the display name from the item's base name and its adjustments. Example:
		/// attackAdjust 3 and defenseAdjust -2 give Name+3-2; zero adjustments add nothing.
		/// </summary>
		public string getInventoryName(
			int itemNo
		)
		{
			var manager = ExcelDataManager.Instance;
			var bag = playerClass.bag[itemNo - 1];
			var itemName = manager.GetItemName(bag.excelId);
			
			if(0 < bag.attackAdjust)
			{
				itemName += string.Format("+{0}", bag.attackAdjust);
			}
			else if(bag.attackAdjust < 0)
			{
				itemName += string.Format("-{0}", UnityEngine.Mathf.Abs(bag.attackAdjust));
			}
			
			if(0 < bag.defenseAdjust)
			{
				itemName += string.Format("+{0}", bag.defenseAdjust);
			}
			else if(bag.defenseAdjust < 0)
			{
				itemName += string.Format("-{0}", UnityEngine.Mathf.Abs(bag.defenseAdjust));
			}

			return itemName;
		}

		/// <summary>
		/// Drops the whole stack in bag slot itemNo at the player's position, then empties the
		/// slot; P83 is queued and the bag is left unchanged when the floor has no free item
		/// number.
		/// </summary>
		private void dumpItemToFloor(
			int itemNo
		)
		{
			var mapManager = MapManager.Instance;
			var newItemNo = mapManager.FindNewItemNoForFloor();

			if(newItemNo != 0)
			{
				var bag = playerClass.bag[itemNo - 1];
				// The name is read before the slot is cleared, since getInventoryName reads from
				// the bag.
				var itemName = getInventoryName(itemNo);

				var drop = new RogueLib.MAP.ITEM.DATA();

				drop.itemNo = newItemNo;
				drop.excelId = bag.excelId;
				drop.durability = bag.durability;
				drop.attackPercent = bag.attackPercent;
				drop.defensePercent = bag.defensePercent;
				drop.stackCount = bag.stackCount;
				drop.attackAdjust = bag.attackAdjust;
				drop.defenseAdjust = bag.defenseAdjust;
				drop.IsGetNotification = bag.IsGetNotification;
				drop.IsJudge = bag.IsJudge;
				drop.IsCoating = bag.IsCoating;
				drop.IsCurse = bag.IsCurse;
				
				drop.IsShow = true;
				drop.IsFloor = true;
				drop.IsPickuped = true;

				mapManager.dropItem(playerClass.position.x, playerClass.position.y, drop);
				var deleteCount = UnityEngine.Mathf.Max(1, bag.stackCount);
				deleteInventory(itemNo, deleteCount, true);

				{
					var data = new RogueLib.COMMAND.DATA("P24", "{\"0\":\"" + itemName + "\"}");
					data.itemNo = drop.itemNo;
					data.FromDirection(playerClass.position, playerClass.direction);

					Helper.Add(data);
				}

				{
					var notifyData = new global::RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.NOTIFICATION, "A03");

					notifyData.itemNo = drop.itemNo;
					notifyData.FromToDirection(playerClass.position, playerClass.position, playerClass.direction);

					Helper.Add(notifyData);
				}
			}
			else
			{
				var data = new RogueLib.COMMAND.DATA( "P83" );
				data.FromDirection(playerClass.position, playerClass.direction);
				
				Helper.Add(data);
			}
		}

		/// <summary>
		/// Like dumpItemToFloor, but drops at itemPosition and only queues notification A14; when
		/// the floor has no free item number it does nothing at all.
		/// </summary>
		private void dropItemToFloor(
			int itemNo,
			POINT itemPosition
		)
		{
			var mapManager = MapManager.Instance;
			var newItemNo = mapManager.FindNewItemNoForFloor();
			
			if(newItemNo != 0)
			{
				var bag = playerClass.bag[itemNo - 1];
				
				var drop = new RogueLib.MAP.ITEM.DATA();
				
				drop.itemNo = newItemNo;
				drop.excelId = bag.excelId;
				drop.durability = bag.durability;
				drop.attackPercent = bag.attackPercent;
				drop.defensePercent = bag.defensePercent;
				drop.stackCount = bag.stackCount;
				drop.attackAdjust = bag.attackAdjust;
				drop.defenseAdjust = bag.defenseAdjust;
				drop.IsGetNotification = bag.IsGetNotification;
				drop.IsJudge = bag.IsJudge;
				drop.IsCoating = bag.IsCoating;
				drop.IsCurse = bag.IsCurse;
				
				drop.IsShow = true;
				drop.IsFloor = true;
				drop.IsPickuped = true;
				
				mapManager.dropItem(itemPosition.x, itemPosition.y, drop);
				var deleteCount = UnityEngine.Mathf.Max(1, bag.stackCount);
				deleteInventory(itemNo, deleteCount, true);

				var data = new global::RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.NOTIFICATION, "A14");

				data.itemNo = drop.itemNo;
				data.FromToDirection(playerClass.position, itemPosition, playerClass.direction);
				
				Helper.Add(data);
			}
		}

		/// <summary>
		/// Throw from the bag: always queues throw message P27, then lands a fresh floor copy at
		/// pointValue, or queues P67 when no floor number is free or pointValue has x or y equal to
		/// 0. The bag slot itself is not cleared here.
		/// </summary>
		private void throwItemToFloor(
			RogueLib.PLAYER.BAG bagItemData,
			string itemName,
			POINT pointValue,
			POINT pointValueOrg
		)
		{
			var mapManager = MapManager.Instance;
			
			{
				var data = new RogueLib.COMMAND.DATA("P27", "{\"0\":\"" + itemName + "\"}");
				
				data.itemNo = bagItemData.excelId;
				data.FromToDirection(playerClass.position, pointValue, playerClass.direction);
				data.exPosition = new POINT( pointValueOrg );
				
				Helper.Add(data);
			}
			
			var newItemNo = mapManager.FindNewItemNoForFloor();
			
			// A coordinate of 0 on either axis is treated as no landing point.
			if(newItemNo != 0 && pointValue.x != 0 && pointValue.y != 0)
			{
				var drop = new RogueLib.MAP.ITEM.DATA();

				// Reset clears the drop's fields, so adjustments and the judge, coating and curse
				// flags start from their reset values and are not copied from the bag item.
				drop.Reset();
				
				drop.itemNo = newItemNo;
				drop.excelId = bagItemData.excelId;
				drop.durability = bagItemData.durability;
				drop.attackPercent = bagItemData.attackPercent;
				drop.defensePercent = bagItemData.defensePercent;
				drop.stackCount = bagItemData.stackCount;
				
				drop.IsShow = true;
				drop.IsFloor = true;
				drop.IsPickuped = true;
				
				mapManager.dropItem(pointValue.x, pointValue.y, drop);

				{
					var notifyData = new global::RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.NOTIFICATION, "A03");

					notifyData.itemNo = drop.itemNo;
					notifyData.FromToDirection(playerClass.position, pointValue, playerClass.direction);
					notifyData.exPosition = new POINT(pointValueOrg);

					Helper.Add(notifyData);
				}
			}
			else
			{
				var data = new RogueLib.COMMAND.DATA("P67", "{\"0\":\"" + itemName + "\"}");
				data.itemNo = bagItemData.excelId;
				data.FromDirection(playerClass.position, playerClass.direction);

				Helper.Add(data);
			}
		}

		/// <summary>
		/// Throw of an item that is already a map item: the passed object itself is renumbered and
		/// placed at pointValue rather than copied, and the message key P27@ marks this case apart
		/// from the bag version.
		/// </summary>
		private void throwItemToFloor(
			RogueLib.MAP.ITEM.DATA mapItemData,
			string itemName,
			POINT pointValue,
			POINT pointValueOrg
		)
		{
			var mapManager = MapManager.Instance;

			{
				var data = new RogueLib.COMMAND.DATA("P27@", "{\"0\":\"" + itemName + "\"}");
				
				data.itemNo = mapItemData.excelId;
				data.FromToDirection(playerClass.position, pointValue, playerClass.direction);
				data.exPosition = new POINT( pointValueOrg );
				
				Helper.Add(data);
			}

			var newItemNo = mapManager.FindNewItemNoForFloor();
			
			if(newItemNo != 0 && pointValue.x != 0 && pointValue.y != 0)
			{
				mapItemData.itemNo = newItemNo;
				
				mapItemData.IsShow = true;
				mapItemData.IsFloor = true;
				mapItemData.IsPickuped = true;
				
				mapManager.dropItem(pointValue.x, pointValue.y, mapItemData);
				{
					var notifyData = new global::RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.NOTIFICATION, "A03");

					notifyData.itemNo = mapItemData.itemNo;
					notifyData.FromToDirection(playerClass.position, pointValue, playerClass.direction);
					notifyData.exPosition = new POINT(pointValueOrg);
					
					Helper.Add(notifyData);
				}
			}
			else
			{
				var data = new RogueLib.COMMAND.DATA("P67", "{\"0\":\"" + itemName + "\"}");
				data.itemNo = mapItemData.excelId;
				data.FromDirection(playerClass.position, playerClass.direction);

				Helper.Add(data);
			}
		}

		/// <summary>
		/// Lands a single unit (stackCount 1) of bag slot itemNo at itemPosition, for example one
		/// shot from a stack; the bag stack is not decremented here and nothing is queued when no
		/// floor number is free.
		/// </summary>
		private void throwSlingItemToFloor(
			int itemNo,
			POINT itemPosition
		)
		{
			var mapManager = MapManager.Instance;
			var newItemNo = mapManager.FindNewItemNoForFloor();
			
			if(newItemNo != 0)
			{
				var bag = playerClass.bag[itemNo - 1];
				
				var drop = new RogueLib.MAP.ITEM.DATA();
				
				drop.itemNo = newItemNo;
				drop.excelId = bag.excelId;
				drop.durability = bag.durability;
				drop.attackPercent = bag.attackPercent;
				drop.defensePercent = bag.defensePercent;
				drop.stackCount = 1;
				drop.attackAdjust = bag.attackAdjust;
				drop.defenseAdjust = bag.defenseAdjust;
				drop.IsGetNotification = bag.IsGetNotification;
				drop.IsJudge = bag.IsJudge;
				drop.IsCoating = bag.IsCoating;
				drop.IsCurse = bag.IsCurse;
				
				drop.IsShow = true;
				drop.IsFloor = true;
				drop.IsPickuped = true;
				
				mapManager.dropItem(itemPosition.x, itemPosition.y, drop);

				{
					var data = new global::RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.NOTIFICATION, "A03");

					data.itemNo = drop.itemNo;
					data.FromToDirection(playerClass.position, itemPosition, playerClass.direction);
					
					Helper.Add(data);
				}
			}
		}

		/// <summary>
		/// Places a fresh copy of the bag item at pointValue and returns the number of whatever
		/// item was on that cell before the drop, or 0 when the drop fails.
		/// </summary>
		private int putoffItemToFloor(
			RogueLib.PLAYER.BAG bagItemData,
			string itemName,
			POINT pointValue
		)
		{
			var mapManager = MapManager.Instance;
			
			// Read before dropItem, because the drop can replace the cell's item number.
			var itemNoDrop = MapManager.Instance.mapArray[pointValue.x, pointValue.y].itemNo;
			
			{
				var data = new RogueLib.COMMAND.DATA("P173", "{\"0\":\"" + itemName + "\"}");
				
				data.itemNo = bagItemData.excelId;
				data.FromToDirection(playerClass.position, pointValue, playerClass.direction);
				data.exPosition = new POINT( pointValue );
				
				Helper.Add(data);
			}
			
			var newItemNo = mapManager.FindNewItemNoForFloor();
			
			if(newItemNo != 0 && pointValue.x != 0 && pointValue.y != 0)
			{
				var drop = new RogueLib.MAP.ITEM.DATA();

				drop.Reset();
				
				drop.itemNo = newItemNo;
				drop.excelId = bagItemData.excelId;
				drop.durability = bagItemData.durability;
				drop.attackPercent = bagItemData.attackPercent;
				drop.defensePercent = bagItemData.defensePercent;
				drop.stackCount = bagItemData.stackCount;
				
				drop.IsShow = true;
				drop.IsFloor = true;
				drop.IsPickuped = true;
				
				mapManager.dropItem(pointValue.x, pointValue.y, drop);
				
				{
					var data = new global::RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.NOTIFICATION, "A03");

					data.itemNo = drop.itemNo;
					data.FromToDirection(playerClass.position, pointValue, playerClass.direction);
					data.exPosition = new POINT( pointValue );
					
					Helper.Add(data);
				}

				return itemNoDrop;
			}
			else
			{
				{
					var data = new RogueLib.COMMAND.DATA( "P67", "{\"0\":\"" + itemName + "\"}");
					data.itemNo = bagItemData.excelId;
					data.FromDirection(playerClass.position, playerClass.direction);

					Helper.Add(data);
				}
			}

			return 0;
		}


		public bool isAttackFlag
		{
			get; private set;
		}

		public bool isMoveFlag
		{
			get; private set;
		}

		public bool isSkipFlag
		{
			get; private set;
		}

		/// <summary>
		/// Write-only: nothing in this file reads the stored value.
		/// </summary>
		public bool IsOnStartRoomFlag
		{
			set
			{
				isOnStartRoomFlag = value;
			}
		}

		public bool IsRequiredReroute
		{
			get
			{
				return isRequiredReroute;
			}
			set
			{
				isRequiredReroute = value;
			}
		}

		public bool IsPassTillNextTurn
		{
			get
			{
				return isPassTillNextTurnFlag;
			}
		}

		/// <summary>
		/// Full player reset: fang skill effects are recalculated before equipment stats so
		/// calcEquipPlayer sees them, and hit points are filled only after maxHitPoint is final.
		/// </summary>
		public void Reset()
		{
			playerClass.ResetTarget();
			playerClass.Reset();

			skillSoulInvokeTableData = calcStatusByFangSkill(true);//装備品のステータス再計算
			calcEquipPlayer();
			playerClass.hitPoint = playerClass.maxHitPoint;
			
			CollectInvokePskills("on_calc_status");

			// The brave chain gauge object is synced last, from the maximum, count and bonus the
			// player has just been recalculated to.
			var bcg = BraveChainGuage.instance;
			bcg.MaxGuage = playerClass.maxBraveGuage;
			bcg.Guage = playerClass.braveChainCount;
			bcg.AttackBonus = playerClass.braveChainBonus();
		}

		/// <summary>
		/// Stage-start setup: resets per-stage flags and player state, runs player spawn and puts
		/// the player at MapManager's start position, recording the room number under it.
		/// </summary>
		public void Generate()
		{
			if(isGanaratedFlag)
			{
				isGanaratedFlag = false;

				return;
			}

			isEventWaltFlag = false;
			isResetInputWaitFlag = true;
			beforeTurnStartFlag = true;
			isSendDeadCommandFlag = false;
			isStateLoadFlag = false;

			playerClass.StageStartReset();

			commandParams[0] = 0;

			RogueLib.MAP.Spawn.Player spawn = new RogueLib.MAP.Spawn.Player();

			spawn.generate();

			playerClass.position.Set(MapManager.Instance.PlayerStartPosition);
			playerClass.inRoomNo = MapManager.Instance.
				mapArray[playerClass.position.x, playerClass.position.y].roomNo;
		}
		
		/// <summary>
		/// Variant of Generate for resuming from saved state: it resets the same flags but leaves
		/// position and player stats as loaded, and sets isStateLoadFlag so turnFirst keeps the
		/// turn counter.
		/// </summary>
		public void GenerateFromStateLoad()
		{
			isGanaratedFlag = false;
			isResetInputWaitFlag = true;
			isSendDeadCommandFlag = false;
			isStateLoadFlag = true;

			beforeTurnStartFlag = true;
			isEventWaltFlag = false;

			commandParams[0] = 0;
		}
		
		/// <summary>
		/// After a state load, restores the trap-view draw mode and repeats new-room handling when
		/// the player stands inside a room cell that is not a door.
		/// </summary>
		public void CheckFromStateLoad()
		{
			var mapManager = MapManager.Instance;
			
			if(playerClass.IsTrapEye || playerClass.IsNightEye)
			{
				mapManager.SetDrawMapMode("VIEWTRAP");
			}

			if(MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].roomNo != 0 && 
			   MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].isDoorBit == 0)
			{
				var monsterHouseFlag = mapManager.
					mapArray[playerClass.position.x, playerClass.position.y].isMonsterHouseBit == 0 ? (false) : (true);
				CheckNewRoom(mapManager.mapArray[playerClass.position.x, playerClass.position.y].roomNo, 
				             monsterHouseFlag);
			}
		}

		/// <summary>
		/// Checks run from cheapest to most specific; the zero-position check comes first so an
		/// unplaced player is rejected before the map cell is inspected.
		/// </summary>
		public bool IsCheckMoveReady()
		{
			var mapManager = MapManager.Instance;
			
			if(playerClass.position.IsZero)
			{
				/*!
				 * @brief		プレイヤーの座標がゼロの場合は準備できないと判定します。
				 */
				return false;
			}
			
			if( (mapManager.mapArray[playerClass.position.x, playerClass.position.y].floorBit & 1) == 0 )
			{
				/*!
				 * @brief	床のビットが立たない場合は準備できないと判定します。
				 */
				return false;
			}
			
			if(mapManager.mapArray[playerClass.position.x, playerClass.position.y].isWalkBit == 0)
			{
				/*!
				 * @brief	isWalkビットが立たない場合は準備できないと判定します。
				 */
				return false;
			}
			
			if(mapManager.mapArray[playerClass.position.x, playerClass.position.y].walkMoveBit == 0)
			{
				/*!
				 * @brief	walkMoveビットが立たない場合は準備できないと判定します。
				 */
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Continue after a loss: resets continue state, recalculates fang and equipment stats,
		/// refills hit points and allows a new death command to be sent.
		/// </summary>
		public void ResetDecision()
		{
			isEventWaltFlag = false;
			isResetInputWaitFlag = true;

			playerClass.ContinueReset();

			calcStatusByFangSkill(true); //装備品のステータス再計算
			calcEquipPlayer();
			playerClass.hitPoint = playerClass.maxHitPoint;
			isSendDeadCommandFlag = false;
		}
		
		public void turnFirst()
		{
			/*!
			 * @brief	ビルド用の特殊処理 
			 * ロード後そのままセーブされた場合にターン数が0になっているが、
			 * それ以降プレイさせると通常どおりターンが記録され、ターン数が
			 * 逆戻りしているように見えて不親切だったので対策する。
			 * 
			 * 改善すべきところだが本質的な部分の改修になるので行わない。
			 * SteateLoad経由でステージに復帰した場合は０ターン目は演算しない。
			 */
			if(!isStateLoadFlag)
			{
				playerClass.turnCounter = 0;
			}
		}
	}
}
