/*
 * @file LoadSaveManager
 * @brief セーブ、ロードを管理
 *
 */
using System;
using System.IO;
using UnityEngine;
using PellevoLib.CS;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RogueLib
{
	/// <summary>
	/// ロード、セーブデータ管理クラス
	/// </summary>
	public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager>
	{
		/// <summary>
		/// 中間バッファ v3読み込み
		/// </summary>
		bool LoadBufferVersion3(BinaryReader reader)
		{
			// Reads one version-3 save stream into the readBuffer member, section by section in a
			// fixed order: game header, stage header, floor grid, delay events, trigger events,
			// player, bag, enemies, items, map markers and rooms. Every section after the game
			// header starts with a tag string that must match exactly, or the method logs and
			// returns false. The record counts read in the stage header decide how many records
			// the later sections read, so the read order must match the writer byte for byte.
			// Fields the v3 layout lacks get fixed values, and the method only appends to the
			// lists and roomDict, never clearing them.
			try
			{
				//hader
				readBuffer.gameHeaderData.isStartBit = reader.ReadByte();
				// BinaryReader reads fixed-size numbers in little-endian order, and ReadString
				// reads a length-prefixed string, so each field's type decides how many bytes it
				// consumes.
				readBuffer.gameHeaderData.gameSeed = reader.ReadInt32();
				readBuffer.gameHeaderData.stageDropFangs = reader.ReadString();
				readBuffer.gameHeaderData.bgmAfterContinue = reader.ReadString();
				// The value is read and thrown away so the stream position stays aligned with the
				// v3 layout for the fields that follow.
				reader.ReadString();//v4で削除
				readBuffer.gameHeaderData.exParam = reader.ReadString();

				//stage
				if(reader.ReadString() != "stage")
				{
					DebugPrint("v3 read中 header not found stage");
					// An early false leaves whatever was already read in readBuffer, so a caller
					// cannot assume the buffer is untouched after a failed load.
					return false;
				}
				readBuffer.stageHeaderData.exParam = reader.ReadString();
				readBuffer.stageHeaderData.stageSeed = reader.ReadInt32();
				readBuffer.stageHeaderData.randomCounter = reader.ReadInt32();
				readBuffer.stageHeaderData.dungeonId = reader.ReadInt32();
				readBuffer.stageHeaderData.stageId = reader.ReadInt32();
				readBuffer.stageHeaderData.isTeleportReadyFlag = reader.ReadBoolean();
				// The five counts are single bytes, so each counted section holds at most 255
				// records, and these values set the loop bounds of the delay event, trigger event,
				// bag, enemy and item sections below.
				readBuffer.stageHeaderData.delayEventCount = reader.ReadByte();
				readBuffer.stageHeaderData.triggerEventCount = reader.ReadByte();
				readBuffer.stageHeaderData.playerBagCount = reader.ReadByte();
				readBuffer.stageHeaderData.enemyCount = reader.ReadByte();
				readBuffer.stageHeaderData.itemCount = reader.ReadByte();
				// The v3 stream has no next-stage field, so -1 is stored instead of reading
				// anything.
				readBuffer.stageHeaderData.nextStageId = -1;//v4で追加

				//floor
				if(reader.ReadString() != "floor")
				{
					DebugPrint("v3 read中 header not found floor");
					return false;
				}
				// i and j are reused as loop indices in every section, and k serves as scratch
				// space for masking packed bit fields.
				int i, j, k;
				// The grid is read row by row, with y (j) in the outer loop and x (i) in the inner
				// loop, while the array is indexed [x,y]. This gives MAX_HEIGHT times MAX_WIDTH
				// cell records in that exact order.
				for(j = 0; j < MAP.CONST.MAX_HEIGHT; ++j)
				{
					for(i = 0; i < MAP.CONST.MAX_WIDTH; ++i)
					{
						// Each cell record holds two strings, four UInt16 chip ids and then a run
						// of single bytes. One misread size shifts every later cell.
						readBuffer.floorData[i,j].eventCommand			= reader.ReadString();
						readBuffer.floorData[i,j].goalCommand			= reader.ReadString();
						readBuffer.floorData[i,j].baseMapChipId			= reader.ReadUInt16();
						readBuffer.floorData[i,j].backMapChipId			= reader.ReadUInt16();
						readBuffer.floorData[i,j].backFrontMapChipId	= reader.ReadUInt16();
						readBuffer.floorData[i,j].frontMapChipId		= reader.ReadUInt16();
						readBuffer.floorData[i,j].roomNo				= reader.ReadByte();
						readBuffer.floorData[i,j].enemyNo				= reader.ReadByte();
						readBuffer.floorData[i,j].itemNo				= reader.ReadByte();
						readBuffer.floorData[i,j].trapExcelId			= reader.ReadByte();
						// floorBit is still present in the v3 cell record and is read so the
						// position stays correct.
						readBuffer.floorData[i,j].floorBit				= reader.ReadByte();//v4で削除
						readBuffer.floorData[i,j].elementPositiveBit	= reader.ReadByte();
						readBuffer.floorData[i,j].elementNegativeBit	= reader.ReadByte();
						readBuffer.floorData[i,j].walkMoveBit			= reader.ReadByte();
						readBuffer.floorData[i,j].flyMoveBit			= reader.ReadByte();
						readBuffer.floorData[i,j].directAttackBit		= reader.ReadByte();
						readBuffer.floorData[i,j].rangeAttackBit		= reader.ReadByte();
						// These three cell fields are not in the v3 record, so they are set to
						// zero without consuming bytes.
						readBuffer.floorData[i,j].enemyDirection		= 0;//v4で削除
						readBuffer.floorData[i,j].isObstacles			= 0;//v4で削除
						readBuffer.floorData[i,j].isSlantProtection		= 0;//v4で削除
						// The two packed bytes are stored raw and also unpacked into separate 0/1
						// flags below.
						readBuffer.floorData[i,j].isBit1				= reader.ReadByte();
						readBuffer.floorData[i,j].isBit2				= reader.ReadByte();

						// Each flag is 1 when its mask bit is set. For example, isBit1 = 193
						// (128+64+1) gives isDoorBit 1, isWalkBit 1, isTeleportBit 0, isHazeBit 1,
						// isFogBit 0 and isMistBit 0. Bits 8 and 16 of isBit1 are not unpacked.
						k = readBuffer.floorData[i,j].isBit1;
						k &= 128;
						readBuffer.floorData[i,j].isDoorBit			= (byte)(k == 0 ? 0 : 1);
						k = readBuffer.floorData[i,j].isBit1;
						k &= 64;
						readBuffer.floorData[i,j].isWalkBit			= (byte)(k == 0 ? 0 : 1);
						k = readBuffer.floorData[i,j].isBit1;
						k &= 32;
						readBuffer.floorData[i,j].isTeleportBit		= (byte)(k == 0 ? 0 : 1);
						k = readBuffer.floorData[i,j].isBit1;
						k &= 1;
						readBuffer.floorData[i,j].isHazeBit			= (byte)(k == 0 ? 0 : 1);
						k = readBuffer.floorData[i,j].isBit1;
						k &= 2;
						readBuffer.floorData[i,j].isFogBit			= (byte)(k == 0 ? 0 : 1);
						k = readBuffer.floorData[i,j].isBit1;
						k &= 4;
						readBuffer.floorData[i,j].isMistBit			= (byte)(k == 0 ? 0 : 1);
						// isBit2 is unpacked from masks 2, 4, 16, 32, 64 and 128. Bits 1 and 8 are
						// kept only in the raw byte.
						k = readBuffer.floorData[i,j].isBit2;
						k &= 2;
						readBuffer.floorData[i,j].isMonsterHouseBit	= (byte)(k == 0 ? 0 : 1);
						k = readBuffer.floorData[i,j].isBit2;
						k &= 4;
						readBuffer.floorData[i,j].isViewTrapBit		= (byte)(k == 0 ? 0 : 1);
						k = readBuffer.floorData[i,j].isBit2;
						k &= 16;
						readBuffer.floorData[i,j].isWalkmapBit		= (byte)(k == 0 ? 0 : 1);
						k = readBuffer.floorData[i,j].isBit2;
						k &= 32;
						readBuffer.floorData[i,j].isViewmapBit		= (byte)(k == 0 ? 0 : 1);
						k = readBuffer.floorData[i,j].isBit2;
						k &= 64;
						readBuffer.floorData[i,j].isMinimapBit		= (byte)(k == 0 ? 0 : 1);
						k = readBuffer.floorData[i,j].isBit2;
						k &= 128;
						readBuffer.floorData[i,j].isPlusTurnBit		= (byte)(k == 0 ? 0 : 1);
					}
				}

				//delayEvent
				if(reader.ReadString() != "delayEvent")
				{
					DebugPrint("v3 read中 header not found delayEvent");
					return false;
				}
				// The count comes from the stage header. A zero count reads no records, but the
				// section tag is still required.
				for(i = 0; i < readBuffer.stageHeaderData.delayEventCount; ++i)
				{
					// default() starts the struct zeroed, so any field not assigned here stays at
					// its zero value.
					LOADSAVE.DelayEvent item = default(LOADSAVE.DelayEvent);
					item.function					= reader.ReadString();
					item.param						= reader.ReadString();
					item.delayTime					= reader.ReadSingle();
					item.deleteFlag					= reader.ReadBoolean();
					item.position_x					= reader.ReadByte();
					item.position_y					= reader.ReadByte();

					// Records are appended in stream order.
					readBuffer.delayEventList.Add(item);
				}

				//triggerEvent
				if(reader.ReadString() != "triggerEvent")
				{
					DebugPrint("v3 read中 header not found triggerEvent");
					return false;
				}
				// Each trigger record holds three strings followed by four bytes.
				for(i = 0; i < readBuffer.stageHeaderData.triggerEventCount; ++i)
				{
					LOADSAVE.TriggerEvent item = default(LOADSAVE.TriggerEvent);
					item.targetId					= reader.ReadString();
					item.command					= reader.ReadString();
					item.goalCommand				= reader.ReadString();
					item.position_x					= reader.ReadByte();
					item.position_y					= reader.ReadByte();
					item.triggerType				= reader.ReadByte();
					item.isActiveBit				= reader.ReadByte();

					readBuffer.triggerEventList.Add(item);
				}

				//player
				if(reader.ReadString() != "player")
				{
					DebugPrint("v3 read中 header not found player");
					return false;
				}

				// playerData is reset before filling, so fields assigned constants below do not
				// depend on earlier contents.
				readBuffer.playerData.Reset();
				readBuffer.playerData.exParam					= reader.ReadString();
				// Play time belongs to the game header but sits in the player section of the
				// stream, so it must be read here to keep the order.
				readBuffer.gameHeaderData.playTime				= reader.ReadSingle();
				readBuffer.playerData.recoveryPoint				= reader.ReadSingle();
				readBuffer.playerData.stepRate					= reader.ReadSingle();
				readBuffer.playerData.burstRate					= reader.ReadSingle();
				readBuffer.playerData.goldRate					= reader.ReadSingle();
				readBuffer.playerData.expRate					= reader.ReadSingle();
				readBuffer.playerData.experience				= reader.ReadUInt32();
				readBuffer.playerData.visitRoomBit				= reader.ReadUInt32();
				// The stage step count also goes into the game header. floorStepCount is not in v3
				// and is zeroed.
				readBuffer.gameHeaderData.stageStepCount		= reader.ReadUInt16();
				readBuffer.gameHeaderData.floorStepCount		= 0;//v4で削除
				readBuffer.playerData.gold						= reader.ReadUInt16();
				readBuffer.playerData.fang						= reader.ReadUInt16();
				readBuffer.playerData.hitPoint					= reader.ReadUInt16();
				readBuffer.playerData.maxHitPoint				= reader.ReadUInt16();
				readBuffer.playerData.tacticalPoint				= reader.ReadUInt16();
				readBuffer.playerData.attack					= reader.ReadUInt16();
				readBuffer.playerData.defense					= reader.ReadUInt16();
				readBuffer.playerData.maxHP_adjust				= reader.ReadUInt16();
				readBuffer.playerData.attack_adjust				= reader.ReadUInt16();
				readBuffer.playerData.defense_adjust			= reader.ReadUInt16();
				readBuffer.playerData.critical_adjust			= reader.ReadUInt16();
				readBuffer.playerData.miss_adjust				= reader.ReadUInt16();
				readBuffer.playerData.sneak_adjust				= reader.ReadUInt16();
				readBuffer.playerData.cure_rate_adjust			= reader.ReadUInt16();
				readBuffer.playerData.getgold_adjust			= reader.ReadUInt16();
				// Five UInt16 values (10 bytes) are skipped to stay aligned with the v3 player
				// layout.
				reader.ReadUInt16();//v4で削除
				reader.ReadUInt16();//v4で削除
				reader.ReadUInt16();//v4で削除
				reader.ReadUInt16();//v4で削除
				reader.ReadUInt16();//v4で削除
				readBuffer.playerData.maxCost					= reader.ReadUInt16();
				readBuffer.playerData.cost						= reader.ReadUInt16();
				readBuffer.playerData.playerFangCount			= reader.ReadUInt16();
				readBuffer.playerData.satiety					= reader.ReadUInt16();
				readBuffer.playerData.satiety_adjust			= reader.ReadUInt16();
				readBuffer.playerData.maxSatiety				= reader.ReadUInt16();
				readBuffer.playerData.name						= reader.ReadString();
				readBuffer.playerData.getFangsList				= reader.ReadString();
				readBuffer.playerData.getFangsLevelList			= reader.ReadString();
				readBuffer.playerData.position_x				= reader.ReadByte();
				readBuffer.playerData.position_y				= reader.ReadByte();
				readBuffer.playerData.direction					= reader.ReadByte();
				readBuffer.playerData.agilityCounter			= reader.ReadByte();
				readBuffer.playerData.attackPercent				= reader.ReadByte();
				readBuffer.playerData.defensePercent			= reader.ReadByte();
				readBuffer.playerData.strengthPercent			= reader.ReadByte();
				// One byte is skipped at this point in the v3 layout.
				reader.ReadByte();//v4で削除
				readBuffer.playerData.inRoomNo					= reader.ReadByte();
				readBuffer.playerData.turnCounter				= reader.ReadByte();
				readBuffer.playerData.level						= reader.ReadByte();
				readBuffer.playerData.agility					= reader.ReadByte();
				readBuffer.playerData.arrow						= reader.ReadByte();
				readBuffer.playerData.sleepRateCount			= reader.ReadByte();
				readBuffer.playerData.deepSleepRateCount		= reader.ReadByte();
				readBuffer.playerData.bindRateCount				= reader.ReadByte();
				readBuffer.playerData.stunRateCount				= reader.ReadByte();
				readBuffer.playerData.poisonRateCount			= reader.ReadByte();
				readBuffer.playerData.paralysisRateCount		= reader.ReadByte();
				readBuffer.playerData.blindRateCount			= reader.ReadByte();
				readBuffer.playerData.hallucinatoryRateCount	= reader.ReadByte();
				readBuffer.playerData.confuseRateCount			= reader.ReadByte();
				readBuffer.playerData.petrificationRateCount	= reader.ReadByte();
				readBuffer.playerData.weakenedRateCount			= reader.ReadByte();
				readBuffer.playerData.powerUpRateCount			= reader.ReadByte();
				readBuffer.playerData.berserkRateCount			= reader.ReadByte();
				readBuffer.playerData.protectRateCount			= reader.ReadByte();
				readBuffer.playerData.silenceRateCount			= reader.ReadByte();
				readBuffer.playerData.shellRateCount			= reader.ReadByte();
				readBuffer.playerData.sneakRateCount			= reader.ReadByte();
				readBuffer.playerData.invisibleRateCount		= reader.ReadByte();
				readBuffer.playerData.regenRateCount			= reader.ReadByte();
				readBuffer.playerData.hasteRateCount			= reader.ReadByte();
				readBuffer.playerData.slowRateCount				= reader.ReadByte();
				readBuffer.playerData.mapEyeRateCount			= reader.ReadByte();
				readBuffer.playerData.enemyEyeRateCount			= reader.ReadByte();
				readBuffer.playerData.itemEyeRateCount			= reader.ReadByte();
				readBuffer.playerData.trapEyeRateCount			= reader.ReadByte();
				// This extra byte is read after the eye counters. It replaces hasteRateCount only
				// when that is zero. For example, hasteRateCount 0 with hasteCount 5 becomes 5,
				// while hasteRateCount 3 with hasteCount 5 stays 3 and the 5 is dropped.
				byte hasteCount = reader.ReadByte();//WAVE用速度UPカウンターV
				if(readBuffer.playerData.hasteRateCount == 0)
				{
					//WAVE用速度UPカウンターVが片方しかない場合は入れ替える
					readBuffer.playerData.hasteRateCount = hasteCount;
				}
				// Two counters that v3 lacks are zeroed after invincibleRateCount, without
				// reading.
				readBuffer.playerData.invincibleRateCount		= reader.ReadByte();
				readBuffer.playerData.sleepParalysisRateCount	= 0;//v4で削除
				readBuffer.playerData.keepBraveRateCount		= 0;//v4で削除
				readBuffer.playerData.strength					= reader.ReadByte();
				readBuffer.playerData.maxStrength				= reader.ReadByte();
				readBuffer.playerData.additionalHunger			= reader.ReadByte();
				readBuffer.playerData.hungerCounter				= reader.ReadByte();
				readBuffer.playerData.nextAttackMustHit			= reader.ReadBoolean();
				readBuffer.playerData.nextAttackMustCritical	= reader.ReadBoolean();
				// The turn-related brave fields are not stored in v3 and are reset to false or
				// zero.
				readBuffer.playerData.braveChainInTurn			= false;//v4で削除
				readBuffer.playerData.braveSkillInTurn			= false;//v4で削除
				readBuffer.playerData.braveSkillsInTurnBit0		= 0;//v4で削除
				readBuffer.playerData.braveSkillsInTurnBit1		= 0;//v4で削除
				readBuffer.playerData.braveSkillsInTurnBit2		= 0;//v4で削除
				// These five kill-tracking values are Int32 fields, 20 bytes in total.
				readBuffer.playerData.killCountInTurn			= reader.ReadInt32();
				readBuffer.playerData.killChainCount			= reader.ReadInt32();
				readBuffer.playerData.overkillCount				= reader.ReadInt32();
				readBuffer.playerData.killType					= reader.ReadInt32();
				readBuffer.playerData.killTypeParam				= reader.ReadInt32();
				readBuffer.playerData.braveChainCount			= 0;//v4で削除
				// The two packed player bytes are kept raw here and unpacked after the fang and
				// element arrays are read.
				readBuffer.playerData.isBit1					= reader.ReadByte();
				readBuffer.playerData.isBit2					= reader.ReadByte();
				// None of these ten statistic counters exist in v3, so all start at zero after
				// loading.
				readBuffer.playerData.countKilledEnemy			= 0;//v4で削除
				readBuffer.playerData.countSwingStaff			= 0;//v4で削除
				readBuffer.playerData.countShotArrow			= 0;//v4で削除
				readBuffer.playerData.countReadScrool			= 0;//v4で削除
				readBuffer.playerData.countDrinkPotion			= 0;//v4で削除
				readBuffer.playerData.countUseSkill				= 0;//v4で削除
				readBuffer.playerData.countBootedTrap			= 0;//v4で削除
				readBuffer.playerData.countMaxCombo				= 0;//v4で削除
				readBuffer.playerData.countMaxHitPoint			= 0;//v4で削除
				readBuffer.playerData.count9					= 0;//v4で削除

				// Three fang slots are read in turn. Each holds a string, two Int32, a bool and
				// two more Int32, so the per-slot arrays need at least three elements.
				for(i = 0; i < 3; ++i)
				{
					readBuffer.playerData.fangSkillparam[i]			= reader.ReadString();
					readBuffer.playerData.fangId[i]					= reader.ReadInt32();
					readBuffer.playerData.fangBurstCost[i]			= reader.ReadInt32();
					readBuffer.playerData.fangBursted[i]			= reader.ReadBoolean();
					readBuffer.playerData.fangBurstPoint[i]			= reader.ReadInt32();
					readBuffer.playerData.fangSkillCooldown[i]		= reader.ReadInt32();
				}
				// Eight element entries are read with attack and defense interleaved per entry,
				// both as signed Int16, so negative values survive the round trip.
				for(j = 0; j < 8; ++j)
				{
					readBuffer.playerData.elementAttack[j]			= reader.ReadInt16();
					readBuffer.playerData.elementDefense[j]			= reader.ReadInt16();
				}
				// Only bit 1 of each packed player byte becomes a flag. isBit1 drives
				// isActiveTurnBit and isBit2 drives isNightEyeBit.
				k = readBuffer.playerData.isBit1;
				k &= 1;
				readBuffer.playerData.isActiveTurnBit			= (byte)(k == 0 ? 0 : 1);
				k = readBuffer.playerData.isBit2;
				k &= 1;
				readBuffer.playerData.isNightEyeBit				= (byte)(k == 0 ? 0 : 1);
				readBuffer.playerData.isUsedItemBit				= 0;//v4で削除
				readBuffer.playerData.isUsedSkillBit			= 0;//v4で削除

				//playerBag
				if(reader.ReadString() != "playerBag")
				{
					DebugPrint("v3 read中 header not found playerBag");
					return false;
				}
				// Each bag record starts with a string and an Int64 sort value, followed by a
				// UInt16 id and eight single bytes.
				for(i = 0; i < readBuffer.stageHeaderData.playerBagCount; ++i)
				{
					LOADSAVE.PlayerBag item = default(LOADSAVE.PlayerBag);
					item.exParam					= reader.ReadString();
					item.sortValue					= reader.ReadInt64();
					item.excelId					= reader.ReadUInt16();
					item.itemNo						= reader.ReadByte();
					item.durability					= reader.ReadByte();
					item.attackAdjust				= reader.ReadByte();
					item.defenseAdjust				= reader.ReadByte();
					item.attackPercent				= reader.ReadByte();
					item.defensePercent				= reader.ReadByte();
					item.stackCount					= reader.ReadByte();
					item.isBit						= reader.ReadByte();
					// Bag flags use masks 1 and 32 of isBit. Bag entries are marked as picked up
					// (1), while floor items below get 0.
					k = item.isBit;
					k &= 1;
					item.isGetNotificationBit		= (byte)(k == 0 ? 0 : 1);
					k = item.isBit;
					k &= 32;
					item.isUseSelectBit				= (byte)(k == 0 ? 0 : 1);
					item.isPickupedBit				= 1;//v4で削除

					readBuffer.playerBagList.Add(item);
				}

				//enemy
				if(reader.ReadString() != "enemy")
				{
					DebugPrint("v3 read中 header not found enemy");
					return false;
				}
				for(i = 0; i < readBuffer.stageHeaderData.enemyCount; ++i)
				{
					// Each enemy record is a string, four floats, four Int32, one skipped Int32,
					// eleven UInt16 values, then a long run of bytes ending with isBit1 and
					// paramBit.
					LOADSAVE.Enemy item = default(LOADSAVE.Enemy);
					item.exParam					= reader.ReadString();
					item.param1Float				= reader.ReadSingle();
					item.param2Float				= reader.ReadSingle();
					item.param3Float				= reader.ReadSingle();
					item.param4Float				= reader.ReadSingle();
					item.param1Int					= reader.ReadInt32();
					item.param2Int					= reader.ReadInt32();
					item.param3Int					= reader.ReadInt32();
					item.param4Int					= reader.ReadInt32();
					// An Int32 that v3 stores at this position is discarded.
					reader.ReadInt32();//v4で削除
					item.hitPoint					= reader.ReadUInt16();
					item.maxHitPoint				= reader.ReadUInt16();
					item.tacticalPoint				= reader.ReadUInt16();
					item.attack						= reader.ReadUInt16();
					item.defense					= reader.ReadUInt16();
					item.haveExperience				= reader.ReadUInt16();
					item.haveGold					= reader.ReadUInt16();
					item.excelId					= reader.ReadUInt16();
					item.mimeticExcelId				= reader.ReadUInt16();
					item.haveFangNo					= reader.ReadUInt16();
					item.haveFangLevel				= reader.ReadUInt16();
					item.enemyNo					= reader.ReadByte();
					item.position_x					= reader.ReadByte();
					item.position_y					= reader.ReadByte();
					item.targetPosition_x			= reader.ReadByte();
					item.targetPosition_y			= reader.ReadByte();
					item.direction					= reader.ReadByte();
					item.level						= reader.ReadByte();
					item.agility					= reader.ReadByte();
					item.agilityCounter				= reader.ReadByte();
					item.moveWaitCounter			= reader.ReadByte();
					item.sleepRateCount				= reader.ReadByte();
					item.deepSleepRateCount			= reader.ReadByte();
					item.bindRateCount				= reader.ReadByte();
					item.stunRateCount				= reader.ReadByte();
					item.poisonRateCount			= reader.ReadByte();
					item.paralysisRateCount			= reader.ReadByte();
					item.blindRateCount				= reader.ReadByte();
					item.hallucinatoryRateCount		= reader.ReadByte();
					item.confuseRateCount			= reader.ReadByte();
					item.petrificationRateCount		= reader.ReadByte();
					item.weakenedRateCount			= reader.ReadByte();
					item.powerUpRateCount			= reader.ReadByte();
					item.berserkRateCount			= reader.ReadByte();
					item.protectRateCount			= reader.ReadByte();
					item.silenceRateCount			= reader.ReadByte();
					item.shellRateCount				= reader.ReadByte();
					item.invisibleRateCount			= reader.ReadByte();
					item.regenRateCount				= reader.ReadByte();
					item.hasteRateCount				= reader.ReadByte();
					item.slowRateCount				= reader.ReadByte();
					item.nitroRateCount				= reader.ReadByte();
					item.invincibleRateCount		= reader.ReadByte();
					item.dormantRateCount			= reader.ReadByte();
					item.haveItemNo					= reader.ReadByte();
					item.inRoomNo					= reader.ReadByte();
					item.turnCounter				= reader.ReadByte();
					item.elementType				= reader.ReadByte();
					item.actionMode					= reader.ReadByte();
					item.moveStopCounter			= reader.ReadByte();
					item.isBit1						= reader.ReadByte();
					item.paramBit					= reader.ReadByte();

					// Masks 1, 2, 4, 8 and 16 of isBit1 are unpacked into five 0/1 flags. Higher
					// bits stay only in the raw byte.
					k = item.isBit1;
					k &= 1;
					item.isActiveTurnBit			= (byte)(k == 0 ? 0 : 1);
					k = item.isBit1;
					k &= 2;
					item.isViewPlayerBit			= (byte)(k == 0 ? 0 : 1);
					k = item.isBit1;
					k &= 4;
					item.isAttackedPlayerBit		= (byte)(k == 0 ? 0 : 1);
					k = item.isBit1;
					k &= 8;
					item.isMinimapBit				= (byte)(k == 0 ? 0 : 1);
					k = item.isBit1;
					k &= 16;
					item.isEscapePlayerBit			= (byte)(k == 0 ? 0 : 1);
					item.isDangerEscapeBit			= 0;//v4で削除

					//前形式のために値を中から取り出しておく
					if(item.exParam != string.Empty)
					{
						// A non-empty exParam is parsed as a JSON object to fill powerUpValue,
						// with 1.5 used when the key is missing. A parse failure is only logged,
						// so the enemy is still added with powerUpValue left at zero. An empty
						// exParam also leaves it at zero.
						try
						{
							var json = JsonConvert.DeserializeObject<JObject>(item.exParam);
							item.powerUpValue = json.GetOrDefault("powerUpValue", 1.5f);
						}
						catch(Exception e)
						{
							UnityEngine.Debug.Log(e);
						}
					}

					// The enemy is added whether or not its JSON parsed, so enemy counts always
					// match the header.
					readBuffer.enemyList.Add(item);
				}

				//item
				if(reader.ReadString() != "item")
				{
					DebugPrint("v3 read中 header not found item");
					return false;
				}
				for(i = 0; i < readBuffer.stageHeaderData.itemCount; ++i)
				{
					// Unlike bag entries, a floor item's stackCount is a UInt16 read right after
					// excelId, so the two record layouts are not interchangeable.
					LOADSAVE.Item item = default(LOADSAVE.Item);
					item.exParam					= reader.ReadString();
					item.excelId					= reader.ReadUInt16();
					item.stackCount					= reader.ReadUInt16();
					item.itemNo						= reader.ReadByte();
					item.durability					= reader.ReadByte();
					item.attackAdjust				= reader.ReadByte();
					item.defenseAdjust				= reader.ReadByte();
					item.attackPercent				= reader.ReadByte();
					item.defensePercent				= reader.ReadByte();
					item.isBit						= reader.ReadByte();
					// Floor item flags come from masks 1, 2 and 128 of isBit.
					k = item.isBit;
					k &= 1;
					item.isGetNotificationBit		= (byte)(k == 0 ? 0 : 1);
					k = item.isBit;
					k &= 2;
					item.isFloorBit					= (byte)(k == 0 ? 0 : 1);
					k = item.isBit;
					k &= 128;
					item.isShowBit					= (byte)(k == 0 ? 0 : 1);
					item.isPickupedBit				= 0;//v4で削除

					readBuffer.itemList.Add(item);
				}

				//mapdata1
				if(reader.ReadString() != "mapdata1")
				{
					DebugPrint("v3 read中 header not found mapdata1");
					return false;
				}
				// One byte per cell is read in the same y-outer, x-inner order as the floor grid.
				for(j = 0; j < MAP.CONST.MAX_HEIGHT; ++j)
				{
					for(i = 0; i < MAP.CONST.MAX_WIDTH; ++i)
					{
						k = reader.ReadByte();

						// Bit 16 marks a start point and bit 32 a teleport point, and the low four
						// bits carry a goal value from 1 to 15. For example, byte 35 adds a
						// teleport point and a goal with value 3 but no start point. Bits 64 and
						// 128 are ignored.
						if((k & 16) != 0)
						{
							readBuffer.startPointList.Add(new POINT(i, j));
						}
						if((k & 32) != 0)
						{
							readBuffer.teleportPointList.Add(new POINT(i, j));
						}
						k &= 15;
						if(k != 0)
						{
							readBuffer.goalPointList.Add(new POINTINT(i, j, (byte)k));
						}
					}
				}

				//mapdata2
				if(reader.ReadString() != "mapdata2")
				{
					DebugPrint("v3 read中 header not found mapdata2");
					return false;
				}
				// Rooms are numbered from 1 to maxRoomNo inclusive, and a value of zero reads no
				// room records.
				readBuffer.maxRoomNo = reader.ReadUInt16();
				for(i = 1; i <= readBuffer.maxRoomNo; ++i)
				{
					var		roomData			= new MAP.ROOM.DATA();
					roomData.eventCommand		= reader.ReadString();

					// The position count and each coordinate are UInt16, so a room lists at most
					// 65535 positions.
					int		countPosition		= reader.ReadUInt16();
					for(; countPosition > 0; --countPosition)
					{
						POINT item				= new POINT();
						item.x					= reader.ReadUInt16();
						item.y					= reader.ReadUInt16();
						roomData.position.Add(item);
					}

					// Mask pattern entries are read as UInt16 coordinate pairs and handed to
					// maskPattern.Add in stream order.
					int		countMaskPattern	= reader.ReadUInt16();
					for(; countMaskPattern > 0; --countMaskPattern)
					{
						int		x				= reader.ReadUInt16();
						int		y				= reader.ReadUInt16();
						roomData.maskPattern.Add(x, y);
					}
					// Rooms are keyed by their 1-based number.
					readBuffer.roomDict.Add(i, roomData);
				}

				// True is returned only after every section tag matched and all records were read.
				return true;
			}
			catch(Exception e)
			{
				// Exceptions such as a stream that ends early are caught and logged, and control
				// falls through to return false.
				DebugPrint("v3 read中 error:" + e);
			}

			return false;
		}
	}
}
