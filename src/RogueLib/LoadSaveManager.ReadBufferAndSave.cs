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
		/// Holds one parsed save record. The fixed 42 × 68 floor array matches the grid size that
		/// WriteStream writes.
		/// </summary>
		private class ReadBuffer
		{
			public LOADSAVE.GameHeader gameHeaderData = new LOADSAVE.GameHeader ();				// ゲーム用ヘッダーデータ
			public LOADSAVE.StageHeader stageHeaderData = new LOADSAVE.StageHeader ();			// 階層用ヘッダーデータ
			public LOADSAVE.Floor[,] floorData = new LOADSAVE.Floor[42, 68];	// 床データ
			public LOADSAVE.Player playerData = new LOADSAVE.Player ();							// プレイヤーデータ
			public List<LOADSAVE.DelayEvent> delayEventList = new List<LOADSAVE.DelayEvent> ();	// ディレイ処理データ
			public List<LOADSAVE.TriggerEvent> triggerEventList = new List<LOADSAVE.TriggerEvent> ();	// トリガー処理データ
			public List<LOADSAVE.PlayerBag> playerBagList = new List<LOADSAVE.PlayerBag> ();	// 鞄データ
			public List<LOADSAVE.Enemy> enemyList = new List<LOADSAVE.Enemy> ();					// 敵データ
			public List<LOADSAVE.Item> itemList = new List<LOADSAVE.Item> ();						// 床に置いてあるアイテムデータ
			public Dictionary<int, MAP.ROOM.DATA> roomDict = new Dictionary<int, MAP.ROOM.DATA> ();		// 部屋ごとのデータ
			public Dictionary<int, List<POINTINT>> enemyTypeDict = new Dictionary<int, List<POINTINT>> ();	// 敵を種類ごとにまとめて出力するとき用の情報
			public List<POINT> startPointList = new List<POINT> ();					// スタート地点
			public List<POINT> teleportPointList = new List<POINT> ();				// 帰還スポット
			public List<POINTINT> goalPointList = new List<POINTINT> ();				// 昇り降り地点
			public int maxRoomNo;															// 最大部屋番号

			// データのリセット
			public void Reset ()
			{
  				// Reset swaps in new instances instead of clearing the old ones, so any caller
  				// still holding a previous list or array keeps the old data.
  				gameHeaderData = new LOADSAVE.GameHeader ();
				stageHeaderData = new LOADSAVE.StageHeader ();
				floorData = new LOADSAVE.Floor[42, 68];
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
 		/// Saves the current run to the next numbered state slot, then records the new slot number
 		/// and key. It does nothing while saving is disabled. The save timer is pushed forward
 		/// before any work is done, so a failed save is not retried on every frame.
 		/// </summary>
 		public void Save()
		{
			ErrorMessage = string.Empty;



			// セーブステート禁止中はセーブしない
			if ( !isEnableSaveFlag ){
				Configure.Condition( "Dev", () => { Debug.Log( "Save cancel" ); } );
				return;
			}

			nextSaveTime = Time.timeSinceLevelLoad + NEXT_SAVE_TIME;

			// 保存
			bool newLogic = false;
			Configure.Condition( "Dev.stateSave", () => { newLogic = true; } );
			// In the default path the state is serialized fresh on every call. In the
			// "Dev.stateSave" path, the snapshot made earlier by SaveBuffer is used instead, and
			// nothing happens if no snapshot exists yet.
			if ( !newLogic ){
				string path = FileIOManager.PersistentDataPath + "state" + PellevoLib.CS.DataPrefs.GetNextNo ("state") + ".dat";
				using ( MemoryStream stream = new MemoryStream () ) {
					stream.Seek (0, SeekOrigin.Begin);
					WriteStream (stream);
					stream.Flush ();
					// 暗号化
					PellevoLib.FileEncryptDecrypt fileEncryptDecrypt = new PellevoLib.FileEncryptDecrypt ();

					int nextNum;
					string nextKey;
					// GetBuffer returns the stream's whole internal array, which can be longer
					// than the data written, so any bytes past the written length go into the file
					// as well. SaveBuffer uses ToArray instead, which copies only the written
					// bytes.
					fileEncryptDecrypt.EncryptSave (path, rgbKey, stream.GetBuffer (), out nextNum, out nextKey);

					// The size and hash reported by EncryptSave are stored only after the
					// file write returns, so the next save and the next load use the updated
					// values.
					PellevoLib.CS.DataPrefs.SetNext ("state", nextNum, nextKey);

					//旧セーブデータの削除
					if (File.Exists (Application.persistentDataPath + "/RogueState.bytes")) {
						try{
							File.Delete (Application.persistentDataPath + "/RogueState.bytes");
							Debug.Log ("<color=red><b>[delete] RogueState</b></color>");
						}
						catch{}
					}
				}

				Configure.Condition( "SaveLoad.DebugLog.FileName", () => { Debug.Log( "<color=red><b>[save] " + path + "</b></color>" ); } );
				Configure.Condition( "Dev", () => { Debug.Log( "state save:" + path ); } );

				return;
			}
			if ( saveData == null ){
				return;
			}

			string path2 = FileIOManager.PersistentDataPath + "state" + PellevoLib.CS.DataPrefs.GetNextNo ("state") + ".dat";
			// The held snapshot stays XOR-masked. Only a copy is unmasked for writing, so saveData
			// can be saved again later.
			byte[] saveData2 = (byte[])saveData.Clone ();
			FileCrypt.DecryptXOR( saveData2, Encoding.UTF8.GetBytes( xorKey ) );



			// 暗号化
 			PellevoLib.FileEncryptDecrypt fileEncryptDecrypt2 = new PellevoLib.FileEncryptDecrypt ();

 			int nextNum2;
 			string nextKey2;
 			fileEncryptDecrypt2.EncryptSave( path2, rgbKey, saveData2, out nextNum2, out nextKey2 );

 			PellevoLib.CS.DataPrefs.SetNext ("state", nextNum2, nextKey2);

			//旧セーブデータの削除
			if (File.Exists (Application.persistentDataPath + "/RogueState.bytes")) {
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
		/// Call this repeatedly, for example once per frame. It saves only after NEXT_SAVE_TIME
		/// seconds have passed since the last save attempt.
		/// </summary>
		public void StateSaveWaitTimes()
		{
			if ( nextSaveTime < Time.timeSinceLevelLoad ){
				Save();
			}
		}

		/// <summary>
		/// Captures a snapshot of the current state for the timed save and keeps it XOR-masked
		/// while it sits in memory. It does nothing unless "Dev.stateSave" is active.
		/// </summary>
		public void SaveBuffer()
		{
			bool newLogic = false;
			Configure.Condition( "Dev.stateSave", () => { newLogic = true; } );
			if ( !newLogic ){
				return;
			}


			// 保存
			using ( MemoryStream stream = new MemoryStream () ) {
				stream.Seek (0, SeekOrigin.Begin);
				WriteStream (stream);
				stream.Flush ();
				saveData = stream.ToArray ();
				FileCrypt.EncryptXOR( saveData, Encoding.UTF8.GetBytes( xorKey ) );
			}
		}

		/// <summary>
		/// Writes the whole run state as one sequential binary record. Field order and width define
		/// the file format, so any added, removed or resized field must be matched by the reader,
		/// and VERSION should change with it. The BinaryWriter's using block disposes it at the
		/// end, and that also closes the stream passed in.
		/// </summary>
		private void WriteStream( MemoryStream stream )
		{
			RogueEngine re = RogueEngine.Instance;
			MapManager mm = MapManager.Instance;
			PlayerManager pm = PlayerManager.Instance;
			EnemyManager em = EnemyManager.Instance;

			// ゲーム用ヘッダー
			using ( BinaryWriter writer2 = new BinaryWriter ( stream ) ) {
				// The string tags ("game", "stage", "floor" and so on) mark the start of each
				// section. The reader has to meet the same tags, in the same order, so sections
				// must never be reordered or renamed.
				writer2.Write( "game" );
				writer2.Write( VERSION );
				writer2.Write( re.SystemData.isStartBit );
				writer2.Write( re.SystemData.gameSeed );
				writer2.Write( re.SystemData.stageDropFangs );
				writer2.Write( re.SystemData.bgmAfterContinue );
				writer2.Write( re.SystemData.playGuid );
				writer2.Write( string.Empty );
				writer2.Write( (float)re.SystemData.playTime );
				writer2.Write( (ushort)re.SystemData.stageStepCount );
				writer2.Write( (ushort)re.SystemData.floorStepCount );
				byte _bak;
				_bak = (byte)( 0 );
				if ( re.SystemData.isClear ) { _bak |= (byte)0x01; }
				writer2.Write( _bak );

				// 階層用ヘッダー
				writer2.Write( "stage" );
				writer2.Write( string.Empty );
				writer2.Write( RogueDataManager.Random.Seed );
				writer2.Write( RogueDataManager.Random.Counter );
				writer2.Write( re.Stage.dungeonId );
				writer2.Write( re.Stage.stageId );
				writer2.Write( mm.NextStageId );
				writer2.Write( re.Stage.isTeleportReadyFlag );
				// These counts are single bytes, so each list must stay at 255 entries or fewer. A
				// larger count wraps, and the header would then disagree with the records written
				// after it.
				writer2.Write( (byte)mm.delayEventList.Count );
				writer2.Write( (byte)mm.triggerEventList.Count );
				// The bag always writes exactly 64 slots, so the count here is fixed at 64 and
				// does not depend on how many slots are in use.
				writer2.Write( (byte)64 );
				writer2.Write( (byte)em.actionList.Count );
				writer2.Write( (byte)mm.itemDict.Count );

				// 床
				writer2.Write( "floor" );
				// The floor grid is written row by row, y outer and x inner, 68 × 42 = 2856
				// records. The reader has to walk it in the same order, or the tiles end up
				// transposed.
				for ( int y = 0; y < 68; y++ ){
					for ( int x = 0; x < 42; x++ ){
						var floor = mm.mapArray[x, y];
						writer2.Write( floor.eventCommand );
						writer2.Write( floor.goalCommand );
						writer2.Write( (ushort)floor.baseMapChipId );
						writer2.Write( (ushort)floor.backMapChipId );
						writer2.Write( (ushort)floor.backFrontMapChipId );
						writer2.Write( (ushort)floor.frontMapChipId );
						writer2.Write( floor.roomNo );
						writer2.Write( floor.enemyNo );
						writer2.Write( floor.itemNo );
						writer2.Write( floor.trapExcelId );
						writer2.Write( floor.floorBit );
						writer2.Write( floor.elementPositiveBit );
						writer2.Write( floor.elementNegativeBit );
						writer2.Write( floor.walkMoveBit );
						writer2.Write( floor.flyMoveBit );
						writer2.Write( floor.directAttackBit );
						writer2.Write( floor.rangeAttackBit );
						writer2.Write( (byte)floor.enemyDirection );
						writer2.Write( floor.isObstacles );
						writer2.Write( floor.isSlantProtection );
						_bak = (byte)( 0 );
						if ( floor.isDoorBit != 0 ) { _bak |= 0x80; }
						if ( floor.isWalkBit != 0 ) { _bak |= 0x40; }
						if ( floor.isTeleportBit != 0 ) { _bak |= 0x20; }
						if ( floor.isHazeBit != 0 ) { _bak |= 0x01; }
						if ( floor.isFogBit != 0 ) { _bak |= 0x02; }
						if ( floor.isMistBit != 0 ) { _bak |= 0x04; }
						writer2.Write( _bak );
						_bak = (byte)( 0 );
						if ( floor.isMonsterHouseBit != 0 ) { _bak |= 0x02; }
						if ( floor.isViewTrapBit != 0 ) { _bak |= 0x04; }
						if ( floor.isBossHouseBit != 0 ) { _bak |= 0x08; }
						if ( floor.isWalkmapBit != 0 ) { _bak |= 0x10; }
						if ( floor.isViewmapBit != 0 ) { _bak |= 0x20; }
						if ( floor.isMinimapBit != 0 ) { _bak |= 0x40; }
						if ( floor.isPlusTurnBit != 0 ) { _bak |= 0x80; }
						writer2.Write( _bak );
					}
				}

				// ディレイ処理
				writer2.Write( "delayEvent" );
				int count = mm.delayEventList.Count;
				for ( int i = 0; i < count; i++ ){
					writer2.Write( mm.delayEventList[i].function );
					writer2.Write( mm.delayEventList[i].param );
					writer2.Write( (float)mm.delayEventList[i].delayTime );
					writer2.Write( (bool)mm.delayEventList[i].deleteFlag );
					// Points are stored as single bytes, which is enough for the 42 × 68 map.
					writer2.Write( (byte)mm.delayEventList[i].point.x );
					writer2.Write( (byte)mm.delayEventList[i].point.y );
				}

				// トリガー
				writer2.Write( "triggerEvent" );
				count = mm.triggerEventList.Count;
				for ( int i = 0; i < count; i++ ){
					writer2.Write( mm.triggerEventList[i].TargetId );
					writer2.Write( mm.triggerEventList[i].command );
					writer2.Write( mm.triggerEventList[i].goalCommand );
					writer2.Write( (byte)mm.triggerEventList[i].point.x );
					writer2.Write( (byte)mm.triggerEventList[i].point.y );
					writer2.Write( (byte)mm.triggerEventList[i].triggerType );
					writer2.Write( mm.triggerEventList[i].isActiveBit );
				}

				// プレイヤー
				writer2.Write( "player" );
				PlayerClass player = pm.playerClass;
				writer2.Write( string.Empty );
				writer2.Write( (float)player.recoveryPoint );
				writer2.Write( (float)player.stepRate );
				writer2.Write( (float)player.burstRate );
				writer2.Write( (float)player.goldRate );
				writer2.Write( (float)player.expRate );
				writer2.Write( (uint)player.experience );
				writer2.Write( (uint)player.visitRoomBit );
				writer2.Write( (uint)player.gold );
				writer2.Write( (ushort)player.fang );

				// A negative value cast to ushort wraps to a large number, for example -1 becomes
				// 65535. Clamping to 0 keeps the saved HP from turning into a near-maximum value.
				if ( player.hitPoint <= 0 ){
					// 0 以下のときセーブデータが破損するため保険
					writer2.Write( (ushort)0 );
				} else {
					writer2.Write( (ushort)player.hitPoint );
				}

				writer2.Write( (ushort)player.maxHitPoint );
				writer2.Write( (ushort)player.tacticalPoint );
				writer2.Write( (ushort)player.attack );
				writer2.Write( (ushort)player.defense );
				writer2.Write( (ushort)player.adjust.maxHP );
				writer2.Write( (ushort)player.adjust.attack );
				writer2.Write( (ushort)player.adjust.defense );
				writer2.Write( (ushort)player.adjust.critical );
				writer2.Write( (ushort)player.adjust.miss );
				writer2.Write( (ushort)player.adjust.sneak );
				writer2.Write( (ushort)player.adjust.cureRate );
				writer2.Write( (ushort)player.adjust.getGold );
				writer2.Write( (ushort)player.maxCost );
				writer2.Write( (ushort)player.cost );
				// Only the length is written here. The three fangskillparam entries themselves are
				// written later, inside the equipped-fang loop.
				writer2.Write( (ushort)player.fangskillparam.Length );

				writer2.Write( (ushort)player.satiety );
				writer2.Write( (ushort)player.adjust.satiety );
				writer2.Write( (ushort)player.maxSatiety );

				writer2.Write( (short)player.agilityCounter );
				writer2.Write( (short)player.agility );
				writer2.Write( player.name );
				// The collected fangs are stored as one JSON string inside the binary stream, so
				// their shape follows Json.NET serialization rather than the fixed layout around
				// it.
				writer2.Write( (string)JsonConvert.SerializeObject( player.getFangs ) );
				writer2.Write( (byte)player.position.x );
				writer2.Write( (byte)player.position.y );
				writer2.Write( (byte)player.direction );
				writer2.Write( (byte)player.attackPercent );
				writer2.Write( (byte)player.defensePercent );
				writer2.Write( (byte)player.strengthPercent );
				writer2.Write( (byte)player.inRoomNo );
				writer2.Write( (byte)player.turnCounter );
				writer2.Write( (byte)player.level );
				writer2.Write( (byte)player.arrow );
				writer2.Write( (byte)player.continueCount );
				writer2.Write( (byte)player.sleepRateCount );
				writer2.Write( (byte)player.deepSleepRateCount );
				writer2.Write( (byte)player.dormantRateCount );
				writer2.Write( (byte)player.bindRateCount );
				writer2.Write( (byte)player.stunRateCount );
				writer2.Write( (byte)player.poisonRateCount );
				writer2.Write( (byte)player.paralysisRateCount );
				writer2.Write( (byte)player.blindRateCount );
				writer2.Write( (byte)player.hallucinatoryRateCount );
				writer2.Write( (byte)player.confuseRateCount );
				writer2.Write( (byte)player.petrificationRateCount );
				writer2.Write( (byte)player.weakenedRateCount );
				writer2.Write( (byte)player.powerUpRateCount );
				writer2.Write( (byte)player.powerDownRateCount );
				writer2.Write( (byte)player.berserkRateCount );
				writer2.Write( (byte)player.protectRateCount );
				writer2.Write( (byte)player.silenceRateCount );
				writer2.Write( (byte)player.shellRateCount );
				writer2.Write( (byte)player.sneakRateCount );
				writer2.Write( (byte)player.invisibleRateCount );
				writer2.Write( (byte)player.regenRateCount );
				writer2.Write( (byte)player.hasteRateCount );
				writer2.Write( (byte)player.slowRateCount );
				writer2.Write( (byte)player.mapEyeRateCount );
				writer2.Write( (byte)player.enemyEyeRateCount );
				writer2.Write( (byte)player.itemEyeRateCount );
				writer2.Write( (byte)player.trapEyeRateCount );
				writer2.Write( (byte)player.invincibleRateCount );
				writer2.Write( (byte)player.sleepParalysisRateCount );
				writer2.Write( (byte)player.keepBraveRateCount );
				writer2.Write( (byte)player.strength );
				writer2.Write( (byte)player.maxStrength );
				writer2.Write( (byte)player.additionalHunger );
				writer2.Write( (byte)player.hungerCounter );
				writer2.Write( (bool)player.nextAttackMustHit );
				writer2.Write( (bool)player.nextAttackMustCritical );
				writer2.Write( (bool)player.braveChainInTurn );
				writer2.Write( (bool)player.braveSkillInTurn );
				_bak = (byte)( 0 );
				if ( player.braveSkillsInTurn[0] ) { _bak |= 0x01; }
				if ( player.braveSkillsInTurn[1] ) { _bak |= 0x02; }
				if ( player.braveSkillsInTurn[2] ) { _bak |= 0x04; }
				writer2.Write( (byte)_bak );
				writer2.Write( player.killCountInTurn );
				writer2.Write( player.killChainCount );
				writer2.Write( player.overkillCount );
				writer2.Write( (int)player.killType );
				writer2.Write( player.killTypeParam );
				writer2.Write( player.braveChainCount );
				_bak = (byte)( 0 );
				if ( player.IsActiveTurn ) { _bak |= 0x01; }
				writer2.Write( (byte)_bak );
				_bak = (byte)( 0 );
				if ( player.IsNightEye ) { _bak |= 0x01; }
				if ( player.IsCompulsionTurnRecovery ) { _bak |= 0x02; }
				if ( player.IsUsedItem ) { _bak |= 0x04; }
				if ( player.IsUsedSkill ) { _bak |= 0x08; }
				writer2.Write( (byte)_bak );

				// 実績用カウンタ
				writer2.Write( player.countKilledEnemy );
				writer2.Write( player.countSwingStaff );
				writer2.Write( player.countShotArrow );
				writer2.Write( player.countReadScrool );
				writer2.Write( player.countDrinkPotion );
				writer2.Write( player.countUseSkill );
				writer2.Write( player.countBootedTrap );
				writer2.Write( player.countMaxCombo );
				writer2.Write( player.countMaxHitPoint );
				// This extra int keeps the counter block at a fixed width. The reader has to
				// consume it as well.
				writer2.Write( 0 );

				// ファング装備情報
				for ( int i = 0; i < 3; i++ ){
					writer2.Write( player.fangskillparam[i] );
					if ( player.equippedFangs[i].fang != null ){
						writer2.Write( (int)player.equippedFangs[i].fang.Id );
						writer2.Write( player.equippedFangs[i].burstCost );
						writer2.Write( player.equippedFangs[i].burstPoint );
						writer2.Write( player.equippedFangs[i].skillCooldown );
						writer2.Write( (bool)player.equippedFangs[i].bursted );
					} else {
						writer2.Write( 0 );
						writer2.Write( 0 );
						writer2.Write( 0 );
						writer2.Write( 0 );
						writer2.Write( (bool)false );
					}
				}

				// 属性攻撃
				for ( int i = 0; i < 8; i++ ){
					writer2.Write( (short)player.elementAttack[i] );
					writer2.Write( (short)player.elementDefense[i] );
				}

				// 鞄
				writer2.Write( "playerBag" );
				for ( int i = 0; i < 64; i++ ){
					writer2.Write( (string)string.Empty );
					writer2.Write( player.bag[i].sortValue );
					writer2.Write( (ushort)player.bag[i].excelId );
					writer2.Write( (byte)player.bag[i].itemNo );
					writer2.Write( (byte)player.bag[i].durability );
					writer2.Write( (byte)player.bag[i].attackAdjust );
					writer2.Write( (byte)player.bag[i].defenseAdjust );
					writer2.Write( (byte)player.bag[i].attackPercent );
					writer2.Write( (byte)player.bag[i].defensePercent );
					writer2.Write( (byte)player.bag[i].stackCount );
					_bak = (byte)( 0 );
					if ( player.bag[i].IsGetNotification ) { _bak |= 0x01; }
					if ( player.bag[i].IsEquipment ) { _bak |= 0x02; }
					if ( player.bag[i].IsJudge ) { _bak |= 0x04; }
					if ( player.bag[i].IsCurse ) { _bak |= 0x08; }
					if ( player.bag[i].IsCoating ) { _bak |= 0x10; }
					if ( player.bag[i].IsPickuped ) { _bak |= 0x20; }
					writer2.Write( _bak );
				}

				// 敵
				writer2.Write( "enemy" );
				// Only enemies listed in actionList are saved, in that order. The header's enemy
				// count comes from the same list, so the two always agree.
				foreach ( int i in em.actionList ){
					EnemyClass enemy = em.enemyClasses[i];
					
					writer2.Write( string.Empty );
					writer2.Write( enemy.DriverParamToString() );
					writer2.Write( (float)enemy.powerUpValue );
					writer2.Write( (float)enemy.floatParam1 );
					writer2.Write( (float)enemy.floatParam2 );
					writer2.Write( (float)enemy.floatParam3 );
					writer2.Write( (float)enemy.floatParam4 );
					writer2.Write( enemy.intParam1 );
					writer2.Write( enemy.intParam2 );
					writer2.Write( enemy.intParam3 );
					writer2.Write( enemy.intParam4 );
					writer2.Write( enemy.excelId );
					writer2.Write( enemy.mimeticExcelId );

					// The same clamp as for the player applies, so a dead or overkilled enemy is
					// saved with 0 HP rather than a wrapped value.
					if ( enemy.hitPoint <= 0 ){
						// 0 以下のときセーブデータが破損するため保険
						writer2.Write( (ushort)0 );
					} else {
						writer2.Write( (ushort)enemy.hitPoint );
					}

					writer2.Write( (ushort)enemy.maxHitPoint );
					writer2.Write( (ushort)enemy.tacticalPoint );
					writer2.Write( (ushort)enemy.attack );
					writer2.Write( (ushort)enemy.defense );
					writer2.Write( (ushort)enemy.haveExperience );
					writer2.Write( (ushort)enemy.gold );
					writer2.Write( (ushort)enemy.haveFangNo );
					writer2.Write( (ushort)enemy.haveFangLevel );
					writer2.Write( (ushort)enemy.haveFangPlusHp );
					writer2.Write( (ushort)enemy.haveFangPlusAttack );
					writer2.Write( (ushort)enemy.haveFangPlusDefense );

					writer2.Write( (short)enemy.agilityCounter );
					writer2.Write( (short)enemy.agility );
					writer2.Write( (byte)enemy.enemyNo );
					writer2.Write( (byte)enemy.position.x );
					writer2.Write( (byte)enemy.position.y );
					writer2.Write( (byte)enemy.targetPosition.x );
					writer2.Write( (byte)enemy.targetPosition.y );
					writer2.Write( (byte)enemy.direction );
					writer2.Write( (byte)enemy.level );
					writer2.Write( (byte)enemy.moveWaitCounter );
					writer2.Write( (byte)enemy.sleepRateCount );
					writer2.Write( (byte)enemy.deepSleepRateCount );
					writer2.Write( (byte)enemy.dormantRateCount );
					writer2.Write( (byte)enemy.bindRateCount );
					writer2.Write( (byte)enemy.bind2RateCount );
					writer2.Write( (byte)enemy.stunRateCount );
					writer2.Write( (byte)enemy.poisonRateCount );
					writer2.Write( (byte)enemy.paralysisRateCount );
					writer2.Write( (byte)enemy.blindRateCount );
					writer2.Write( (byte)enemy.hallucinatoryRateCount );
					writer2.Write( (byte)enemy.confuseRateCount );
					writer2.Write( (byte)enemy.petrificationRateCount );
					writer2.Write( (byte)enemy.weakenedRateCount );
					writer2.Write( (byte)enemy.powerUpRateCount );
					writer2.Write( (byte)enemy.powerDownRateCount );
					writer2.Write( (byte)enemy.berserkRateCount );
					writer2.Write( (byte)enemy.protectRateCount );
					writer2.Write( (byte)enemy.silenceRateCount );
					writer2.Write( (byte)enemy.silence2RateCount );
					writer2.Write( (byte)enemy.shellRateCount );
					writer2.Write( (byte)enemy.sneakRateCount );
					writer2.Write( (byte)enemy.invisibleRateCount );
					writer2.Write( (byte)enemy.regenRateCount );
					writer2.Write( (byte)enemy.hasteRateCount );
					writer2.Write( (byte)enemy.slowRateCount );
					writer2.Write( (byte)enemy.invincibleRateCount );
					writer2.Write( (byte)enemy.sleepParalysisRateCount );
					writer2.Write( (byte)enemy.haveItemNo );
					writer2.Write( (byte)enemy.inRoomNo );
					writer2.Write( (byte)enemy.turnCounter );
					writer2.Write( (byte)enemy.elementType );
					writer2.Write( (byte)enemy.actionMode );
					writer2.Write( (byte)enemy.moveStopCounter );

					_bak = (byte)( 0 );
					if ( enemy.IsActiveTurn ) { _bak |= 0x01; }
					writer2.Write( _bak );
					
					_bak = (byte)( 0 );
					if ( enemy.IsViewPlayer ) { _bak |= 0x01; }
					if ( enemy.IsAttackedPlayer ) { _bak |= 0x02; }
					if ( enemy.IsMinimap ) { _bak |= 0x04; }
					if ( enemy.IsEscapePlayer ) { _bak |= 0x08; }
					if ( enemy.IsDangerEscape ) { _bak |= 0x10; }
					writer2.Write( _bak );

					_bak = (byte)( 0 );
					if ( enemy.IsBitParam1 ) { _bak |= 0x01; }
					if ( enemy.IsBitParam2 ) { _bak |= 0x02; }
					if ( enemy.IsBitParam3 ) { _bak |= 0x04; }
					if ( enemy.IsBitParam4 ) { _bak |= 0x08; }
					if ( enemy.IsBitParam5 ) { _bak |= 0x10; }
					if ( enemy.IsBitParam6 ) { _bak |= 0x20; }
					if ( enemy.IsBitParam7 ) { _bak |= 0x40; }
					if ( enemy.IsBitParam8 ) { _bak |= 0x80; }
					writer2.Write( _bak );
				}

				// 床アイテム
				writer2.Write( "item" );
				// Floor items are written in dictionary key order. The key itself is not stored,
				// so the reader has to rebuild ids from the record contents or from their order.
				foreach(int id in mm.itemDict.Keys){
					MAP.ITEM.DATA item = mm.itemDict[id];
					writer2.Write( (string)string.Empty );
					writer2.Write( (ushort)item.excelId );
					writer2.Write( (ushort)item.stackCount );
					
					writer2.Write( (byte)item.itemNo );
					writer2.Write( (byte)item.durability );
					writer2.Write( (byte)item.attackAdjust );
					writer2.Write( (byte)item.defenseAdjust );
					writer2.Write( (byte)item.attackPercent );
					writer2.Write( (byte)item.defensePercent );
					_bak = (byte)( 0 );
					if ( item.IsGetNotification ) { _bak |= 0x01; }
					if ( item.IsFloor ) { _bak |= 0x02; }
					if ( item.IsJudge ) { _bak |= 0x04; }
					if ( item.IsCurse ) { _bak |= 0x08; }
					if ( item.IsCoating ) { _bak |= 0x10; }
					if ( item.IsPickuped ) { _bak |= 0x20; }
					if ( item.IsShow ) { _bak |= 0x80; }
					writer2.Write( _bak );
				}

				// 2856 is 42 × 68, one byte per map cell, indexed as y * 42 + x to match the
				// 42-wide, 68-tall floor grid. Each cell's byte ORs flags together: 0x10 marks a
				// start point, 0x20 a return spot, and the goal entry's Value is ORed in as is.
				// For example, a start point at (3, 2) sets bit 0x10 of b[2 * 42 + 3] = b[87]. A
				// goal Value that uses bit 0x10 or 0x20 cannot be told apart from those marks on
				// reload.
				int num = 2856;
				byte[] b = new byte[num];
				int i_po;
				for ( i_po = 0; i_po < mm.startPointList.Count; i_po++ ){
					b[( mm.startPointList[i_po].y * 42 + mm.startPointList[i_po].x )] |= 0x10;
				}
				for ( i_po = 0; i_po < mm.teleportPointList.Count; i_po++ ){
					b[( mm.teleportPointList[i_po].y * 42 + mm.teleportPointList[i_po].x )] |= 0x20;
				}
				for ( i_po = 0; i_po < mm.goalPointList.Count; i_po++ ){
					b[( mm.goalPointList[i_po].y * 42 + mm.goalPointList[i_po].x )] |= (byte)mm.goalPointList[i_po].Value;
				}
				writer2.Write( "mapdata1" );
				for ( i_po = 0; i_po < num; i_po++ ){
					writer2.Write( (byte)( b[i_po] ) );
				}

				// 部屋
				writer2.Write( "mapdata2" );
				writer2.Write( (ushort)mm.maxRoomNo );
				// Rooms are numbered from 1 to maxRoomNo with no gaps. Every number in that range
				// must exist in roomDict, or the indexer throws and the save is aborted.
				for ( int i_room = 1; i_room <= mm.maxRoomNo; i_room++ ){
					writer2.Write( (string)mm.roomDict[i_room].eventCommand );
					writer2.Write( (ushort)mm.roomDict[i_room].position.Count );
					for ( int i_po_1 = 0; i_po_1 < mm.roomDict[i_room].position.Count; i_po_1++ ){
						writer2.Write( (ushort)mm.roomDict[i_room].position[i_po_1].x );
						writer2.Write( (ushort)mm.roomDict[i_room].position[i_po_1].y );
					}
					writer2.Write( (ushort)mm.roomDict[i_room].maskPattern.Count );
					foreach ( KeyValuePair<int, int> mask in mm.roomDict[i_room].maskPattern ){
						writer2.Write( (ushort)mask.Key );
						writer2.Write( (ushort)mask.Value );
					}
				}

				// 敵配置
				writer2.Write( "mapdata3" );
				// The number of enemy types is stored in a byte, so more than 255 types would
				// wrap.
				writer2.Write( (byte)mm.enemyPointDictList.Count );
				foreach ( KeyValuePair<int, List<POINTINT>> point in mm.enemyPointDictList ){
					writer2.Write( (ushort)point.Key );
					writer2.Write( (ushort)point.Value.Count );
					for ( int i_po_2 = 0; i_po_2 < point.Value.Count; i_po_2++ ){
						writer2.Write( (byte)point.Value[i_po_2].x );
						writer2.Write( (byte)point.Value[i_po_2].y );
						writer2.Write( point.Value[i_po_2].Value );
					}
				}
			}
		}
	}
}
