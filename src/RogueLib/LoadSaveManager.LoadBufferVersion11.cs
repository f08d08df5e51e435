/*
 * Rebuilds a saved game into the shared readBuffer from a binary stream, reading every value with
 * a BinaryReader in one fixed order. An untagged game header comes first. Then come sections that
 * each open with a string tag: "stage", "floor", "delayEvent", "triggerEvent", "player",
 * "playerBag", "enemy", "item", and "mapdata1" to "mapdata3". Each tag must match exactly before
 * its body is read. Byte counts stored in the stage section decide how many delay events, trigger
 * events, bag entries, enemies and floor items follow, so that section must be parsed before those
 * lists. Packed flag bytes are usually kept raw and also split into separate 0/1 fields, and a bad
 * tag or any exception ends the load with false after a debug message.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using LOADSAVE=RogueLib.LOADSAVE;
using MAP=RogueLib.MAP;

namespace RogueLib
{
public partial class LoadSaveManager : SingletonMonoBehaviour<LoadSaveManager>
{
    /// <summary>
    /// Returns true only after every section through "mapdata3" has been read; any bytes left in
    /// the stream after that are not examined. All lists and dictionaries in readBuffer are filled
    /// with Add and are never cleared here, so anything they already hold stays mixed with the
    /// loaded data. On a false return, the entries added before the failure stay behind as well.
    /// </summary>
    private bool LoadBufferVersion11( BinaryReader reader )
    {
        // A truncated or malformed stream makes BinaryReader throw, for example
        // EndOfStreamException when bytes run out. This try turns any such exception into a logged
        // false return instead of letting it propagate. The game header carries no tag string, so
        // its first byte is read from wherever the reader is positioned when this method is
        // called.
        try
        {
            //Game
            readBuffer
                .gameHeaderData.isStartBit = reader.ReadByte();
            readBuffer
                .gameHeaderData.gameSeed = reader.ReadInt32();
            // These four strings use BinaryReader's length prefix, so each costs a variable number
            // of bytes. The stream therefore has no fixed offsets, and every later field is found
            // only by reading all earlier ones in exactly this order and with these exact types.
            readBuffer
                .gameHeaderData.stageDropFangs = reader.ReadString();
            readBuffer
                .gameHeaderData.bgmAfterContinue = reader.ReadString();
            readBuffer
                .gameHeaderData.playGuid = reader.ReadString();
            readBuffer
                .gameHeaderData.exParam = reader.ReadString();
            // playTime is a 4-byte float, followed by two unsigned 16-bit step counters, each
            // holding 0 to 65535.
            readBuffer
                .gameHeaderData.playTime = reader.ReadSingle();
            readBuffer
                .gameHeaderData.stageStepCount = reader.ReadUInt16();
            readBuffer
                .gameHeaderData.floorStepCount = reader.ReadUInt16();
            readBuffer
                .gameHeaderData.isBit1 = reader.ReadByte();

            // Only bit 0x01 of the header flag byte is decoded, into isClear. A stored 0x03 gives
            // isClear true, and the remaining bits survive only in the raw isBit1.
            if( ( readBuffer.gameHeaderData.isBit1 & 0x01 )
            == 0x00 ){ readBuffer
                .gameHeaderData.isClear = false;
}else{ readBuffer
                .gameHeaderData.isClear = true; }

            //Stage
            if( reader.ReadString() != "stage" )
            {
// The tag is compared exactly, case included. Reading it consumes the string even on a mismatch,
// and because the method returns at once, the reader is left just past the bad tag.
var msg = string.Format( "v11 read中 header not found {0}" , "stage" );
DebugPrint( msg );
                return false;
            }
            readBuffer
                .stageHeaderData.exParam = reader.ReadString();
            // The stage seed and random counter are read as signed 32-bit values, followed by the
            // dungeon, stage and next-stage ids.
            readBuffer
                .stageHeaderData.stageSeed = reader.ReadInt32();
            readBuffer
                .stageHeaderData.randomCounter = reader.ReadInt32();
            readBuffer
                .stageHeaderData.dungeonId = reader.ReadInt32();
            readBuffer
                .stageHeaderData.stageId = reader.ReadInt32();
            readBuffer
                .stageHeaderData.nextStageId = reader.ReadInt32();
            // ReadBoolean consumes one byte, and any nonzero byte is read as true.
            readBuffer
                .stageHeaderData.isTeleportReadyFlag = reader.ReadBoolean();
            // The five counts are single bytes, so each list below holds at most 255 entries. The
            // matching sections loop exactly this many times, and a count of zero means that
            // section contains nothing but its tag.
            readBuffer
                .stageHeaderData.delayEventCount = reader.ReadByte();
            readBuffer
                .stageHeaderData.triggerEventCount = reader.ReadByte();
            readBuffer
                .stageHeaderData.playerBagCount = reader.ReadByte();
            readBuffer
                .stageHeaderData.enemyCount = reader.ReadByte();
            readBuffer
                .stageHeaderData.itemCount = reader.ReadByte();


            //Floor
            if( reader.ReadString() != "floor" )
            {
var msg = string.Format( "v11 read中 header not found {0}" , "floor" );
DebugPrint( msg );
                return false;
            }
            // The grid is stored row by row, with y (j) in the outer loop and x (i) in the inner
            // loop, while floorData is indexed [x, y]. With a width of W, the cell at x=2, y=1 is
            // record number W+3 in the stream. Swapping the loops would shift every cell.
            for( int j=0; j<MAP.CONST.MAX_HEIGHT; j++ )
            {
                for( int i=0; i<MAP.CONST.MAX_WIDTH; i++ )
                {
                    // Each cell record opens with two length-prefixed strings, so cell records
                    // differ in size and an empty command still costs one byte.
                    readBuffer
                        .floorData[i,j]
                        .eventCommand = reader.ReadString();
                    readBuffer
                        .floorData[i,j]
                        .goalCommand = reader.ReadString();
                    // Four unsigned 16-bit chip ids follow per cell, each 0 to 65535, read in the
                    // order base, back, back-front, front.
                    readBuffer
                        .floorData[i,j]
                        .baseMapChipId = reader.ReadUInt16();
                    readBuffer
                        .floorData[i,j]
                        .backMapChipId = reader.ReadUInt16();
                    readBuffer
                        .floorData[i,j]
                        .backFrontMapChipId = reader.ReadUInt16();
                    readBuffer
                        .floorData[i,j]
                        .frontMapChipId = reader.ReadUInt16();
                    // From roomNo through isBit2, every cell field is a single byte holding 0 to
                    // 255.
                    readBuffer
                        .floorData[i,j]
                        .roomNo = reader.ReadByte();
                    readBuffer
                        .floorData[i,j]
                        .enemyNo = reader.ReadByte();
                    readBuffer
                        .floorData[i,j]
                        .itemNo = reader.ReadByte();
                    readBuffer
                        .floorData[i,j]
                        .trapExcelId = reader.ReadByte();
                    readBuffer
                        .floorData[i,j]
                        .floorBit = reader.ReadByte();
                    readBuffer
                        .floorData[i,j]
                        .elementPositiveBit = reader.ReadByte();
                    readBuffer
                        .floorData[i,j]
                        .elementNegativeBit = reader.ReadByte();
                    readBuffer
                        .floorData[i,j]
                        .walkMoveBit = reader.ReadByte();
                    readBuffer
                        .floorData[i,j]
                        .flyMoveBit = reader.ReadByte();
                    readBuffer
                        .floorData[i,j]
                        .directAttackBit = reader.ReadByte();
                    readBuffer
                        .floorData[i,j]
                        .rangeAttackBit = reader.ReadByte();
                    readBuffer
                        .floorData[i,j]
                        .enemyDirection = reader.ReadByte();
                    readBuffer
                        .floorData[i,j]
                        .isObstacles = reader.ReadByte();
                    readBuffer
                        .floorData[i,j]
                        .isSlantProtection = reader.ReadByte();
                    // The two raw flag bytes are stored and then split below into 0/1 fields, so
                    // both the raw bytes and the derived fields end up set and consistent with
                    // each other.
                    readBuffer
                        .floorData[i,j]
                        .isBit1 = reader.ReadByte();
                    readBuffer
                        .floorData[i,j]
                        .isBit2 = reader.ReadByte();

                    // isBit1 maps 0x80 to door, 0x40 to walk, 0x20 to teleport, 0x01 to haze, 0x02
                    // to fog and 0x04 to mist. Bits 0x08 and 0x10 are not split out. A byte of
                    // 0xC1 sets door, walk and haze to 1 and the other three to 0.
                    if( ( readBuffer.floorData[i,j].isBit1 & 0x80 )
                    == 0x00 ){ readBuffer
                        .floorData[i,j].isDoorBit = 0;
}else{ readBuffer
                        .floorData[i,j].isDoorBit = 1;}

                    if( ( readBuffer.floorData[i,j].isBit1 & 0x40 )
                    == 0x00 ){ readBuffer
                        .floorData[i,j].isWalkBit = 0;
}else{ readBuffer
                        .floorData[i,j].isWalkBit = 1;}

                    if( ( readBuffer.floorData[i,j].isBit1 & 0x20 )
                    == 0x00 ){ readBuffer
                        .floorData[i,j].isTeleportBit = 0;
}else{ readBuffer
                        .floorData[i,j].isTeleportBit = 1;}

                    if( ( readBuffer.floorData[i,j].isBit1 & 0x01 )
                    == 0x00 ){ readBuffer
                        .floorData[i,j].isHazeBit = 0;
}else{ readBuffer
                        .floorData[i,j].isHazeBit = 1;}

                    if( ( readBuffer.floorData[i,j].isBit1 & 0x02 )
                    == 0x00 ){ readBuffer
                        .floorData[i,j].isFogBit = 0;
}else{ readBuffer
                        .floorData[i,j].isFogBit = 1;}

                    if( ( readBuffer.floorData[i,j].isBit1 & 0x04 )
                    == 0x00 ){ readBuffer
                        .floorData[i,j].isMistBit = 0;
}else{ readBuffer
                        .floorData[i,j].isMistBit = 1;}

                    // isBit2 bits 0x02 through 0x80 are decoded into seven fields, while bit 0x01
                    // stays only in the raw byte. A byte of 0x42 sets the monster-house and
                    // minimap fields to 1 and all others to 0.
                    if( ( readBuffer.floorData[i,j].isBit2 & 0x02 )
                    == 0x00 ){ readBuffer
                        .floorData[i,j].isMonsterHouseBit = 0;
}else{ readBuffer
                        .floorData[i,j].isMonsterHouseBit = 1;}

                    if( ( readBuffer.floorData[i,j].isBit2 & 0x04 )
                    == 0x00 ){ readBuffer
                        .floorData[i,j].isViewTrapBit = 0;
}else{ readBuffer
                        .floorData[i,j].isViewTrapBit = 1;}

                    if( ( readBuffer.floorData[i,j].isBit2 & 0x08 )
                    == 0x00 ){ readBuffer
                        .floorData[i,j].isBossHouseBit = 0;
}else{ readBuffer
                        .floorData[i,j].isBossHouseBit = 1;}

                    if( ( readBuffer.floorData[i,j].isBit2 & 0x10 )
                    == 0x00 ){ readBuffer
                        .floorData[i,j].isWalkmapBit = 0;
}else{ readBuffer
                        .floorData[i,j].isWalkmapBit = 1;}

                    if( ( readBuffer.floorData[i,j].isBit2 & 0x20 )
                    == 0x00 ){ readBuffer
                        .floorData[i,j].isViewmapBit = 0;
}else{ readBuffer
                        .floorData[i,j].isViewmapBit = 1;}

                    if( ( readBuffer.floorData[i,j].isBit2 & 0x40 )
                    == 0x00 ){ readBuffer
                        .floorData[i,j].isMinimapBit = 0;
}else{ readBuffer
                        .floorData[i,j].isMinimapBit = 1;}

                    if( ( readBuffer.floorData[i,j].isBit2 & 0x80 )
                    == 0x00 ){ readBuffer
                        .floorData[i,j].isPlusTurnBit = 0;
}else{ readBuffer
                        .floorData[i,j].isPlusTurnBit = 1;}
                }
            }


            //DelayEvent
            if( reader.ReadString() != "delayEvent" )
            {
var msg = string.Format( "v11 read中 header not found {0}" , "delayEvent" );
DebugPrint( msg );
                return false;
            }
            // The loop count comes from the stage section already read. Each record holds two
            // strings, a float delay, a boolean, and a byte x and y, in that order.
            for( int i=0; i<readBuffer.stageHeaderData.delayEventCount; i++ )
            {
LOADSAVE.DelayEvent dlevent = default(LOADSAVE.DelayEvent);

                dlevent.function = reader.ReadString();
                dlevent.param = reader.ReadString();
                dlevent.delayTime = reader.ReadSingle();
                dlevent.deleteFlag = reader.ReadBoolean();
                // Positions in event, player, enemy and item records are single bytes, so
                // coordinates here run from 0 to 255.
                dlevent.position_x = reader.ReadByte();
                dlevent.position_y = reader.ReadByte();

                readBuffer.delayEventList.Add( dlevent );
            }


            //TriggerEvent
            if( reader.ReadString() != "triggerEvent" )
            {
var msg = string.Format( "v11 read中 header not found {0}" , "triggerEvent" );
DebugPrint( msg );
                return false;
            }
            // Trigger records hold three strings followed by four bytes, and the loop count again
            // comes from the stage section.
            for( int i=0; i<readBuffer.stageHeaderData.triggerEventCount; i++ )
            {
LOADSAVE.TriggerEvent trevent = default(LOADSAVE.TriggerEvent);

                trevent.targetId = reader.ReadString();
                trevent.command = reader.ReadString();
                trevent.goalCommand = reader.ReadString();
                trevent.position_x = reader.ReadByte();
                trevent.position_y = reader.ReadByte();
                // triggerType and isActiveBit are kept as raw bytes; unlike most flag bytes in
                // this method, nothing here splits them into separate fields.
                trevent.triggerType = reader.ReadByte();
                trevent.isActiveBit = reader.ReadByte();

                readBuffer.triggerEventList.Add( trevent );
            }


            //Player
            if( reader.ReadString() != "player" )
            {
var msg = string.Format( "v11 read中 header not found {0}" , "player" );
DebugPrint( msg );
                return false;
            }
            // Reset runs before any player field is read, so fields this section never reads, such
            // as the ones zeroed further down, start from whatever Reset leaves rather than from
            // an earlier load.
            readBuffer
                .playerData.Reset();
            readBuffer
                .playerData.exParam = reader.ReadString();
            // Five float rates come first, then experience, visitRoomBit and gold as unsigned
            // 32-bit values.
            readBuffer
                .playerData.recoveryPoint = reader.ReadSingle();
            readBuffer
                .playerData.stepRate = reader.ReadSingle();
            readBuffer
                .playerData.burstRate = reader.ReadSingle();
            readBuffer
                .playerData.goldRate = reader.ReadSingle();
            readBuffer
                .playerData.expRate = reader.ReadSingle();
            readBuffer
                .playerData.experience = reader.ReadUInt32();
            // visitRoomBit is read as a whole 32-bit value and is not unpacked anywhere in this
            // method.
            readBuffer
                .playerData.visitRoomBit = reader.ReadUInt32();
            readBuffer
                .playerData.gold = reader.ReadUInt32();
            // From fang through maxSatiety, every field is an unsigned 16-bit value in the range 0
            // to 65535.
            readBuffer
                .playerData.fang = reader.ReadUInt16();
            readBuffer
                .playerData.hitPoint = reader.ReadUInt16();
            readBuffer
                .playerData.maxHitPoint = reader.ReadUInt16();
            readBuffer
                .playerData.tacticalPoint = reader.ReadUInt16();
            readBuffer
                .playerData.attack = reader.ReadUInt16();
            readBuffer
                .playerData.defense = reader.ReadUInt16();
            readBuffer
                .playerData.maxHP_adjust = reader.ReadUInt16();
            readBuffer
                .playerData.attack_adjust = reader.ReadUInt16();
            readBuffer
                .playerData.defense_adjust = reader.ReadUInt16();
            readBuffer
                .playerData.critical_adjust = reader.ReadUInt16();
            readBuffer
                .playerData.miss_adjust = reader.ReadUInt16();
            readBuffer
                .playerData.sneak_adjust = reader.ReadUInt16();
            readBuffer
                .playerData.cure_rate_adjust = reader.ReadUInt16();
            readBuffer
                .playerData.getgold_adjust = reader.ReadUInt16();
            readBuffer
                .playerData.maxCost = reader.ReadUInt16();
            readBuffer
                .playerData.cost = reader.ReadUInt16();
            readBuffer
                .playerData.playerFangCount = reader.ReadUInt16();
            readBuffer
                .playerData.satiety = reader.ReadUInt16();
            readBuffer
                .playerData.satiety_adjust = reader.ReadUInt16();
            readBuffer
                .playerData.maxSatiety = reader.ReadUInt16();
            // agilityCounter and agility are the only signed 16-bit player fields, so unlike the
            // fields above they can come back negative.
            readBuffer
                .playerData.agilityCounter = reader.ReadInt16();
            readBuffer
                .playerData.agility = reader.ReadInt16();
            // name and getFangs sit in the middle of the numeric fields, so their string lengths
            // shift the position of every player field read after them.
            readBuffer
                .playerData.name = reader.ReadString();
            readBuffer
                .playerData.getFangs = reader.ReadString();
            // From position_x through hungerCounter, each field is one byte, covering position,
            // direction, percentages, level and the long run of status counters.
            readBuffer
                .playerData.position_x = reader.ReadByte();
            readBuffer
                .playerData.position_y = reader.ReadByte();
            readBuffer
                .playerData.direction = reader.ReadByte();
            readBuffer
                .playerData.attackPercent = reader.ReadByte();
            readBuffer
                .playerData.defensePercent = reader.ReadByte();
            readBuffer
                .playerData.strengthPercent = reader.ReadByte();
            readBuffer
                .playerData.inRoomNo = reader.ReadByte();
            readBuffer
                .playerData.turnCounter = reader.ReadByte();
            readBuffer
                .playerData.level = reader.ReadByte();
            readBuffer
                .playerData.arrow = reader.ReadByte();
            readBuffer
                .playerData.continueCount = reader.ReadByte();
            readBuffer
                .playerData.sleepRateCount = reader.ReadByte();
            readBuffer
                .playerData.deepSleepRateCount = reader.ReadByte();
            readBuffer
                .playerData.dormantRateCount = reader.ReadByte();
            readBuffer
                .playerData.bindRateCount = reader.ReadByte();
            readBuffer
                .playerData.stunRateCount = reader.ReadByte();
            readBuffer
                .playerData.poisonRateCount = reader.ReadByte();
            readBuffer
                .playerData.paralysisRateCount = reader.ReadByte();
            readBuffer
                .playerData.blindRateCount = reader.ReadByte();
            readBuffer
                .playerData.hallucinatoryRateCount = reader.ReadByte();
            readBuffer
                .playerData.confuseRateCount = reader.ReadByte();
            readBuffer
                .playerData.petrificationRateCount = reader.ReadByte();
            readBuffer
                .playerData.weakenedRateCount = reader.ReadByte();
            readBuffer
                .playerData.powerUpRateCount = reader.ReadByte();
            readBuffer
                .playerData.powerDownRateCount = reader.ReadByte();
            readBuffer
                .playerData.berserkRateCount = reader.ReadByte();
            readBuffer
                .playerData.protectRateCount = reader.ReadByte();
            readBuffer
                .playerData.silenceRateCount = reader.ReadByte();
            readBuffer
                .playerData.shellRateCount = reader.ReadByte();
            readBuffer
                .playerData.sneakRateCount = reader.ReadByte();
            readBuffer
                .playerData.invisibleRateCount = reader.ReadByte();
            readBuffer
                .playerData.regenRateCount = reader.ReadByte();
            readBuffer
                .playerData.hasteRateCount = reader.ReadByte();
            readBuffer
                .playerData.slowRateCount = reader.ReadByte();
            readBuffer
                .playerData.mapEyeRateCount = reader.ReadByte();
            readBuffer
                .playerData.enemyEyeRateCount = reader.ReadByte();
            readBuffer
                .playerData.itemEyeRateCount = reader.ReadByte();
            readBuffer
                .playerData.trapEyeRateCount = reader.ReadByte();
            readBuffer
                .playerData.invincibleRateCount = reader.ReadByte();
            readBuffer
                .playerData.sleepParalysisRateCount = reader.ReadByte();
            readBuffer
                .playerData.keepBraveRateCount = reader.ReadByte();
            readBuffer
                .playerData.strength = reader.ReadByte();
            readBuffer
                .playerData.maxStrength = reader.ReadByte();
            readBuffer
                .playerData.additionalHunger = reader.ReadByte();
            readBuffer
                .playerData.hungerCounter = reader.ReadByte();
            // Each of these four booleans takes one byte in the stream.
            readBuffer
                .playerData.nextAttackMustHit = reader.ReadBoolean();
            readBuffer
                .playerData.nextAttackMustCritical = reader.ReadBoolean();
            readBuffer
                .playerData.braveChainInTurn = reader.ReadBoolean();
            readBuffer
                .playerData.braveSkillInTurn = reader.ReadBoolean();
// The skills byte is held only in a local and is not stored raw. Its three lowest bits become Bit0
// to Bit2, and bits 0x08 to 0x80 are dropped. A byte of 0x05 gives 1, 0 and 1.
var skillsBit = reader.ReadByte();
            if( ( skillsBit & 0x01 ) == 0x00 )
            { readBuffer.playerData.braveSkillsInTurnBit0 = 0; }else
            { readBuffer.playerData.braveSkillsInTurnBit0 = 1; }
            if( ( skillsBit & 0x02 ) == 0x00 )
            { readBuffer.playerData.braveSkillsInTurnBit1 = 0; }else
            { readBuffer.playerData.braveSkillsInTurnBit1 = 1; }
            if( ( skillsBit & 0x04 ) == 0x00 )
            { readBuffer.playerData.braveSkillsInTurnBit2 = 0; }else
            { readBuffer.playerData.braveSkillsInTurnBit2 = 1; }

            // Six signed 32-bit kill and chain counters follow, then the two raw player flag
            // bytes, which are decoded only after the array reads below.
            readBuffer
                .playerData.killCountInTurn = reader.ReadInt32();
            readBuffer
                .playerData.killChainCount = reader.ReadInt32();
            readBuffer
                .playerData.overkillCount = reader.ReadInt32();
            readBuffer
                .playerData.killType = reader.ReadInt32();
            readBuffer
                .playerData.killTypeParam = reader.ReadInt32();
            readBuffer
                .playerData.braveChainCount = reader.ReadInt32();
            readBuffer
                .playerData.isBit1 = reader.ReadByte();
            readBuffer
                .playerData.isBit2 = reader.ReadByte();

            // None of these ten statistics fields is read from the stream. Each one is set to
            // zero, so after any load through this method they all start at zero.
            readBuffer
                .playerData.countKilledEnemy = 0;
            readBuffer
                .playerData.countSwingStaff = 0;
            readBuffer
                .playerData.countShotArrow = 0;
            readBuffer
                .playerData.countReadScrool = 0;
            readBuffer
                .playerData.countDrinkPotion = 0;
            readBuffer
                .playerData.countUseSkill = 0;
            readBuffer
                .playerData.countBootedTrap = 0;
            readBuffer
                .playerData.countMaxCombo = 0;
            readBuffer
                .playerData.countMaxHitPoint = 0;
            readBuffer
                .playerData.count9 = 0;

            // The fang data holds three slots, and each slot's six values (a string, four 32-bit
            // ints and a boolean) are read together before the next slot starts. The stream is
            // therefore interleaved per slot, not per array. If an array has fewer than three
            // elements, the index throws and the catch returns false.
            for( int i = 0; i < 3; i++ )
            {
                readBuffer
                    .playerData.fangSkillparam[i] = reader.ReadString();
                readBuffer
                    .playerData.fangId[i] = reader.ReadInt32();
                readBuffer
                    .playerData.fangBurstCost[i] = reader.ReadInt32();
                readBuffer
                    .playerData.fangBurstPoint[i] = reader.ReadInt32();
                readBuffer
                    .playerData.fangSkillCooldown[i] = reader.ReadInt32();
                readBuffer
                    .playerData.fangBursted[i] = reader.ReadBoolean();
            }
            // Eight element entries are read with attack and defense interleaved per index:
            // attack[0], defense[0], attack[1], and so on. Each value is signed 16-bit.
            for( int i = 0; i < 8; i++ )
            {
                readBuffer
                    .playerData.elementAttack[i] = reader.ReadInt16();
                readBuffer
                    .playerData.elementDefense[i] = reader.ReadInt16();
            }

            // Only bit 0x01 of the first player flag byte is decoded.
            if( ( readBuffer.playerData.isBit1 & 0x01 )
            == 0x00 ){ readBuffer
                .playerData.isActiveTurnBit = 0;
}else{ readBuffer
                .playerData.isActiveTurnBit = 1; }

            // Bits 0x01 to 0x08 of the second player flag byte become four fields, and its higher
            // bits remain only in the raw isBit2.
            if( ( readBuffer.playerData.isBit2 & 0x01 )
            == 0x00 ){ readBuffer
                .playerData.isNightEyeBit = 0;
}else{ readBuffer
                .playerData.isNightEyeBit = 1; }
            if( ( readBuffer.playerData.isBit2 & 0x02 )
            == 0x00 ){ readBuffer
                .playerData.isCompulsionTurnRecoveryBit = 0;
}else{ readBuffer
                .playerData.isCompulsionTurnRecoveryBit = 1; }
            if( ( readBuffer.playerData.isBit2 & 0x04 )
            == 0x00 ){ readBuffer
                .playerData.isUsedItemBit = 0;
}else{ readBuffer
                .playerData.isUsedItemBit = 1; }
            if( ( readBuffer.playerData.isBit2 & 0x08 )
            == 0x00 ){ readBuffer
                .playerData.isUsedSkillBit = 0;
}else{ readBuffer
                .playerData.isUsedSkillBit = 1; }


            //PlayerBag
            if( reader.ReadString() != "playerBag" )
            {
var msg = string.Format( "v11 read中 header not found {0}" , "playerBag" );
DebugPrint( msg );
                return false;
            }
            // The number of bag entries is the playerBagCount byte read in the stage section.
            for( int i=0; i<readBuffer.stageHeaderData.playerBagCount; i++ )
            {
LOADSAVE.PlayerBag bagItem = default(LOADSAVE.PlayerBag);

                bagItem.exParam = reader.ReadString();
                // sortValue is a signed 64-bit value, and it is the only 8-byte integer anywhere
                // in this layout.
                bagItem.sortValue = reader.ReadInt64();
                // A bag entry's excelId is 16-bit and its stackCount is one byte (0 to 255),
                // whereas a floor item stores stackCount in two bytes.
                bagItem.excelId = reader.ReadUInt16();
                bagItem.itemNo = reader.ReadByte();
                bagItem.durability = reader.ReadByte();
                bagItem.attackAdjust = reader.ReadByte();
                bagItem.defenseAdjust = reader.ReadByte();
                bagItem.attackPercent = reader.ReadByte();
                bagItem.defensePercent = reader.ReadByte();
                bagItem.stackCount = reader.ReadByte();
                bagItem.isBit = reader.ReadByte();

                // Bits 0x01 to 0x20 map to notification, equipment, judge, curse, coating and
                // picked-up, and bits 0x40 and 0x80 are not decoded. A byte of 0x0A sets equipment
                // and curse to 1.
                if( ( bagItem.isBit & 0x01 ) == 0x00 )
                { bagItem.isGetNotificationBit = 0;
}else{ bagItem.isGetNotificationBit = 1; }

                if( ( bagItem.isBit & 0x02 ) == 0x00 )
                { bagItem.isEquipmentBit = 0;
}else{ bagItem.isEquipmentBit = 1; }

                if( ( bagItem.isBit & 0x04 ) == 0x00 )
                { bagItem.isJudgeBit = 0;
}else{ bagItem.isJudgeBit = 1; }

                if( ( bagItem.isBit & 0x08 ) == 0x00 )
                { bagItem.isCurseBit = 0;
}else{ bagItem.isCurseBit = 1; }

                if( ( bagItem.isBit & 0x10 ) == 0x00 )
                { bagItem.isCoatingBit = 0;
}else{ bagItem.isCoatingBit = 1; }

                if( ( bagItem.isBit & 0x20 ) == 0x00 )
                { bagItem.isPickupedBit = 0;
}else{ bagItem.isPickupedBit = 1; }

                readBuffer.playerBagList.Add( bagItem );
            }


            //Enemy
            if( reader.ReadString() != "enemy" )
            {
var msg = string.Format( "v11 read中 header not found {0}" , "enemy" );
DebugPrint( msg );
                return false;
            }
            // Enemy records are the largest per-entry layout. In order, they hold two strings,
            // five floats, six signed 32-bit values, eleven unsigned 16-bit values, two signed
            // 16-bit values, then single bytes through paramBit.
            for( int i=0; i<readBuffer.stageHeaderData.enemyCount; i++ )
            {
LOADSAVE.Enemy enemy = default(LOADSAVE.Enemy);

                enemy.exParam = reader.ReadString();
                enemy.driverParam = reader.ReadString();
                enemy.powerUpValue = reader.ReadSingle();
                enemy.param1Float = reader.ReadSingle();
                enemy.param2Float = reader.ReadSingle();
                enemy.param3Float = reader.ReadSingle();
                enemy.param4Float = reader.ReadSingle();
                enemy.param1Int = reader.ReadInt32();
                enemy.param2Int = reader.ReadInt32();
                enemy.param3Int = reader.ReadInt32();
                enemy.param4Int = reader.ReadInt32();
                enemy.excelId = reader.ReadInt32();
                // Enemy excelId and mimeticExcelId are signed 32-bit values, while bag and floor
                // items store excelId in 16 bits.
                enemy.mimeticExcelId = reader.ReadInt32();
                enemy.hitPoint = reader.ReadUInt16();
                enemy.maxHitPoint = reader.ReadUInt16();
                enemy.tacticalPoint = reader.ReadUInt16();
                enemy.attack = reader.ReadUInt16();
                enemy.defense = reader.ReadUInt16();
                enemy.haveExperience = reader.ReadUInt16();
                enemy.haveGold = reader.ReadUInt16();
                enemy.haveFangNo = reader.ReadUInt16();
                enemy.haveFangLevel = reader.ReadUInt16();
                enemy.haveFangPlusHp = reader.ReadUInt16();
                enemy.haveFangPlusAttack = reader.ReadUInt16();
                enemy.haveFangPlusDefense = reader.ReadUInt16();
                enemy.agilityCounter = reader.ReadInt16();
                enemy.agility = reader.ReadInt16();
                enemy.enemyNo = reader.ReadByte();
                enemy.position_x = reader.ReadByte();
                enemy.position_y = reader.ReadByte();
                enemy.targetPosition_x = reader.ReadByte();
                enemy.targetPosition_y = reader.ReadByte();
                enemy.direction = reader.ReadByte();
                enemy.level = reader.ReadByte();
                enemy.moveWaitCounter = reader.ReadByte();
                // The enemy's status counters include bind2 and silence2, which the player record
                // lacks. They also omit the eye counters and keepBrave, so the two counter runs
                // differ in both length and order.
                enemy.sleepRateCount = reader.ReadByte();
                enemy.deepSleepRateCount = reader.ReadByte();
                enemy.dormantRateCount = reader.ReadByte();
                enemy.bindRateCount = reader.ReadByte();
                enemy.bind2RateCount = reader.ReadByte();
                enemy.stunRateCount = reader.ReadByte();
                enemy.poisonRateCount = reader.ReadByte();
                enemy.paralysisRateCount = reader.ReadByte();
                enemy.blindRateCount = reader.ReadByte();
                enemy.hallucinatoryRateCount = reader.ReadByte();
                enemy.confuseRateCount = reader.ReadByte();
                enemy.petrificationRateCount = reader.ReadByte();
                enemy.weakenedRateCount = reader.ReadByte();
                enemy.powerUpRateCount = reader.ReadByte();
                enemy.powerDownRateCount = reader.ReadByte();
                enemy.berserkRateCount = reader.ReadByte();
                enemy.protectRateCount = reader.ReadByte();
                enemy.silenceRateCount = reader.ReadByte();
                enemy.silence2RateCount = reader.ReadByte();
                enemy.shellRateCount = reader.ReadByte();
                enemy.sneakRateCount = reader.ReadByte();
                enemy.invisibleRateCount = reader.ReadByte();
                enemy.regenRateCount = reader.ReadByte();
                enemy.hasteRateCount = reader.ReadByte();
                enemy.slowRateCount = reader.ReadByte();
                enemy.invincibleRateCount = reader.ReadByte();
                enemy.sleepParalysisRateCount = reader.ReadByte();
                enemy.haveItemNo = reader.ReadByte();
                enemy.inRoomNo = reader.ReadByte();
                enemy.turnCounter = reader.ReadByte();
                enemy.elementType = reader.ReadByte();
                enemy.actionMode = reader.ReadByte();
                enemy.moveStopCounter = reader.ReadByte();
                enemy.isBit1 = reader.ReadByte();
                enemy.isBit2 = reader.ReadByte();
                // paramBit is kept only as a raw byte and is not decoded here.
                enemy.paramBit = reader.ReadByte();

                // From isBit1, only 0x01 becomes isActiveTurnBit. From isBit2, bits 0x01 to 0x10
                // become the view, attacked, minimap, escape and danger-escape fields, and the
                // higher bits are left raw.
                if( ( enemy.isBit1 & 0x01 ) == 0x00 )
                { enemy.isActiveTurnBit = 0;
}else{ enemy.isActiveTurnBit = 1; }

                if( ( enemy.isBit2 & 0x01 ) == 0x00 )
                { enemy.isViewPlayerBit = 0;
}else{ enemy.isViewPlayerBit = 1; }
                if( ( enemy.isBit2 & 0x02 ) == 0x00 )
                { enemy.isAttackedPlayerBit = 0;
}else{ enemy.isAttackedPlayerBit = 1; }
                if( ( enemy.isBit2 & 0x04 ) == 0x00 )
                { enemy.isMinimapBit = 0;
}else{ enemy.isMinimapBit = 1; }
                if( ( enemy.isBit2 & 0x08 ) == 0x00 )
                { enemy.isEscapePlayerBit = 0;
}else{ enemy.isEscapePlayerBit = 1; }
                if( ( enemy.isBit2 & 0x10 ) == 0x00 )
                { enemy.isDangerEscapeBit = 0;
}else{ enemy.isDangerEscapeBit = 1; }

                readBuffer.enemyList.Add( enemy );
            }


            //Item
            if( reader.ReadString() != "item" )
            {
var msg = string.Format( "v11 read中 header not found {0}" , "item" );
DebugPrint( msg );
                return false;
            }
            // The number of floor items is the itemCount byte from the stage section. Each item is
            // one string followed by two 16-bit values and seven bytes.
            for( int i=0; i<readBuffer.stageHeaderData.itemCount; i++ )
            {
LOADSAVE.Item floorItem = default(LOADSAVE.Item);

                floorItem.exParam = reader.ReadString();
                floorItem.excelId = reader.ReadUInt16();
                floorItem.stackCount = reader.ReadUInt16();
                floorItem.itemNo = reader.ReadByte();
                floorItem.durability = reader.ReadByte();
                floorItem.attackAdjust = reader.ReadByte();
                floorItem.defenseAdjust = reader.ReadByte();
                floorItem.attackPercent = reader.ReadByte();
                floorItem.defensePercent = reader.ReadByte();
                floorItem.isBit = reader.ReadByte();

                // Bits 0x01 to 0x20 and 0x80 are decoded, and bit 0x40 is skipped. A byte of 0x82
                // sets the floor and show fields to 1 and the others to 0.
                if( ( floorItem.isBit & 0x01 ) == 0x00 )
                { floorItem.isGetNotificationBit = 0;
}else{ floorItem.isGetNotificationBit = 1; }
                if( ( floorItem.isBit & 0x02 ) == 0x00 )
                { floorItem.isFloorBit = 0;
}else{ floorItem.isFloorBit = 1; }
                if( ( floorItem.isBit & 0x04 ) == 0x00 )
                { floorItem.isJudgeBit = 0;
}else{ floorItem.isJudgeBit = 1; }
                if( ( floorItem.isBit & 0x08 ) == 0x00 )
                { floorItem.isCurseBit = 0;
}else{ floorItem.isCurseBit = 1; }
                if( ( floorItem.isBit & 0x10 ) == 0x00 )
                { floorItem.isCoatingBit = 0;
}else{ floorItem.isCoatingBit = 1; }
                if( ( floorItem.isBit & 0x20 ) == 0x00 )
                { floorItem.isPickupedBit = 0;
}else{ floorItem.isPickupedBit = 1; }
                if( ( floorItem.isBit & 0x80 ) == 0x00 )
                { floorItem.isShowBit = 0;
}else{ floorItem.isShowBit = 1; }

                readBuffer.itemList.Add( floorItem );
            }


            //Map
            if( reader.ReadString() != "mapdata1" )
            {
var msg = string.Format( "v11 read中 header not found {0}" , "mapdata1" );
DebugPrint( msg );
                return false;
            }
            for( int j=0; j<MAP.CONST.MAX_HEIGHT; j++ )
            {
                for( int i=0; i<MAP.CONST.MAX_WIDTH; i++ )
                {
// Each cell contributes one mask byte, in the same row-by-row order as the floor section. 0x10
// marks a start point, 0x20 a teleport point, the low four bits hold a goal value, and 0x40 and
// 0x80 are ignored.
var mask = reader.ReadByte();

                    //start
                    if( ( mask & 0x10 ) != 0 )
                    {
                        // The three checks are independent, so a single cell can land in the
                        // start, teleport and goal lists at once.
                        readBuffer.startPointList.Add( new POINT(i,j) );
                    }
                    //teleport
                    if( ( mask & 0x20 ) != 0 )
                    {
                        readBuffer.teleportPointList.Add( new POINT(i,j) );
                    }
                    //goal
                    mask = (byte)( mask & 0x0F );
                    // A nonzero goal value (1 to 15) is stored with the point. For example, 0x35
                    // adds a start point, a teleport point and a goal with value 5, while 0x30
                    // adds no goal.
                    if( mask != 0 )
                    {
                        readBuffer.goalPointList.Add( new POINTINT(i,j,mask) );
                    }
                }
            }
            if( reader.ReadString() != "mapdata2" )
            {
var msg = string.Format( "v11 read中 header not found {0}" , "mapdata2" );
DebugPrint( msg );
                return false;
            }
            // Rooms are numbered from 1 to maxRoomNo inclusive, and that number becomes the
            // dictionary key; the key itself is not stored in the stream. A maxRoomNo of zero
            // means no room records follow.
            readBuffer.maxRoomNo = reader.ReadUInt16();
            for( int i = 1; i <= readBuffer.maxRoomNo; i++ )
            {
MAP.ROOM.DATA data = new MAP.ROOM.DATA();

                data.eventCommand = reader.ReadString();

// Each room lists its position count and then that many x,y pairs as unsigned 16-bit values, which
// is wider than the byte coordinates used in the other sections.
var count = reader.ReadUInt16();
                for( ; count>0; count-- )
                {
POINT p = new POINT();
                    p.x = reader.ReadUInt16();
                    p.y = reader.ReadUInt16();
                    data.position.Add( p );
                }
                // The same counter is reused for the mask pattern pairs. A key that repeats within
                // one room makes Add throw, and the catch then returns false.
                count = reader.ReadUInt16();
                for( ; count>0; count-- )
                {
var key = reader.ReadUInt16();
var val = reader.ReadUInt16();
                    data.maskPattern.Add( key, val );
                }

                // Dictionary.Add throws if a room number is already present, which ends the load
                // with false, so roomDict has to start without these keys.
                readBuffer.roomDict.Add( i, data );
            }
            if( reader.ReadString() != "mapdata3" )
            {
var msg = string.Format( "v11 read中 header not found {0}" , "mapdata3" );
DebugPrint( msg );
                return false;
            }
// The number of enemy types is a single byte, so at most 255 groups can follow.
var enemyKeyCount = reader.ReadByte();
            for( int i = 0; i < enemyKeyCount; i++ )
            {
var enemyType = reader.ReadUInt16();
var enemyTypeCount = reader.ReadUInt16();
// The list is sized from enemyTypeCount before the loop counts that variable down to zero.
var posxyList = new List<POINTINT>(enemyTypeCount);
                for( ; enemyTypeCount > 0; enemyTypeCount-- )
                {
POINTINT p = new POINTINT();
                    p.x = reader.ReadByte();
                    p.y = reader.ReadByte();
                    // Each enemy-type point holds a byte x, a byte y and a signed 32-bit value.
                    p.Value = reader.ReadInt32();
                    posxyList.Add( p );
                }
                // A repeated enemyType key makes Add throw, and the catch turns that into a false
                // return.
                readBuffer.enemyTypeDict.Add( enemyType, posxyList );
            }

            // This is reached only after all twelve sections have been read in full.
            return true;
        } catch ( Exception e ) {
// Formatting the exception with {0} uses its ToString, so the log shows the exception type,
// message and stack trace.
var msg = string.Format( "v11 read中 error:{0}" , e );
DebugPrint( msg );
        }
        // Only the catch path reaches this line; a tag mismatch has already returned false inside
        // its own section.
        return false;
    }
}
}
