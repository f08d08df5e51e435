/*
 * Reads a version-5 save stream into the shared readBuffer in one fixed order: the game header,
 * the stage header, then marked sections for the floor grid, delay events, trigger events, player,
 * bag, enemies, items and three map-data blocks. Before each section a length-prefixed marker
 * string is read and compared; on a mismatch the method logs a message and returns false. Any
 * exception thrown while reading is caught, logged and also gives false. The stage header's count
 * bytes decide how many delay events, trigger events, bag entries, enemies and items are read
 * later, so that header must come first. Fields read before a failure keep their new values in
 * readBuffer.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;
using System.Xml.Serialization;

namespace RogueLib
{
	/// <summary>セーブ・ロード関係</summary>
	public partial class LoadSaveManager:SingletonMonoBehaviour<LoadSaveManager>{
		
		/// <summary>ロードパック</summary>
		/// <returns>結果</returns>
		bool LoadBufferVersion5( System.IO.BinaryReader reader ) { try {
			#region ゲーム中 読み込み処理
			
			// ゲームヘッダー
			readBuffer.gameHeaderData.isStartBit	= reader.ReadByte();		// プレイ中フラグビット
			// Every field is read with a fixed width in a fixed order, and that order must match
			// the stream exactly. Reading one field with a different width shifts every later
			// field, and the next marker comparison then usually fails.
			readBuffer.gameHeaderData.gameSeed		= reader.ReadInt32();		// ゲームランダム値
			// ReadString reads a 7-bit-encoded length prefix and then that many encoded bytes.
			// Strings therefore take a variable number of bytes, and every later offset depends on
			// their contents.
			readBuffer.gameHeaderData.stageDropFangs	= reader.ReadString();		// かいしんのいちげきで入手した牙
			readBuffer.gameHeaderData.bgmAfterContinue	= reader.ReadString();		// 塔外コンティニュー時の戻り先階数
			readBuffer.gameHeaderData.playGuid		= reader.ReadString();		// 開始時刻識別ID
			readBuffer.gameHeaderData.exParam		= reader.ReadString();		// 拡張パラメータ
			readBuffer.gameHeaderData.playTime		= reader.ReadSingle();		// プレイ経過時間（秒）
			// Both step counters are unsigned 16-bit values, so each holds 0 to 65535.
			readBuffer.gameHeaderData.stageStepCount	= reader.ReadUInt16();		// 踏破ステージ数
			readBuffer.gameHeaderData.floorStepCount	= reader.ReadUInt16();		// 踏破階段数
			
			// ゲームヘッダー_ステージ ～ [stage]まで読み飛ばし
			if( reader.ReadString() != "stage" ) { DebugPrint( "v5 read中 header not found stage" ); return( false ); }
				//
				readBuffer.stageHeaderData.exParam				= reader.ReadString();		// 拡張パラメータ
				// The seeds, randomCounter and the ids are read as raw Int32 values, and no range
				// check is done here.
				readBuffer.stageHeaderData.stageSeed			= reader.ReadInt32();		// フロアランダム値
				readBuffer.stageHeaderData.randomCounter		= reader.ReadInt32();		// ランダム消費カウンター
				readBuffer.stageHeaderData.dungeonId			= reader.ReadInt32();		// ダンジョンID
				readBuffer.stageHeaderData.stageId				= reader.ReadInt32();		// ステージID
				readBuffer.stageHeaderData.nextStageId			= reader.ReadInt32();		// 次回ステージID（）
				readBuffer.stageHeaderData.isTeleportReadyFlag	= reader.ReadBoolean();		// テレポート可　もどり玉で使用(false = 不可)
				// The five count bytes below drive the loops of the delayEvent, triggerEvent,
				// playerBag, enemy and item sections. Each of those sections holds at most 255
				// entries, and a count of 0 means the section is only its marker string.
				readBuffer.stageHeaderData.delayEventCount		= reader.ReadByte();		// 遅延イベント数
				readBuffer.stageHeaderData.triggerEventCount	= reader.ReadByte();		// 監視イベント数
				readBuffer.stageHeaderData.playerBagCount		= reader.ReadByte();		// プレイヤー所持数
				readBuffer.stageHeaderData.enemyCount			= reader.ReadByte();		// 敵キャラ数
				readBuffer.stageHeaderData.itemCount			= reader.ReadByte();		// アイテム数
			
			// ゲームヘッダー_マップ1 ～ [floor]まで読み飛ばし
			if( reader.ReadString() != "floor" ) { DebugPrint( "v5 read中 header not found floor" ); return( false ); }
				// floor42x68
				int res;
				// The floor grid is read row by row, with y in the outer loop and x in the inner
				// one. Counting from zero, cell (x, y) is record number y * MAX_WIDTH + x. Records
				// vary in length because each one starts with two strings.
				for( int y = 0; y < MAP.CONST.MAX_HEIGHT; y++ )
				for( int x = 0; x < MAP.CONST.MAX_WIDTH; x++ ) {
					// Each cell record is two strings, four UInt16 chip ids, eleven single bytes
					// and then two packed flag bytes.
					readBuffer.floorData[x,y].eventCommand		= reader.ReadString();			// 地面別イベント
					readBuffer.floorData[x,y].goalCommand		= reader.ReadString();			// ゴール時イベント
					readBuffer.floorData[x,y].baseMapChipId		= reader.ReadUInt16();			// ベースマップチップパターンID
					readBuffer.floorData[x,y].backMapChipId		= reader.ReadUInt16();			// 背面マップチップパターンID
					readBuffer.floorData[x,y].backFrontMapChipId	= reader.ReadUInt16();			// 背面マップチップパターンID（牙の輪廻など）
					readBuffer.floorData[x,y].frontMapChipId		= reader.ReadUInt16();			// 前面マップチップパターンID
					readBuffer.floorData[x,y].roomNo			= reader.ReadByte();			// 部屋ID
					readBuffer.floorData[x,y].enemyNo			= reader.ReadByte();			// 敵キャラID
					readBuffer.floorData[x,y].itemNo			= reader.ReadByte();			// アイテムID
					readBuffer.floorData[x,y].trapExcelId		= reader.ReadByte();			// 罠ID
					readBuffer.floorData[x,y].floorBit			= reader.ReadByte();			// 地形属性ビット
					readBuffer.floorData[x,y].elementPositiveBit	= reader.ReadByte();			// 地形属性値　正（高いほど適正がある）
					readBuffer.floorData[x,y].elementNegativeBit	= reader.ReadByte();			// 地形属性値　負（高いほど不適正がある）
					readBuffer.floorData[x,y].walkMoveBit		= reader.ReadByte();			// 敵キャラ地上移動コストビット
					readBuffer.floorData[x,y].flyMoveBit			= reader.ReadByte();			// 敵キャラ空中移動コストビット
					readBuffer.floorData[x,y].directAttackBit		= reader.ReadByte();			// 敵キャラ弱点方向ビット
					readBuffer.floorData[x,y].rangeAttackBit		= reader.ReadByte();			// 敵キャラ到達攻撃値
					// These three fields are not stored in the stream and are set to 0 for every
					// cell. No byte is read between rangeAttackBit and isBit1.
					readBuffer.floorData[x,y].enemyDirection		= 0;						// 敵キャラ向きビット
					readBuffer.floorData[x,y].isObstacles		= 0;						// 障害物ビット　※使用ＮＧ
					readBuffer.floorData[x,y].isSlantProtection	= 0;						// 斜め壁防止ための壁
					// isBit1 and isBit2 keep the raw packed bytes, and the lines below also copy
					// single bits into separate 0/1 byte fields.
					readBuffer.floorData[x,y].isBit1			= reader.ReadByte();			// フラグ満載
					readBuffer.floorData[x,y].isBit2			= reader.ReadByte();			// フラグ満載２
					// Each flag is masked and becomes 1 if its bit is set, else 0. Example: isBit1
					// = 0xC1 (binary 1100 0001) gives door 1 (bit 7), walk 1 (bit 6), teleport 0
					// (bit 5), haze 1 (bit 0), and fog 0 and mist 0.
					res			= readBuffer.floorData[x,y].isBit1 & ( 1<<7 );	readBuffer.floorData[x,y].isDoorBit		= (byte)( res == 0 ? 0 : 1 );	// 扉ビット
					res			= readBuffer.floorData[x,y].isBit1 & ( 1<<6 );	readBuffer.floorData[x,y].isWalkBit		= (byte)( res == 0 ? 0 : 1 );	// 通路ビット
					res			= readBuffer.floorData[x,y].isBit1 & ( 1<<5 );	readBuffer.floorData[x,y].isTeleportBit	= (byte)( res == 0 ? 0 : 1 );	// テレポートビット
					// Bits 3 and 4 of isBit1 are not copied into any field and remain only inside
					// isBit1.
					res			= readBuffer.floorData[x,y].isBit1 & ( 1<<0 );	readBuffer.floorData[x,y].isHazeBit		= (byte)( res == 0 ? 0 : 1 );	// 靄ビット
					res			= readBuffer.floorData[x,y].isBit1 & ( 1<<1 );	readBuffer.floorData[x,y].isFogBit		= (byte)( res == 0 ? 0 : 1 );	// 紫ビット
					res			= readBuffer.floorData[x,y].isBit1 & ( 1<<2 );	readBuffer.floorData[x,y].isMistBit		= (byte)( res == 0 ? 0 : 1 );	// 水ビット
					// isBit2 is unpacked from bit 1 through bit 7, and bit 0 is not copied out
					// here.
					res			= readBuffer.floorData[x,y].isBit2 & ( 1<<1 );	readBuffer.floorData[x,y].isMonsterHouseBit	= (byte)( res == 0 ? 0 : 1 );	// モンスターハウスビット
					res			= readBuffer.floorData[x,y].isBit2 & ( 1<<2 );	readBuffer.floorData[x,y].isViewTrapBit	= (byte)( res == 0 ? 0 : 1 );	// 見えている罠ビット
					res			= readBuffer.floorData[x,y].isBit2 & ( 1<<3 );	readBuffer.floorData[x,y].isBossHouseBit	= (byte)( res == 0 ? 0 : 1 );	// ボスハウスビット
					res			= readBuffer.floorData[x,y].isBit2 & ( 1<<4 );	readBuffer.floorData[x,y].isWalkmapBit	= (byte)( res == 0 ? 0 : 1 );	// 歩いた痕跡ビット
					res			= readBuffer.floorData[x,y].isBit2 & ( 1<<5 );	readBuffer.floorData[x,y].isViewmapBit	= (byte)( res == 0 ? 0 : 1 );	// 見えた痕跡ビット
					res			= readBuffer.floorData[x,y].isBit2 & ( 1<<6 );	readBuffer.floorData[x,y].isMinimapBit	= (byte)( res == 0 ? 0 : 1 );	// ミニマップ表示ビット
					res			= readBuffer.floorData[x,y].isBit2 & ( 1<<7 );	readBuffer.floorData[x,y].isPlusTurnBit	= (byte)( res == 0 ? 0 : 1 );	// +ターンビット
				}
				
			// ゲームヘッダー_時間イベント ～ [delayEvent]まで読み飛ばし
			if( reader.ReadString() != "delayEvent" ) { DebugPrint( "v5 read中 header not found delayEvent" ); return( false ); }
				// 時間イベントシステム
				for( int i = 0; i< readBuffer.stageHeaderData.delayEventCount; i++ ) {
					// A new DelayEvent is built for each entry and appended to delayEventList.
					// This method adds to the list and does not clear it.
					LOADSAVE.DelayEvent delayEvent = new LOADSAVE.DelayEvent();
					delayEvent.function   = reader.ReadString();		// 動作プログラム名
					delayEvent.param      = reader.ReadString();		// 動作パラメータ
					// delayTime is a 4-byte Single. deleteFlag is one byte read as a bool, and any
					// nonzero byte gives true.
					delayEvent.delayTime  = reader.ReadSingle();	// 起動時間
					delayEvent.deleteFlag = reader.ReadBoolean();	// 削除可能フラグ
					// Positions are single bytes, so each coordinate is limited to 0 to 255.
					delayEvent.position_x = reader.ReadByte();		// 位置
					delayEvent.position_y = reader.ReadByte();		// 位置
					//
					readBuffer.delayEventList.Add( delayEvent );
				}
			
			// ゲームヘッダー_監視イベント ～ [triggerEvent]まで読み飛ばし
			if( reader.ReadString() != "triggerEvent" ) { DebugPrint( "v5 read中 header not found triggerEvent" ); return( false ); }
				// 監視イベントシステム
				for( int i = 0; i< readBuffer.stageHeaderData.triggerEventCount; i++ ) {
					// Each trigger record is three strings followed by four bytes: position x,
					// position y, trigger type and a flag byte. Unlike the other records, its flag
					// byte is not unpacked.
					LOADSAVE.TriggerEvent triggerEvent = new LOADSAVE.TriggerEvent();
					triggerEvent.targetId	= reader.ReadString();		// 対象者ＩＤ
					triggerEvent.command	= reader.ReadString();		// 動作プログラム名
					triggerEvent.goalCommand	= reader.ReadString();		// 到着時動作プログラム名
					triggerEvent.position_x	= reader.ReadByte();		// 位置
					triggerEvent.position_y	= reader.ReadByte();		// 位置
					triggerEvent.triggerType	= reader.ReadByte();		// 監視タイプ
					triggerEvent.isActiveBit = reader.ReadByte();		// フラグビット
					//
					readBuffer.triggerEventList.Add( triggerEvent );
				}
			
			// ゲームヘッダー_プレイヤー ～ [player]まで読み飛ばし
			if( reader.ReadString() != "player" ) { DebugPrint( "v5 read中 header not found player" ); return( false ); }
				// プレイヤー
				readBuffer.playerData.Reset();
				// Reset is called before any player field is assigned, so every value set below
				// overrides what Reset leaves.
				readBuffer.playerData.exParam				= reader.ReadString();	// 拡張パラメータ
				readBuffer.playerData.recoveryPoint			= reader.ReadSingle();	// 次の休息取得ポイント
				readBuffer.playerData.stepRate				= reader.ReadSingle();	// 踏破エクスチェンジ経験値取得率
				readBuffer.playerData.burstRate			= reader.ReadSingle();	// かいしんのいちげき式変換係数
				readBuffer.playerData.goldRate				= reader.ReadSingle();	// 金銭取得係数
				readBuffer.playerData.expRate				= reader.ReadSingle();	// 取得経験値係数
				// experience and visitRoomBit are unsigned 32-bit values. visitRoomBit is kept as
				// a raw bit field and is not unpacked here.
				readBuffer.playerData.experience			= reader.ReadUInt32();	// 取得経験値
				readBuffer.playerData.visitRoomBit			= reader.ReadUInt32();	// 部屋訪問フラグビット	31部屋まで
				// Gold, fang stock, HP and the other stats down to maxSatiety are unsigned 16-bit
				// values, each limited to 0 to 65535.
				readBuffer.playerData.gold					= reader.ReadUInt16();	// 所持金
				readBuffer.playerData.fang				= reader.ReadUInt16();	// 牙ストック
				readBuffer.playerData.hitPoint				= reader.ReadUInt16();	// ＨＰ
				readBuffer.playerData.maxHitPoint			= reader.ReadUInt16();	// ＭＡＸ　ＨＰ
				readBuffer.playerData.tacticalPoint			= reader.ReadUInt16();	// ＴＰ
				readBuffer.playerData.attack				= reader.ReadUInt16();	// こうげき力
				readBuffer.playerData.defense				= reader.ReadUInt16();	// ぼうぎょ力
				readBuffer.playerData.maxHP_adjust			= reader.ReadUInt16();	// ＤＯＰ（ＨＰ）
				readBuffer.playerData.attack_adjust			= reader.ReadUInt16();	// ＤＯＰ（こうげき）
				readBuffer.playerData.defense_adjust		= reader.ReadUInt16();	// ＤＯＰ（ぼうぎょ）
				readBuffer.playerData.critical_adjust		= reader.ReadUInt16();	// ＤＯＰ（会心率）
				readBuffer.playerData.miss_adjust			= reader.ReadUInt16();	// ＤＯＰ（回避率）
				readBuffer.playerData.sneak_adjust			= reader.ReadUInt16();	// ＤＯＰ（ステルス率）
				readBuffer.playerData.cure_rate_adjust		= reader.ReadUInt16();	// ＤＯＰ（治癒率）
				readBuffer.playerData.getgold_adjust		= reader.ReadUInt16();	// ＤＯＰ（金銭習得率）
				readBuffer.playerData.maxCost				= reader.ReadUInt16();	// 装備コストＭＡＸ
				readBuffer.playerData.cost					= reader.ReadUInt16();	// 装備コスト
				readBuffer.playerData.playerFangCount	= reader.ReadUInt16();	// 牙チャージまでの歩数
				readBuffer.playerData.satiety				= reader.ReadUInt16();	// 空腹度
				readBuffer.playerData.satiety_adjust		= reader.ReadUInt16();	// ＤＯＰ（空腹度）
				readBuffer.playerData.maxSatiety			= reader.ReadUInt16();	// 最大空腹度
				// These two are signed 16-bit values, unlike the unsigned stats above, so they may
				// be negative.
				readBuffer.playerData.agilityCounter		= reader.ReadInt16();	// すばやさカウンター
				readBuffer.playerData.agility				= reader.ReadInt16();	// すばやさ
				// name and getFangs are length-prefixed strings that sit between the 16-bit block
				// and the byte block.
				readBuffer.playerData.name					= reader.ReadString();	// 名前
				readBuffer.playerData.getFangs				= reader.ReadString();	// 今回入手した牙
				readBuffer.playerData.position_x			= reader.ReadByte();	// ｘ座標
				readBuffer.playerData.position_y			= reader.ReadByte();	// ｙ座標
				readBuffer.playerData.direction				= reader.ReadByte();	// 方向
				readBuffer.playerData.attackPercent		= reader.ReadByte();	// 紫枠影響度
				readBuffer.playerData.defensePercent		= reader.ReadByte();	// 水枠影響度
				readBuffer.playerData.strengthPercent		= reader.ReadByte();	// 靄枠影響度
				readBuffer.playerData.inRoomNo				= reader.ReadByte();	// 部屋ＮＯ
				readBuffer.playerData.turnCounter			= reader.ReadByte();	// ターンカウンター
				readBuffer.playerData.level					= reader.ReadByte();	// レベル
				readBuffer.playerData.arrow					= reader.ReadByte();	// 矢
				// Each status counter from here to sleepParalysisRateCount is one byte (0 to 255),
				// read in exactly this order. The enemy block uses nearly the same list, but it
				// has no mapEye, enemyEye, itemEye or trapEye counters.
				readBuffer.playerData.sleepRateCount		= reader.ReadByte();	// 状態異常：眠り
				readBuffer.playerData.deepSleepRateCount	= reader.ReadByte();	// 状態異常：熟睡
				readBuffer.playerData.dormantRateCount		= reader.ReadByte();	// 状態異常：金縛り
				readBuffer.playerData.bindRateCount			= reader.ReadByte();	// 状態異常：呪縛
				readBuffer.playerData.stunRateCount			= reader.ReadByte();	// 状態異常：絡み
				readBuffer.playerData.poisonRateCount		= reader.ReadByte();	// 状態異常：毒
				readBuffer.playerData.paralysisRateCount	= reader.ReadByte();	// 状態異常：麻痺
				readBuffer.playerData.blindRateCount		= reader.ReadByte();	// 状態異常：盲目
				readBuffer.playerData.hallucinatoryRateCount	= reader.ReadByte();	// 状態異常：幻影
				readBuffer.playerData.confuseRateCount		= reader.ReadByte();	// 状態異常：混乱
				readBuffer.playerData.petrificationRateCount	= reader.ReadByte();	// 状態異常：石化
				readBuffer.playerData.weakenedRateCount		= reader.ReadByte();	// 状態異常：脱力
				readBuffer.playerData.powerUpRateCount		= reader.ReadByte();	// 状態異常：こうげき強化
				readBuffer.playerData.powerDownRateCount	= reader.ReadByte();	// 状態異常：こうげき虚弱
				readBuffer.playerData.berserkRateCount		= reader.ReadByte();	// 状態異常：狂走
				readBuffer.playerData.protectRateCount		= reader.ReadByte();	// 状態異常：ぼうぎょ強化（プロテス）
				readBuffer.playerData.silenceRateCount		= reader.ReadByte();	// 状態異常：アストラ（封印）
				readBuffer.playerData.shellRateCount		= reader.ReadByte();	// 状態異常：シェル（ぼうぎょ強化）
				readBuffer.playerData.sneakRateCount		= reader.ReadByte();	// 状態異常：迷彩
				readBuffer.playerData.invisibleRateCount	= reader.ReadByte();	// 状態異常：透明
				readBuffer.playerData.regenRateCount		= reader.ReadByte();	// 状態異常：再生
				readBuffer.playerData.hasteRateCount		= reader.ReadByte();	// 状態異常：高速
				readBuffer.playerData.slowRateCount			= reader.ReadByte();	// 状態異常：だるさ
				readBuffer.playerData.mapEyeRateCount		= reader.ReadByte();	// 状態異常：見えざる目
				readBuffer.playerData.enemyEyeRateCount		= reader.ReadByte();	// 状態異常：警戒
				readBuffer.playerData.itemEyeRateCount		= reader.ReadByte();	// 状態異常：摘発
				readBuffer.playerData.trapEyeRateCount		= reader.ReadByte();	// 状態異常：探索
				readBuffer.playerData.invincibleRateCount	= reader.ReadByte();	// 状態異常：無敵（プロテス＋シェル）
				readBuffer.playerData.sleepParalysisRateCount	= reader.ReadByte();	// 状態異常：熟睡
				// keepBraveRateCount is not stored, so no byte is read between
				// sleepParalysisRateCount and strength.
				readBuffer.playerData.keepBraveRateCount	= 0;					// ブレイブバイタリティ継続値　※セーブデータからは取得しない
				readBuffer.playerData.strength				= reader.ReadByte();	// 行動力
				readBuffer.playerData.maxStrength			= reader.ReadByte();	// 行動力
				readBuffer.playerData.additionalHunger		= reader.ReadByte();	// 追加空腹度　素早さ用
				readBuffer.playerData.hungerCounter			= reader.ReadByte();	// 空腹度ステップカウンター
				// Each ReadBoolean takes one byte, and any nonzero byte gives true.
				readBuffer.playerData.nextAttackMustHit		= reader.ReadBoolean();	// 次ターンの攻撃命中判定を必ず命中
				readBuffer.playerData.nextAttackMustCritical	= reader.ReadBoolean();	// 次ターンの攻撃を必ず会心
				// The per-turn brave fields here, and braveChainCount below, are not stored, so
				// after a load they start at false or 0.
				readBuffer.playerData.braveChainInTurn		= false;				// このターン、ブレイブチェインが発生しているかどうかというフラグ	セーブデータには含まない
				readBuffer.playerData.braveSkillInTurn		= false;				// このターン、ブレイブスキルが発生しているかどうかというフラグ	セーブデータには含まない
				readBuffer.playerData.braveSkillsInTurnBit0	= 0;					// 今ターン発動したブレイブクラフトbit0	セーブデータには含まない
				readBuffer.playerData.braveSkillsInTurnBit1	= 0;					// 今ターン発動したブレイブクラフトbit1	セーブデータには含まない
				readBuffer.playerData.braveSkillsInTurnBit2	= 0;					// 今ターン発動したブレイブクラフトbit2	セーブデータには含まない
				// killCountInTurn through killTypeParam are five signed Int32 values, read in this
				// order.
				readBuffer.playerData.killCountInTurn		= reader.ReadInt32();	// そのターンでプレイヤーがオーバーキルする回数（これが0以上の時はオーバーキルの間）
				readBuffer.playerData.killChainCount			= reader.ReadInt32();	// このオーバーキルの間、オーバーキルが引き起こされた回数
				readBuffer.playerData.overkillCount			= reader.ReadInt32();	// このオーバーキルの間、オーバーキルが引き起こされた回数
				readBuffer.playerData.killType				= reader.ReadInt32();	// 殺戮を発生させたブレイブ値の要因
				readBuffer.playerData.killTypeParam			= reader.ReadInt32();	// 殺戮を発生させたブレイブ値の要因
				readBuffer.playerData.braveChainCount		= 0;					// ブレイブ値増減判定回数用 セーブデータには含まない
				// The two extension flag bytes are read here, but they are unpacked only after the
				// fang and element arrays. The unpacking reads nothing from the stream, so its
				// position does not change the layout.
				readBuffer.playerData.isBit1				= reader.ReadByte();	// 拡張ビット
				readBuffer.playerData.isBit2				= reader.ReadByte();	// 拡張ビット
				// The ten counters from countKilledEnemy to count9 are not stored in this format
				// and are set to 0 on every load.
				readBuffer.playerData.countKilledEnemy		= 0;					// 敵を倒した回数
				readBuffer.playerData.countSwingStaff		= 0;					// 杖をふった回数
				readBuffer.playerData.countShotArrow		= 0;					// 矢をはなった回数
				readBuffer.playerData.countReadScrool		= 0;					// 巻物を読んだ回数
				readBuffer.playerData.countDrinkPotion		= 0;					// 壺を飲んだ回数
				readBuffer.playerData.countUseSkill			= 0;					// 特技を使った回数
				readBuffer.playerData.countBootedTrap		= 0;					// 罠をふんだ回数
				readBuffer.playerData.countMaxCombo			= 0;					// 敵を倒したターンの最大コンボ値
				readBuffer.playerData.countMaxHitPoint		= 0;					// ＨＰの最大値
				readBuffer.playerData.count9				= 0;					// 予備
				// The three fang slots are read one slot at a time, each as a string, four Int32
				// values and a bool. Every fang array needs at least three entries; otherwise
				// indexing throws, and the catch turns that into a false result.
				for( int i = 0; i < 3; i++ ) {
					readBuffer.playerData.fangSkillparam[i]		= reader.ReadString();		// 牙スキルパラメータ
					readBuffer.playerData.fangId[i]				= reader.ReadInt32();		// 牙ＩＤ
					readBuffer.playerData.fangBurstCost[i]		= reader.ReadInt32();		// 牙かいしんポイントＭＡＸ
					readBuffer.playerData.fangBurstPoint[i]		= reader.ReadInt32();		// 牙かいしんポイント
					readBuffer.playerData.fangSkillCooldown[i]	= reader.ReadInt32();		// 牙スキルクールタイム
					readBuffer.playerData.fangBursted[i]			= reader.ReadBoolean();		// 牙発動フラグ
				}
				// Eight element pairs follow. Each pair is attack then defense as Int16,
				// interleaved rather than stored as two separate runs of eight.
				for( int i = 0; i < 8; i++ ) {
					readBuffer.playerData.elementAttack[i]		= reader.ReadInt16();		// 属性こうげき力
					readBuffer.playerData.elementDefense[i]		= reader.ReadInt16();		// 属性ぼうぎょ力
				}
				// Only bit 0 of isBit1 and bits 0 to 3 of isBit2 are copied out. Every other bit
				// stays only in the raw bytes.
				res = readBuffer.playerData.isBit1 & ( 1<<0 );	readBuffer.playerData.isActiveTurnBit			= (byte)( res == 0 ? 0 : 1 );	// プレイヤー行動済みフラグビット	ターン開始時に立て、敵キャラの行動後にたてる
				res = readBuffer.playerData.isBit2 & ( 1<<0 );	readBuffer.playerData.isNightEyeBit				= (byte)( res == 0 ? 0 : 1 );	// 写真枠　暗視
				res = readBuffer.playerData.isBit2 & ( 1<<1 );	readBuffer.playerData.isCompulsionTurnRecoveryBit	= (byte)( res == 0 ? 0 : 1 );	// 強制ターン回復
				res = readBuffer.playerData.isBit2 & ( 1<<2 );	readBuffer.playerData.isUsedItemBit				= (byte)( res == 0 ? 0 : 1 );	// 壺を使用済み
				res = readBuffer.playerData.isBit2 & ( 1<<3 );	readBuffer.playerData.isUsedSkillBit			= (byte)( res == 0 ? 0 : 1 );	// 特技を使用済み
			
			// ゲームヘッダー_プレイヤー所持品 ～ [playerBag]まで読み飛ばし
			if( reader.ReadString() != "playerBag" ) { DebugPrint( "v5 read中 header not found playerBag" ); return( false ); }
				// プレイヤー所持品
				for( int i = 0; i < readBuffer.stageHeaderData.playerBagCount; i++ ) {
					// Bag entries have their own layout: a string, an Int64 sortValue, a UInt16
					// item id, then eight single bytes ending with the flag byte.
					LOADSAVE.PlayerBag playerBag = new LOADSAVE.PlayerBag();
					playerBag.exParam			= reader.ReadString();	// 拡張パラメータ
					playerBag.sortValue		= reader.ReadInt64();	// 拡張パラメータ
					playerBag.excelId			= reader.ReadUInt16();	// アイテムＩＤ
					playerBag.itemNo			= reader.ReadByte(); 	// 任意変更用ＩＤ
					playerBag.durability		= reader.ReadByte();	// 耐久度
					playerBag.attackAdjust		= reader.ReadByte();	// DOP（攻撃）
					playerBag.defenseAdjust		= reader.ReadByte();	// DOP（防御）
					playerBag.attackPercent	= reader.ReadByte();	// 紫枠影響力
					playerBag.defensePercent	= reader.ReadByte();	// 水枠影響力
					// stackCount is one byte here but UInt16 in the floor item record, so the two
					// layouts are not interchangeable.
					playerBag.stackCount		= reader.ReadByte();	// スタック数
					playerBag.isBit			= reader.ReadByte();	// フラグビット
					// Bits 0 to 5 of isBit are copied out. Example: isBit = 0x0A (binary 0000
					// 1010) gives equipment 1 (bit 1) and curse 1 (bit 3), and the other four
					// flags are 0.
					res = playerBag.isBit & ( 1<<0 );		playerBag.isGetNotificationBit	= (byte)( res == 0 ? 0 : 1 );	// 入手ポップフラグ　警告ゲット
					res = playerBag.isBit & ( 1<<1 );		playerBag.isEquipmentBit		= (byte)( res == 0 ? 0 : 1 );						// 装備フラグ
					res = playerBag.isBit & ( 1<<2 );		playerBag.isJudgeBit			= (byte)( res == 0 ? 0 : 1 );						// 呪い識別済みフラグ
					res = playerBag.isBit & ( 1<<3 );		playerBag.isCurseBit			= (byte)( res == 0 ? 0 : 1 );						// 呪いフラグ
					res = playerBag.isBit & ( 1<<4 );		playerBag.isCoatingBit		= (byte)( res == 0 ? 0 : 1 );						// コーティング済みフラグ
					res = playerBag.isBit & ( 1<<5 );		playerBag.isPickupedBit		= (byte)( res == 0 ? 0 : 1 );						// 入手済みフラグ
					//
					readBuffer.playerBagList.Add( playerBag );
				}
			
			// ゲームヘッダー_敵キャラ ～ [enemy]まで読み飛ばし
			if( reader.ReadString() != "enemy" ) { DebugPrint( "v5 read中 header not found enemy" ); return( false ); }
				// 敵キャラリスト
				for( int i = 0; i < readBuffer.stageHeaderData.enemyCount; i++ ) {
					// Each enemy record starts with a string, five Singles and four Int32
					// parameters, followed by the two Int32 ids.
					LOADSAVE.Enemy enemy = new LOADSAVE.Enemy();
					enemy.exParam = reader.ReadString();			// 拡張パラメータ
					enemy.powerUpValue			= reader.ReadSingle();		// パワーアップ値
					enemy.param1Float			= reader.ReadSingle();		// 拡張用パラメータ
					enemy.param2Float			= reader.ReadSingle();			// 拡張用パラメータ
					enemy.param3Float			= reader.ReadSingle();			// 拡張用パラメータ
					enemy.param4Float			= reader.ReadSingle();			// 拡張用パラメータ
					enemy.param1Int			= reader.ReadInt32();			// 拡張用パラメータ
					enemy.param2Int			= reader.ReadInt32();			// 拡張用パラメータ
					enemy.param3Int			= reader.ReadInt32();			// 拡張用パラメータ
					enemy.param4Int			= reader.ReadInt32();			// 拡張用パラメータ
					enemy.excelId			= reader.ReadInt32();			// 敵キャラＩＤ
					enemy.mimeticExcelId		= reader.ReadInt32();			// ミミックなどで偽装した敵キャラＩＤ
					// The twelve stats from hitPoint to haveFangPlusDefense are UInt16.
					// agilityCounter and agility after them are signed Int16.
					enemy.hitPoint			= reader.ReadUInt16();		// ＨＰ
					enemy.maxHitPoint		= reader.ReadUInt16();		// ＭＡＸ　ＨＰ
					enemy.tacticalPoint		= reader.ReadUInt16();		// ＴＰ
					enemy.attack			= reader.ReadUInt16();		// こうげき力
					enemy.defense			= reader.ReadUInt16();			// ぼうぎょ力
					enemy.haveExperience		= reader.ReadUInt16();		// 入手経験値
					enemy.haveGold			= reader.ReadUInt16();		// 入手金銭
					enemy.haveFangNo			= reader.ReadUInt16();		// 入手牙ＩＤ
					enemy.haveFangLevel		= reader.ReadUInt16();		// 入手牙レベル
					enemy.haveFangPlusHp		= reader.ReadUInt16();		// 入手牙プラスレベル　ＨＰ
					enemy.haveFangPlusAttack	= reader.ReadUInt16();		// 入手牙プラスレベル　こうげき
					enemy.haveFangPlusDefense	= reader.ReadUInt16();		// 入手牙プラスレベル　ぼうぎょ
					enemy.agilityCounter		= reader.ReadInt16();		// すばやさカウンター
					enemy.agility			= reader.ReadInt16();			// すばやさ
					// From enemyNo to paramBit, every enemy field is a single byte, including
					// positions, targets, level and all status counters.
					enemy.enemyNo			= reader.ReadByte();			// 敵ナンバー
					enemy.position_x		= reader.ReadByte();			// ｘ座標
					enemy.position_y		= reader.ReadByte();			// ｙ座標
					enemy.targetPosition_x		= reader.ReadByte();		// ｘ目標座標
					enemy.targetPosition_y		= reader.ReadByte();		// ｙ目標座標
					enemy.direction			= reader.ReadByte();			// 方向
					enemy.level			= reader.ReadByte();			// レベル
					enemy.moveWaitCounter		= reader.ReadByte();		// 移動停止カウンター
					enemy.sleepRateCount		= reader.ReadByte();		// 状態異常：眠り
					enemy.deepSleepRateCount	= reader.ReadByte();		// 状態異常：熟睡
					enemy.dormantRateCount		= reader.ReadByte();		// 状態異常：金縛り
					enemy.bindRateCount		= reader.ReadByte();			// 状態異常：呪縛
					enemy.stunRateCount		= reader.ReadByte();			// 状態異常：絡み
					enemy.poisonRateCount		= reader.ReadByte();		// 状態異常：毒
					enemy.paralysisRateCount	= reader.ReadByte();		// 状態異常：麻痺
					enemy.blindRateCount		= reader.ReadByte();			// 状態異常：盲目
					enemy.hallucinatoryRateCount	= reader.ReadByte();		// 状態異常：幻影
					enemy.confuseRateCount		= reader.ReadByte();			// 状態異常：混乱
					enemy.petrificationRateCount	= reader.ReadByte();		// 状態異常：石化
					enemy.weakenedRateCount	= reader.ReadByte();			// 状態異常：脱力
					enemy.powerUpRateCount		= reader.ReadByte();		// 状態異常：こうげき強化
					enemy.powerDownRateCount	= reader.ReadByte();		// 状態異常：こうげき虚弱
					enemy.berserkRateCount		= reader.ReadByte();		// 状態異常：狂走
					enemy.protectRateCount		= reader.ReadByte();		// 状態異常：ぼうぎょ強化（プロテス）
					enemy.silenceRateCount		= reader.ReadByte();		// 状態異常：アストラ（封印）
					enemy.shellRateCount		= reader.ReadByte();		// 状態異常：シェル（ぼうぎょ強化）
					enemy.sneakRateCount		= reader.ReadByte();		// 状態異常：迷彩
					enemy.invisibleRateCount	= reader.ReadByte();		// 状態異常：透明
					enemy.regenRateCount		= reader.ReadByte();		// 状態異常：再生
					enemy.hasteRateCount		= reader.ReadByte();		// 状態異常：高速
					enemy.slowRateCount		= reader.ReadByte();			// 状態異常：だるさ
					enemy.invincibleRateCount	= reader.ReadByte();		// 状態異常：無敵（プロテス＋シェル）
					enemy.sleepParalysisRateCount	= reader.ReadByte();		// 状態異常：熟睡
					enemy.haveItemNo		= reader.ReadByte();			// 入手アイテム番号
					enemy.inRoomNo			= reader.ReadByte();			// 部屋ＮＯ
					enemy.turnCounter		= reader.ReadByte();			// ターンカウンター
					enemy.elementType		= reader.ReadByte();			// 属性タイプ
					enemy.actionMode		= reader.ReadByte();			// 行動モード
					enemy.moveStopCounter		= reader.ReadByte();		// 移動停止カウンター
					enemy.isBit1			= reader.ReadByte();			// フラグビット
					enemy.isBit2			= reader.ReadByte();			// フラグビット
					// paramBit is kept packed and is not unpacked in this method.
					enemy.paramBit			= reader.ReadByte();			// その他パラメータを圧縮したビット
					// Only bit 0 of isBit1 and bits 0 to 3 of isBit2 are copied out.
					res = enemy.isBit1 & ( 1<<0 );		enemy.isActiveTurnBit		= (byte)( res == 0 ? 0 : 1 );		// 行動済みフラグビット	ターン開始時に立て、プレイヤーの行動後にたてる
					res = enemy.isBit2 & ( 1<<0 );		enemy.isViewPlayerBit		= (byte)( res == 0 ? 0 : 1 );		// プレイヤー認識フラグビット
					res = enemy.isBit2 & ( 1<<1 );		enemy.isAttackedPlayerBit	= (byte)( res == 0 ? 0 : 1 );		// プレイヤー攻撃フラグビット
					res = enemy.isBit2 & ( 1<<2 );		enemy.isMinimapBit		= (byte)( res == 0 ? 0 : 1 );		// ミニマップ表示フラグ
					res = enemy.isBit2 & ( 1<<3 );		enemy.isEscapePlayerBit		= (byte)( res == 0 ? 0 : 1 );		// プレイヤー攻撃から逃げているフラグ
					// isDangerEscapeBit is not stored, so it is cleared on every load.
					enemy.isDangerEscapeBit = 0;											// 警戒中に逃げられているフラグ　※セーブデータには含まない
					//
					readBuffer.enemyList.Add( enemy );
				}
							
			// ゲームヘッダー_アイテム ～ [item]まで読み飛ばし
			if( reader.ReadString() != "item" ) { DebugPrint( "v5 read中 header not found item" ); return( false ); }
				// アイテムリスト
				for( int i = 0; i < readBuffer.stageHeaderData.itemCount; i++ ) {
					// Floor item records differ from bag records: they have no sortValue,
					// stackCount is UInt16 and follows the id, and they end with seven single
					// bytes, the last being the flag byte.
					LOADSAVE.Item item = new LOADSAVE.Item();
					item.exParam			= reader.ReadString();	// 拡張パラメータ
					item.excelId				= reader.ReadUInt16();	// アイテムＩＤ
					item.stackCount			= reader.ReadUInt16();	// スタック数
					item.itemNo			= reader.ReadByte();	// 任意変更用ＩＤ
					item.durability			= reader.ReadByte();	// 耐久度
					item.attackAdjust		= reader.ReadByte();	// DOP（攻撃）
					item.defenseAdjust		= reader.ReadByte();	// DOP（防御）
					item.attackPercent		= reader.ReadByte();	// 紫枠影響力
					item.defensePercent		= reader.ReadByte();	// 水枠影響力
					item.isBit				= reader.ReadByte();	// フラグビット
					res = item.isBit & ( 1<<0 );		item.isGetNotificationBit	= (byte)( res == 0 ? 0 : 1 );	// 入手ポップフラグ
					res = item.isBit & ( 1<<1 );		item.isFloorBit			= (byte)( res == 0 ? 0 : 1 );						// 配置済みフラグ
					res = item.isBit & ( 1<<2 );		item.isJudgeBit			= (byte)( res == 0 ? 0 : 1 );						// 呪い識別済みフラグ
					res = item.isBit & ( 1<<3 );		item.isCurseBit			= (byte)( res == 0 ? 0 : 1 );						// 呪いフラグ
					res = item.isBit & ( 1<<4 );		item.isCoatingBit			= (byte)( res == 0 ? 0 : 1 );						// コーティング済みフラグ
					res = item.isBit & ( 1<<5 );		item.isPickupedBit		= (byte)( res == 0 ? 0 : 1 );						// 入手済みフラグ
					// Bit 6 of isBit is not copied out, and bit 7 sets the show flag. Example:
					// isBit = 0x82 gives floor 1 (bit 1) and show 1 (bit 7), and all other flags
					// are 0.
					res = item.isBit & ( 1<<7 );		item.isShowBit			= (byte)( res == 0 ? 0 : 1 );						// 表示フラグ
					//
					readBuffer.itemList.Add( item );
				}
				
				
			// スタートポイント読み込みと設定
			if( reader.ReadString() != "mapdata1" ) { DebugPrint( "v5 read中 header not found mapdata1" ); return( false ); }
				// floor42x68
				for( int y = 0; y < MAP.CONST.MAX_HEIGHT; y++ )
				for( int x = 0; x < MAP.CONST.MAX_WIDTH; x++ ) {
					// mapdata1 stores one byte per cell, in the same y-then-x order as the floor
					// grid, and res holds that byte.
					res = reader.ReadByte();		// 特殊マスビット
					// Bit 4 adds the cell to startPointList and bit 5 adds it to
					// teleportPointList. One cell can set both, and bits 6 and 7 are ignored.
					if( (res & 1<<4) != 0 ){ readBuffer.startPointList.Add( new POINT(x,y) ); }		// スタートポイント
					if( (res & 1<<5) != 0 ){ readBuffer.teleportPointList.Add( new POINT(x,y) ); }	// テレポートポイント
					// The mask keeps the low four bits as a goal value from 1 to 15, and 0 means
					// no goal. Example: a byte of 0x23 adds a teleport point and a goal with value
					// 3, but no start point.
					res &=0x0f;																			// ゴールポイント
					if( 0 != res ) { readBuffer.goalPointList.Add( new POINTINT(x, y, res) ); }			// ゴールポイント
				}
								
			// room読み込みと設定
			if( reader.ReadString() != "mapdata2" ) { DebugPrint( "v5 read中 header not found mapdata2" ); return( false ); }
				// Rooms are keyed from 1 to maxRoomNo inclusive, and a stored value of 0 means no
				// room records follow.
				readBuffer.maxRoomNo	= reader.ReadUInt16();			// 部屋数（マップに部屋が１度もおりてこない場合、欠番になる可能性あり）
				//
				for( int i = 1; i <= readBuffer.maxRoomNo; i++ ) {
					// Each room record is an event string, then a UInt16 count of floor cells with
					// that many UInt16 x,y pairs, then a UInt16 count of pattern anchors with that
					// many UInt16 x,y pairs.
					MAP.ROOM.DATA data = new MAP.ROOM.DATA();
					//
					//　部屋パラメータ
					data.eventCommand				= reader.ReadString();		// 部屋に入ったときのイベント動作
					//
					int count						= (int)reader.ReadUInt16();	// 部屋の床情報の数
					// The counter runs down to zero, so a stored count of 0 reads no coordinates.
					for( ; count > 0; count-- )
					{
						POINT info						= new POINT();
						// Room coordinates are UInt16, unlike the single-byte positions in the
						// other sections.
						info.x							= reader.ReadUInt16();	// 床のｘ座標
						info.y							= reader.ReadUInt16();	// 床のｙ座標
						data.position.Add( info );								// 登録
					}
					//　パターン座標
					count							= (int)reader.ReadUInt16();	// パターンの座標情報の数
					for( ; count > 0; count-- ) {
						UInt16 x							= reader.ReadUInt16();	// （56 part）　床パターンのはめ込む基準座標X
						UInt16 y							= reader.ReadUInt16();	// （56 part）　床パターンのはめ込む基準座標Y
						// Pattern anchors are handed to maskPattern.Add as a separate x and y, not
						// as a POINT.
						data.maskPattern.Add( x, y );								// 登録
					}
					//
					readBuffer.roomDict.Add( i, data );													// 登録
				}
				
			// マップ座標に対しての敵キャラリストテーブル
			if( reader.ReadString() != "mapdata3" ) { DebugPrint( "v5 read中 header not found mapdata3" ); return( false ); }
				// 配置予定リスト読み飛ばし
				res	= reader.ReadByte();	// 尻尾の数
				// The number of id lists is one byte, so at most 255 follow. res now holds this
				// count instead of a cell byte.
				for( int i = 0; i < res; i++ ) {
					UInt16 id		= reader.ReadUInt16();
					//
					int count	= reader.ReadUInt16();
					// The list is created with its capacity set to the stored count, so it does
					// not have to grow while it is filled.
					List<POINTINT>	list		= new List<POINTINT>( count );
					for( ; count > 0; count-- ){
						POINTINT p	= new POINTINT();
						// Each entry is a byte x, a byte y and an Int32 Value, six bytes in all.
						p.x		= (int)reader.ReadByte();
						p.y		= (int)reader.ReadByte();
						p.Value	= reader.ReadInt32();
						//
						list.Add( p );
					}
					// Each list is stored under the UInt16 id read at the start of its entry.
					readBuffer.enemyTypeDict.Add( id, list );
				}
			
			#endregion
			//
			return( true );
		} catch( Exception e ) { DebugPrint( "v5 read中 error:" + e ); } return( false ); }
	}
}
