/*
 * Serializes the running game into a binary save image and writes it to an encrypted state file,
 * either straight away or from a snapshot taken earlier. WriteStream reads the RogueEngine,
 * MapManager, PlayerManager and EnemyManager singletons and writes tagged sections in a fixed
 * order through one BinaryWriter. Save encrypts a fresh WriteStream result with rgbKey, unless the
 * "Dev.stateSave" condition is set; in that case it uses the XOR-masked snapshot that SaveBuffer
 * left in saveData, so SaveBuffer must run first. StateSaveWaitTimes calls Save once nextSaveTime
 * has passed, and Save pushes that time forward. ReadBuffer groups containers for the same kinds
 * of data, and Reset empties them.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using LibUnity;
using LOADSAVE = RogueLib.LOADSAVE;
using MAP = RogueLib.MAP;
using FileManager;

namespace RogueLib
{
	public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager>
	{
		/// <summary>
		/// Holds one set of decoded save data, typed after the sections that WriteStream emits.
		/// Fields are public and replaced wholesale by Reset.
		/// </summary>
		private class ReadBuffer
		{
			public LOADSAVE.GameHeader gameHeaderData = new LOADSAVE.GameHeader ();				// ゲーム用ヘッダーデータ
			public LOADSAVE.StageHeader stageHeaderData = new LOADSAVE.StageHeader ();			// 階層用ヘッダーデータ
			/// <summary>
			/// Indexed [x, y] like mm.mapArray, so the width comes first.
			/// </summary>
			public LOADSAVE.Floor[,] floorData = new LOADSAVE.Floor[MAP.CONST.MAX_WIDTH, MAP.CONST.MAX_HEIGHT];	// 床データ
			public LOADSAVE.Player playerData = new LOADSAVE.Player ();							// プレイヤーデータ
			public List<LOADSAVE.DelayEvent> delayEventList = new List<LOADSAVE.DelayEvent> ();	// ディレイ処理データ
			public List<LOADSAVE.TriggerEvent> triggerEventList = new List<LOADSAVE.TriggerEvent> ();	// トリガー処理データ
			public List<LOADSAVE.PlayerBag> playerBagList = new List<LOADSAVE.PlayerBag> ();	// 鞄データ
			public List<LOADSAVE.Enemy> enemyList = new List<LOADSAVE.Enemy> ();					// 敵データ
			public List<LOADSAVE.Item> itemList = new List<LOADSAVE.Item> ();						// 床に置いてあるアイテムデータ
			public Dictionary<int, MAP.ROOM.DATA> roomDict = new Dictionary<int, MAP.ROOM.DATA> ();		// 部屋ごとのデータ
			/// <summary>
			/// Same key and value types as mm.enemyPointDictList, which the "mapdata3" section
			/// writes.
			/// </summary>
			public Dictionary<int, List<POINTINT>> enemyTypeDict = new Dictionary<int, List<POINTINT>> ();	// 敵を種類ごとにまとめて出力するとき用の情報
			public List<POINT> startPointList = new List<POINT> ();					// スタート地点
			public List<POINT> teleportPointList = new List<POINT> ();				// 帰還スポット
			/// <summary>
			/// Goal points carry a Value, unlike start and teleport points, because WriteStream ORs
			/// that Value into the mapdata1 byte.
			/// </summary>
			public List<POINTINT> goalPointList = new List<POINTINT> ();				// 昇り降り地点
			public int maxRoomNo;															// 最大部屋番号

			// データのリセット
			public void Reset ()
			{
  				// Each field gets a new instance instead of being cleared, so a reference taken
  				// before Reset keeps the old contents.
  				gameHeaderData = new LOADSAVE.GameHeader ();
				stageHeaderData = new LOADSAVE.StageHeader ();
				floorData = new LOADSAVE.Floor[MAP.CONST.MAX_WIDTH, MAP.CONST.MAX_HEIGHT];
				playerData = new LOADSAVE.Player ();
				delayEventList = new List<LOADSAVE.DelayEvent> ();
				triggerEventList = new List<LOADSAVE.TriggerEvent> ();
				playerBagList = new List<LOADSAVE.PlayerBag> ();
				enemyList = new List<LOADSAVE.Enemy> ();
				itemList = new List<LOADSAVE.Item> ();
				maxRoomNo = 0;
				roomDict = new Dictionary<int, MAP.ROOM.DATA> ();
				enemyTypeDict = new Dictionary<int, List<POINTINT>> ();
				startPointList = new List<POINT> ();
				teleportPointList = new List<POINT> ();
				goalPointList = new List<POINTINT> ();
			}
		}

 		/// <summary>
 		/// Writes the encrypted state file. It does nothing while saving is disabled. Otherwise it
 		/// advances nextSaveTime and then takes one of two paths chosen by the "Dev.stateSave"
 		/// condition.
 		/// </summary>
 		public void Save()
		{
			// Cleared on every call, including calls that return early.
			ErrorMessage = string.Empty;



			// セーブステート禁止中はセーブしない
			if ( !isEnableSaveFlag ){
				// Logged only under the "Dev" condition. nextSaveTime is not advanced here, so
				// each later StateSaveWaitTimes call tries again.
				Configure.Condition( "Dev", () => { Debug.Log( "Save cancel" ); } );
				return;
			}

			// Set before either path runs, so a save that later returns early, such as with
			// saveData null, still waits a full interval.
			nextSaveTime = Time.timeSinceLevelLoad + NEXT_SAVE_TIME;

			// 保存
			bool newLogic = false;
			// newLogic becomes true only if Configure.Condition invokes the callback for
			// "Dev.stateSave".
			Configure.Condition( "Dev.stateSave", () => { newLogic = true; } );
			if ( !newLogic ){
				// The file name depends on the number DataPrefs holds under "state". SetNext below
				// updates that number after the write.
				string path = FileIOManager.PersistentDataPath + "state" + PellevoLib.CS.DataPrefs.GetNextNo ("state") + ".dat";
				using ( MemoryStream stream = new MemoryStream () ) {
					stream.Seek (0, SeekOrigin.Begin);
					// Fills the stream with the complete save image built from live game state.
					WriteStream (stream);
					stream.Flush ();
					// 暗号化
					PellevoLib.FileEncryptDecrypt fileEncryptDecrypt = new PellevoLib.FileEncryptDecrypt ();

					int nextNum;
					string nextKey;
					// Encrypts with rgbKey and writes to path. It also returns the values that
					// DataPrefs keeps for the next save.
					fileEncryptDecrypt.EncryptSave (path, rgbKey, stream.GetBuffer (), out nextNum, out nextKey);

					// The size and hash reported by EncryptSave are stored only after the
					// file write returns, so the next save and the next load use the updated
					// values.
					PellevoLib.CS.DataPrefs.SetNext ("state", nextNum, nextKey);

					//旧セーブデータの削除
					if (File.Exists (Application.persistentDataPath + "/RogueState.bytes")) {
						// A failed delete is swallowed, so the new save still counts as done.
						try{
							File.Delete (Application.persistentDataPath + "/RogueState.bytes");
							Debug.Log ("<color=red><b>[delete] RogueState</b></color>");
						}
						catch{}
					}
				}

				// Logging only, gated by configuration conditions.
				Configure.Condition( "SaveLoad.DebugLog.FileName", () => { Debug.Log( "<color=red><b>[save] " + path + "</b></color>" ); } );
				Configure.Condition( "Dev", () => { Debug.Log( "state save:" + path ); } );

				// Ends the direct path, so the saveData path below is reached only under
				// "Dev.stateSave".
				return;
			}
			// With no snapshot from SaveBuffer there is nothing to write.
			if ( saveData == null ){
				return;
			}

			string path2 = FileIOManager.PersistentDataPath + "state" + PellevoLib.CS.DataPrefs.GetNextNo ("state") + ".dat";
			// Works on a copy so saveData stays XOR-masked in memory for later Save calls.
			byte[] saveData2 = (byte[])saveData.Clone ();
			// Removes the mask SaveBuffer applied, using the UTF-8 bytes of xorKey, so EncryptSave
			// gets the plain WriteStream output.
			FileCrypt.DecryptXOR( saveData2, Encoding.UTF8.GetBytes( xorKey ) );



			// 暗号化
 			PellevoLib.FileEncryptDecrypt fileEncryptDecrypt2 = new PellevoLib.FileEncryptDecrypt ();

 			int nextNum2;
 			string nextKey2;
 			// Same encryption and write as the direct path, fed from the snapshot instead of live
 			// state.
 			fileEncryptDecrypt2.EncryptSave( path2, rgbKey, saveData2, out nextNum2, out nextKey2 );

 			PellevoLib.CS.DataPrefs.SetNext ("state", nextNum2, nextKey2);

			//旧セーブデータの削除
			if (File.Exists (Application.persistentDataPath + "/RogueState.bytes")) {
				// Deletion errors are ignored here too.
				try{
					File.Delete (Application.persistentDataPath + "/RogueState.bytes");
					Debug.Log ("<color=red><b>[delete] RogueState</b></color>");
				}
				catch{}
			}

			Configure.Condition( "SaveLoad.DebugLog.FileName", () => { Debug.Log( "<color=red><b>[save] " + path2 + "</b></color>" ); } );
			Configure.Condition( "Dev", () => { Debug.Log( "state save:" + path2 ); } );
		}

		/// <summary>
		/// Meant to be polled. Example: if Save ran at 100 s, the next save happens on the first
		/// call where timeSinceLevelLoad exceeds 100 + NEXT_SAVE_TIME.
		/// </summary>
		public void StateSaveWaitTimes()
		{
			if ( nextSaveTime < Time.timeSinceLevelLoad ){
				Save();
			}
		}

		/// <summary>
		/// Takes a snapshot of the current game state for Save to write later. It works only under
		/// "Dev.stateSave"; the direct path builds its data inside Save.
		/// </summary>
		public void SaveBuffer()
		{
			bool newLogic = false;
			Configure.Condition( "Dev.stateSave", () => { newLogic = true; } );
			// Without the condition, saveData is left untouched.
			if ( !newLogic ){
				return;
			}


			// 保存
			using ( MemoryStream stream = new MemoryStream () ) {
				stream.Seek (0, SeekOrigin.Begin);
				WriteStream (stream);
				stream.Flush ();
				// ToArray copies only the bytes written, not the stream's spare capacity.
				saveData = stream.ToArray ();
				// Keeps the snapshot masked with xorKey while it sits in memory. Save reverses
				// this on a clone.
				FileCrypt.EncryptXOR( saveData, Encoding.UTF8.GetBytes( xorKey ) );
			}
		}

		/// <summary>
		/// Writes every section in a fixed order. A reader must consume fields in exactly this
		/// order and with these widths, since only section tags separate them. Disposing the
		/// BinaryWriter at the end also closes the stream.
		/// </summary>
		private void WriteStream( MemoryStream stream )
		{
			RogueEngine re = RogueEngine.Instance;
			MapManager mm = MapManager.Instance;
			PlayerManager pm = PlayerManager.Instance;
			EnemyManager em = EnemyManager.Instance;

			// ゲーム用ヘッダー
			using ( BinaryWriter writer = new BinaryWriter ( stream ) ) {
				// BinaryWriter stores strings as a length prefix plus UTF-8 bytes. Each section
				// tag therefore occupies a few bytes that a reader can compare.
				writer.Write( "game" );
				writer.Write( VERSION );
				writer.Write( re.SystemData.isStartBit );
				writer.Write( re.SystemData.gameSeed );
				writer.Write( re.SystemData.stageDropFangs );
				writer.Write( re.SystemData.bgmAfterContinue );
				writer.Write( re.SystemData.playGuid );
				// An empty string still writes its one-byte length prefix, so this slot keeps a
				// fixed place in the layout.
				writer.Write( string.Empty );
				writer.Write( (float)re.SystemData.playTime );
				// Step counts are narrowed to ushort, so values above 65535 wrap.
				writer.Write( (ushort)re.SystemData.stageStepCount );
				writer.Write( (ushort)re.SystemData.floorStepCount );
				byte flags;
				flags = (byte)( 0 );
				// Bit 0x01 records isClear. The other bits of this byte are always zero.
				if ( re.SystemData.isClear ) { flags |= (byte)0x01; }
				writer.Write( flags );

				// 階層用ヘッダー
				writer.Write( "stage" );
				writer.Write( string.Empty );
				writer.Write( RogueDataManager.Random.Seed );
				writer.Write( RogueDataManager.Random.Counter );
				writer.Write( re.Stage.dungeonId );
				writer.Write( re.Stage.stageId );
				writer.Write( mm.NextStageId );
				writer.Write( re.Stage.isTeleportReadyFlag );
				// The record counts are written as single bytes, so each must stay below 256; a
				// cast of 300 would store 44.
				writer.Write( (byte)mm.delayEventList.Count );
				writer.Write( (byte)mm.triggerEventList.Count );
				// Matches the fixed 64-slot loop in the "playerBag" section.
				writer.Write( (byte)64 );
				// These counts come from the same collections the enemy and item sections iterate,
				// so the header matches the number of records.
				writer.Write( (byte)em.actionList.Count );
				writer.Write( (byte)mm.itemDict.Count );

				// 床
				writer.Write( "floor" );
				// Row-major order with y outer, the same y * MAX_WIDTH + x ordering that mapdata1
				// uses.
				for ( int y = 0; y < MAP.CONST.MAX_HEIGHT; y++ ){
					for ( int x = 0; x < MAP.CONST.MAX_WIDTH; x++ ){
						var floor = mm.mapArray[x, y];
						writer.Write( floor.eventCommand );
						writer.Write( floor.goalCommand );
						writer.Write( (ushort)floor.baseMapChipId );
						writer.Write( (ushort)floor.backMapChipId );
						writer.Write( (ushort)floor.backFrontMapChipId );
						writer.Write( (ushort)floor.frontMapChipId );
						writer.Write( floor.roomNo );
						writer.Write( floor.enemyNo );
						writer.Write( floor.itemNo );
						writer.Write( floor.trapExcelId );
						writer.Write( floor.floorBit );
						writer.Write( floor.elementPositiveBit );
						writer.Write( floor.elementNegativeBit );
						writer.Write( floor.walkMoveBit );
						writer.Write( floor.flyMoveBit );
						writer.Write( floor.directAttackBit );
						writer.Write( floor.rangeAttackBit );
						writer.Write( (byte)floor.enemyDirection );
						writer.Write( floor.isObstacles );
						writer.Write( floor.isSlantProtection );
						// First cell flag byte: door 0x80, walk 0x40, teleport 0x20, haze 0x01,
						// fog 0x02, mist 0x04. A walkable foggy door cell gives 0x80 | 0x40 | 0x02
						// = 0xC2.
						flags = (byte)( 0 );
						if ( floor.isDoorBit != 0 ) { flags |= 0x80; }
						if ( floor.isWalkBit != 0 ) { flags |= 0x40; }
						if ( floor.isTeleportBit != 0 ) { flags |= 0x20; }
						if ( floor.isHazeBit != 0 ) { flags |= 0x01; }
						if ( floor.isFogBit != 0 ) { flags |= 0x02; }
						if ( floor.isMistBit != 0 ) { flags |= 0x04; }
						writer.Write( flags );
						// Second flag byte: monster house 0x02, view trap 0x04, boss house 0x08,
						// walkmap 0x10, viewmap 0x20, minimap 0x40, plus turn 0x80. Bit 0x01 stays
						// zero.
						flags = (byte)( 0 );
						if ( floor.isMonsterHouseBit != 0 ) { flags |= 0x02; }
						if ( floor.isViewTrapBit != 0 ) { flags |= 0x04; }
						if ( floor.isBossHouseBit != 0 ) { flags |= 0x08; }
						if ( floor.isWalkmapBit != 0 ) { flags |= 0x10; }
						if ( floor.isViewmapBit != 0 ) { flags |= 0x20; }
						if ( floor.isMinimapBit != 0 ) { flags |= 0x40; }
						if ( floor.isPlusTurnBit != 0 ) { flags |= 0x80; }
						writer.Write( flags );
					}
				}

				// ディレイ処理
				writer.Write( "delayEvent" );
				// No count is written here; the reader relies on the byte count in the stage
				// header.
				int count = mm.delayEventList.Count;
				for ( int i = 0; i < count; i++ ){
					writer.Write( mm.delayEventList[i].function );
					writer.Write( mm.delayEventList[i].param );
					writer.Write( (float)mm.delayEventList[i].delayTime );
					writer.Write( (bool)mm.delayEventList[i].deleteFlag );
					// Coordinates are cut to one byte each, so they round-trip only for values 0
					// to 255.
					writer.Write( (byte)mm.delayEventList[i].point.x );
					writer.Write( (byte)mm.delayEventList[i].point.y );
				}

				// トリガー
				writer.Write( "triggerEvent" );
				// Trigger records follow the same rule, with their count taken from the stage
				// header.
				count = mm.triggerEventList.Count;
				for ( int i = 0; i < count; i++ ){
					writer.Write( mm.triggerEventList[i].TargetId );
					writer.Write( mm.triggerEventList[i].command );
					writer.Write( mm.triggerEventList[i].goalCommand );
					writer.Write( (byte)mm.triggerEventList[i].point.x );
					writer.Write( (byte)mm.triggerEventList[i].point.y );
					writer.Write( (byte)mm.triggerEventList[i].triggerType );
					writer.Write( mm.triggerEventList[i].isActiveBit );
				}

				// プレイヤー
				writer.Write( "player" );
				PlayerClass player = pm.playerClass;
				// Empty leading string, as also written before each bag, enemy and item record.
				writer.Write( string.Empty );
				writer.Write( (float)player.recoveryPoint );
				writer.Write( (float)player.stepRate );
				writer.Write( (float)player.burstRate );
				writer.Write( (float)player.goldRate );
				writer.Write( (float)player.expRate );
				writer.Write( (uint)player.experience );
				writer.Write( (uint)player.visitRoomBit );
				writer.Write( (uint)player.gold );
				writer.Write( (ushort)player.fang );

				// Casting a negative value to ushort would wrap; -3 would become 65533. Zero is
				// written instead.
				if ( player.hitPoint <= 0 ){
					// 0 以下のときセーブデータが破損するため保険
					writer.Write( (ushort)0 );
				} else {
					writer.Write( (ushort)player.hitPoint );
				}

				writer.Write( (ushort)player.maxHitPoint );
				writer.Write( (ushort)player.tacticalPoint );
				writer.Write( (ushort)player.attack );
				writer.Write( (ushort)player.defense );
				writer.Write( (ushort)player.adjust.maxHP );
				writer.Write( (ushort)player.adjust.attack );
				writer.Write( (ushort)player.adjust.defense );
				writer.Write( (ushort)player.adjust.critical );
				writer.Write( (ushort)player.adjust.miss );
				writer.Write( (ushort)player.adjust.sneak );
				writer.Write( (ushort)player.adjust.cureRate );
				writer.Write( (ushort)player.adjust.getGold );
				writer.Write( (ushort)player.maxCost );
				writer.Write( (ushort)player.cost );
				// Records the length of fangskillparam. The equipment loop below always writes
				// three slots.
				writer.Write( (ushort)player.fangskillparam.Length );

				writer.Write( (ushort)player.satiety );
				writer.Write( (ushort)player.adjust.satiety );
				writer.Write( (ushort)player.maxSatiety );

				writer.Write( (short)player.agilityCounter );
				writer.Write( (short)player.agility );
				writer.Write( player.name );
				// The fang collection is stored as JSON text inside one length-prefixed string.
				writer.Write( (string)JsonConvert.SerializeObject( player.getFangs ) );
				writer.Write( (byte)player.position.x );
				writer.Write( (byte)player.position.y );
				writer.Write( (byte)player.direction );
				writer.Write( (byte)player.attackPercent );
				writer.Write( (byte)player.defensePercent );
				writer.Write( (byte)player.strengthPercent );
				writer.Write( (byte)player.inRoomNo );
				writer.Write( (byte)player.turnCounter );
				writer.Write( (byte)player.level );
				writer.Write( (byte)player.arrow );
				writer.Write( (byte)player.continueCount );
				writer.Write( (byte)player.sleepRateCount );
				writer.Write( (byte)player.deepSleepRateCount );
				writer.Write( (byte)player.dormantRateCount );
				writer.Write( (byte)player.bindRateCount );
				writer.Write( (byte)player.stunRateCount );
				writer.Write( (byte)player.poisonRateCount );
				writer.Write( (byte)player.paralysisRateCount );
				writer.Write( (byte)player.blindRateCount );
				writer.Write( (byte)player.hallucinatoryRateCount );
				writer.Write( (byte)player.confuseRateCount );
				writer.Write( (byte)player.petrificationRateCount );
				writer.Write( (byte)player.weakenedRateCount );
				writer.Write( (byte)player.powerUpRateCount );
				writer.Write( (byte)player.powerDownRateCount );
				writer.Write( (byte)player.berserkRateCount );
				writer.Write( (byte)player.protectRateCount );
				writer.Write( (byte)player.silenceRateCount );
				writer.Write( (byte)player.shellRateCount );
				writer.Write( (byte)player.sneakRateCount );
				writer.Write( (byte)player.invisibleRateCount );
				writer.Write( (byte)player.regenRateCount );
				writer.Write( (byte)player.hasteRateCount );
				writer.Write( (byte)player.slowRateCount );
				writer.Write( (byte)player.mapEyeRateCount );
				writer.Write( (byte)player.enemyEyeRateCount );
				writer.Write( (byte)player.itemEyeRateCount );
				writer.Write( (byte)player.trapEyeRateCount );
				writer.Write( (byte)player.invincibleRateCount );
				writer.Write( (byte)player.sleepParalysisRateCount );
				writer.Write( (byte)player.keepBraveRateCount );
				writer.Write( (byte)player.strength );
				writer.Write( (byte)player.maxStrength );
				writer.Write( (byte)player.additionalHunger );
				writer.Write( (byte)player.hungerCounter );
				writer.Write( (bool)player.nextAttackMustHit );
				writer.Write( (bool)player.nextAttackMustCritical );
				writer.Write( (bool)player.braveChainInTurn );
				writer.Write( (bool)player.braveSkillInTurn );
				// braveSkillsInTurn entries 0, 1 and 2 map to bits 0x01, 0x02 and 0x04.
				flags = (byte)( 0 );
				if ( player.braveSkillsInTurn[0] ) { flags |= 0x01; }
				if ( player.braveSkillsInTurn[1] ) { flags |= 0x02; }
				if ( player.braveSkillsInTurn[2] ) { flags |= 0x04; }
				writer.Write( (byte)flags );
				writer.Write( player.killCountInTurn );
				writer.Write( player.killChainCount );
				writer.Write( player.overkillCount );
				writer.Write( (int)player.killType );
				writer.Write( player.killTypeParam );
				writer.Write( player.braveChainCount );
				flags = (byte)( 0 );
				if ( player.IsActiveTurn ) { flags |= 0x01; }
				writer.Write( (byte)flags );
				flags = (byte)( 0 );
				// Packs four per-turn flags into the low four bits.
				if ( player.IsNightEye ) { flags |= 0x01; }
				if ( player.IsCompulsionTurnRecovery ) { flags |= 0x02; }
				if ( player.IsUsedItem ) { flags |= 0x04; }
				if ( player.IsUsedSkill ) { flags |= 0x08; }
				writer.Write( (byte)flags );

				// 実績用カウンタ
				writer.Write( player.countKilledEnemy );
				writer.Write( player.countSwingStaff );
				writer.Write( player.countShotArrow );
				writer.Write( player.countReadScrool );
				writer.Write( player.countDrinkPotion );
				writer.Write( player.countUseSkill );
				writer.Write( player.countBootedTrap );
				writer.Write( player.countMaxCombo );
				writer.Write( player.countMaxHitPoint );
				// Writes an int zero after the counters, adding four bytes to the layout.
				writer.Write( 0 );

				// ファング装備情報
				for ( int i = 0; i < 3; i++ ){
					// Needs fangskillparam and equippedFangs to have at least three entries. An
					// empty slot writes int zeros and false, so the reader sees the same field
					// sequence either way.
					writer.Write( player.fangskillparam[i] );
					if ( player.equippedFangs[i].fang != null ){
						writer.Write( (int)player.equippedFangs[i].fang.Id );
						writer.Write( player.equippedFangs[i].burstCost );
						writer.Write( player.equippedFangs[i].burstPoint );
						writer.Write( player.equippedFangs[i].skillCooldown );
						writer.Write( (bool)player.equippedFangs[i].bursted );
					} else {
						writer.Write( 0 );
						writer.Write( 0 );
						writer.Write( 0 );
						writer.Write( 0 );
						writer.Write( (bool)false );
					}
				}

				// 属性攻撃
				for ( int i = 0; i < 8; i++ ){
					// Eight element entries, written as interleaved attack and defense pairs of
					// shorts.
					writer.Write( (short)player.elementAttack[i] );
					writer.Write( (short)player.elementDefense[i] );
				}

				// 鞄
				writer.Write( "playerBag" );
				// All 64 bag slots are written, including empty ones, matching the 64 in the stage
				// header.
				for ( int i = 0; i < 64; i++ ){
					writer.Write( (string)string.Empty );
					writer.Write( player.bag[i].sortValue );
					writer.Write( (ushort)player.bag[i].excelId );
					writer.Write( (byte)player.bag[i].itemNo );
					writer.Write( (byte)player.bag[i].durability );
					writer.Write( (byte)player.bag[i].attackAdjust );
					writer.Write( (byte)player.bag[i].defenseAdjust );
					writer.Write( (byte)player.bag[i].attackPercent );
					writer.Write( (byte)player.bag[i].defensePercent );
					writer.Write( (byte)player.bag[i].stackCount );
					flags = (byte)( 0 );
					// Bag flags: notification 0x01, equipped 0x02, judged 0x04, cursed 0x08,
					// coated 0x10, picked up 0x20.
					if ( player.bag[i].IsGetNotification ) { flags |= 0x01; }
					if ( player.bag[i].IsEquipment ) { flags |= 0x02; }
					if ( player.bag[i].IsJudge ) { flags |= 0x04; }
					if ( player.bag[i].IsCurse ) { flags |= 0x08; }
					if ( player.bag[i].IsCoating ) { flags |= 0x10; }
					if ( player.bag[i].IsPickuped ) { flags |= 0x20; }
					writer.Write( flags );
				}

				// 敵
				writer.Write( "enemy" );
				// actionList holds indices into em.enemyClasses. Only enemies listed there are
				// saved, in list order.
				foreach ( int i in em.actionList ){
					EnemyClass enemy = em.enemyClasses[i];
					
					writer.Write( string.Empty );
					writer.Write( enemy.DriverParamToString() );
					writer.Write( (float)enemy.powerUpValue );
					writer.Write( (float)enemy.floatParam1 );
					writer.Write( (float)enemy.floatParam2 );
					writer.Write( (float)enemy.floatParam3 );
					writer.Write( (float)enemy.floatParam4 );
					writer.Write( enemy.intParam1 );
					writer.Write( enemy.intParam2 );
					writer.Write( enemy.intParam3 );
					writer.Write( enemy.intParam4 );
					writer.Write( enemy.excelId );
					writer.Write( enemy.mimeticExcelId );

					// Same zero clamp as the player. A negative hit point would otherwise wrap as
					// a ushort.
					if ( enemy.hitPoint <= 0 ){
						// 0 以下のときセーブデータが破損するため保険
						writer.Write( (ushort)0 );
					} else {
						writer.Write( (ushort)enemy.hitPoint );
					}

					writer.Write( (ushort)enemy.maxHitPoint );
					writer.Write( (ushort)enemy.tacticalPoint );
					writer.Write( (ushort)enemy.attack );
					writer.Write( (ushort)enemy.defense );
					writer.Write( (ushort)enemy.haveExperience );
					writer.Write( (ushort)enemy.gold );
					writer.Write( (ushort)enemy.haveFangNo );
					writer.Write( (ushort)enemy.haveFangLevel );
					writer.Write( (ushort)enemy.haveFangPlusHp );
					writer.Write( (ushort)enemy.haveFangPlusAttack );
					writer.Write( (ushort)enemy.haveFangPlusDefense );

					writer.Write( (short)enemy.agilityCounter );
					writer.Write( (short)enemy.agility );
					// Enemy number and positions are single bytes, so they are limited to 0 to
					// 255.
					writer.Write( (byte)enemy.enemyNo );
					writer.Write( (byte)enemy.position.x );
					writer.Write( (byte)enemy.position.y );
					writer.Write( (byte)enemy.targetPosition.x );
					writer.Write( (byte)enemy.targetPosition.y );
					writer.Write( (byte)enemy.direction );
					writer.Write( (byte)enemy.level );
					writer.Write( (byte)enemy.moveWaitCounter );
					writer.Write( (byte)enemy.sleepRateCount );
					writer.Write( (byte)enemy.deepSleepRateCount );
					writer.Write( (byte)enemy.dormantRateCount );
					writer.Write( (byte)enemy.bindRateCount );
					writer.Write( (byte)enemy.bind2RateCount );
					writer.Write( (byte)enemy.stunRateCount );
					writer.Write( (byte)enemy.poisonRateCount );
					writer.Write( (byte)enemy.paralysisRateCount );
					writer.Write( (byte)enemy.blindRateCount );
					writer.Write( (byte)enemy.hallucinatoryRateCount );
					writer.Write( (byte)enemy.confuseRateCount );
					writer.Write( (byte)enemy.petrificationRateCount );
					writer.Write( (byte)enemy.weakenedRateCount );
					writer.Write( (byte)enemy.powerUpRateCount );
					writer.Write( (byte)enemy.powerDownRateCount );
					writer.Write( (byte)enemy.berserkRateCount );
					writer.Write( (byte)enemy.protectRateCount );
					writer.Write( (byte)enemy.silenceRateCount );
					writer.Write( (byte)enemy.silence2RateCount );
					writer.Write( (byte)enemy.shellRateCount );
					writer.Write( (byte)enemy.sneakRateCount );
					writer.Write( (byte)enemy.invisibleRateCount );
					writer.Write( (byte)enemy.regenRateCount );
					writer.Write( (byte)enemy.hasteRateCount );
					writer.Write( (byte)enemy.slowRateCount );
					writer.Write( (byte)enemy.invincibleRateCount );
					writer.Write( (byte)enemy.sleepParalysisRateCount );
					writer.Write( (byte)enemy.haveItemNo );
					writer.Write( (byte)enemy.inRoomNo );
					writer.Write( (byte)enemy.turnCounter );
					writer.Write( (byte)enemy.elementType );
					writer.Write( (byte)enemy.actionMode );
					writer.Write( (byte)enemy.moveStopCounter );

					// Three flag bytes follow: the active-turn bit, then five awareness bits, then
					// all eight generic bit parameters.
					flags = (byte)( 0 );
					if ( enemy.IsActiveTurn ) { flags |= 0x01; }
					writer.Write( flags );
					
					flags = (byte)( 0 );
					if ( enemy.IsViewPlayer ) { flags |= 0x01; }
					if ( enemy.IsAttackedPlayer ) { flags |= 0x02; }
					if ( enemy.IsMinimap ) { flags |= 0x04; }
					if ( enemy.IsEscapePlayer ) { flags |= 0x08; }
					if ( enemy.IsDangerEscape ) { flags |= 0x10; }
					writer.Write( flags );

					flags = (byte)( 0 );
					if ( enemy.IsBitParam1 ) { flags |= 0x01; }
					if ( enemy.IsBitParam2 ) { flags |= 0x02; }
					if ( enemy.IsBitParam3 ) { flags |= 0x04; }
					if ( enemy.IsBitParam4 ) { flags |= 0x08; }
					if ( enemy.IsBitParam5 ) { flags |= 0x10; }
					if ( enemy.IsBitParam6 ) { flags |= 0x20; }
					if ( enemy.IsBitParam7 ) { flags |= 0x40; }
					if ( enemy.IsBitParam8 ) { flags |= 0x80; }
					writer.Write( flags );
				}

				// 床アイテム
				writer.Write( "item" );
				// Records follow the dictionary's enumeration order. The key itself is not
				// written; itemNo is.
				foreach(int id in mm.itemDict.Keys){
					MAP.ITEM.DATA item = mm.itemDict[id];
					writer.Write( (string)string.Empty );
					writer.Write( (ushort)item.excelId );
					writer.Write( (ushort)item.stackCount );
					
					writer.Write( (byte)item.itemNo );
					writer.Write( (byte)item.durability );
					writer.Write( (byte)item.attackAdjust );
					writer.Write( (byte)item.defenseAdjust );
					writer.Write( (byte)item.attackPercent );
					writer.Write( (byte)item.defensePercent );
					// Item flags: 0x02 marks an item on the floor and 0x80 a shown item. Bit 0x40
					// stays zero.
					flags = (byte)( 0 );
					if ( item.IsGetNotification ) { flags |= 0x01; }
					if ( item.IsFloor ) { flags |= 0x02; }
					if ( item.IsJudge ) { flags |= 0x04; }
					if ( item.IsCurse ) { flags |= 0x08; }
					if ( item.IsCoating ) { flags |= 0x10; }
					if ( item.IsPickuped ) { flags |= 0x20; }
					if ( item.IsShow ) { flags |= 0x80; }
					writer.Write( flags );
				}

				// One byte per map cell, addressed as y * MAX_WIDTH + x. A point whose index
				// reaches 2856 makes the array access throw.
				int num = 2856;
				byte[] b = new byte[num];
				int i_po;
				for ( i_po = 0; i_po < mm.startPointList.Count; i_po++ ){
					// Start points set 0x10 and teleport points set 0x20. A cell that is both ends
					// up with 0x30.
					b[( mm.startPointList[i_po].y * MAP.CONST.MAX_WIDTH + mm.startPointList[i_po].x )] |= 0x10;
				}
				for ( i_po = 0; i_po < mm.teleportPointList.Count; i_po++ ){
					b[( mm.teleportPointList[i_po].y * MAP.CONST.MAX_WIDTH + mm.teleportPointList[i_po].x )] |= 0x20;
				}
				for ( i_po = 0; i_po < mm.goalPointList.Count; i_po++ ){
					// The goal point's own Value is ORed in, so its bits combine with any start or
					// teleport bits already set.
					b[( mm.goalPointList[i_po].y * MAP.CONST.MAX_WIDTH + mm.goalPointList[i_po].x )] |= (byte)mm.goalPointList[i_po].Value;
				}
				writer.Write( "mapdata1" );
				// Written as raw bytes with no length prefix, so the reader must know the fixed
				// size.
				for ( i_po = 0; i_po < num; i_po++ ){
					writer.Write( (byte)( b[i_po] ) );
				}

				// 部屋
				writer.Write( "mapdata2" );
				writer.Write( (ushort)mm.maxRoomNo );
				// Rooms are numbered 1 through maxRoomNo. roomDict must contain every number in
				// that range, or the lookup throws.
				for ( int i_room = 1; i_room <= mm.maxRoomNo; i_room++ ){
					writer.Write( (string)mm.roomDict[i_room].eventCommand );
					writer.Write( (ushort)mm.roomDict[i_room].position.Count );
					for ( int i_position = 0; i_position < mm.roomDict[i_room].position.Count; i_position++ ){
						writer.Write( (ushort)mm.roomDict[i_room].position[i_position].x );
						writer.Write( (ushort)mm.roomDict[i_room].position[i_position].y );
					}
					writer.Write( (ushort)mm.roomDict[i_room].maskPattern.Count );
					// Each mask entry is written as a key and value pair, both narrowed to ushort.
					foreach ( KeyValuePair<int, int> mask in mm.roomDict[i_room].maskPattern ){
						writer.Write( (ushort)mask.Key );
						writer.Write( (ushort)mask.Value );
					}
				}

				// 敵配置
				writer.Write( "mapdata3" );
				// The number of placement groups is stored as one byte, followed by each key and
				// its list of points.
				writer.Write( (byte)mm.enemyPointDictList.Count );
				foreach ( KeyValuePair<int, List<POINTINT>> point in mm.enemyPointDictList ){
					writer.Write( (ushort)point.Key );
					writer.Write( (ushort)point.Value.Count );
					for ( int i_placement = 0; i_placement < point.Value.Count; i_placement++ ){
						writer.Write( (byte)point.Value[i_placement].x );
						writer.Write( (byte)point.Value[i_placement].y );
						// Written at the width of POINTINT.Value's own type, with no cast.
						writer.Write( point.Value[i_placement].Value );
					}
				}
			}
		}
	}
}
