/*
 * Keeps one dungeon run's play state in anti-cheat obscured fields behind plain-typed properties,
 * so callers use ordinary strings, ints and floats. The constructor calls Reset, which clears
 * everything and copies playGuid from GameManagerParam's DungeonStartUuid. That singleton must
 * therefore be reachable whenever a Data is created or reset. StepCountUp advances the stage and
 * floor counters together, and ResetFloorStepCount clears only the floor counter between floors.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using PellevoLib.CS;

/// <summary>
/// ダンジョンプレイデータ管理クラス
/// </summary>

namespace RogueLib.SYSTEM
{
    public class Data
    {
        /// <summary>
        /// フロアのドロップ情報
        /// </summary>
        private ObscuredString _stageDropFangs;
        /// <summary>
        /// Each property converts implicitly between the obscured field and its plain type on every
        /// get and set.
        /// </summary>
        public string stageDropFangs { get => _stageDropFangs; set => _stageDropFangs = value; }

        /// <summary>
        /// コンテニュー後に再生するBGM
        /// </summary>
        private ObscuredString _bgmAfterContinue;
        public string bgmAfterContinue { get => _bgmAfterContinue; set => _bgmAfterContinue = value; }

        /// <summary>
        /// ゲーム開始時のシード値
        /// </summary>
        private ObscuredInt _gameSeed;
        public int gameSeed { get => _gameSeed; set => _gameSeed = value; }

        /// <summary>
        /// ステージ進行カウント
        /// </summary>
        private ObscuredInt _stageStepCount;
        public int stageStepCount { get => _stageStepCount; set => _stageStepCount = value; }

        /// <summary>
        /// フロア進行カウント
        /// </summary>
        private ObscuredInt _floorStepCount;
        public int floorStepCount { get => _floorStepCount; set => _floorStepCount = value; }

        /// <summary>
        /// Only the floor counter is cleared, so the stage counter keeps counting across floors.
        /// </summary>
        public void ResetFloorStepCount() => _floorStepCount = 0;

        /// <summary>
        /// プレイ時間設定
        /// </summary>
        private ObscuredFloat _playTime;
        public float playTime { get => _playTime; set => _playTime = value; }

        /// <summary>
        /// ゲームを進行するGUID
        /// </summary>
        private ObscuredString _playGuid = string.Empty;
        /// <summary>
        /// This initializer is overwritten by Reset, which the constructor calls.
        /// </summary>
        public string playGuid { get => _playGuid; set => _playGuid = value; }

        /// <summary>
        /// ゲーム進行開始時の状態識別フラグ
        /// isStart
        /// 暗号化ONのために適用（falseなのか判別できないため
        /// </summary>
        private byte _isStartBit;
        /// <summary>
        /// The raw byte is exposed alongside the bool. Any nonzero byte reads as true, so
        /// isStartBit = 5 gives isStart == true, and setting isStart stores exactly 1 or 0.
        /// </summary>
        public byte isStartBit { get => _isStartBit; set => _isStartBit = value; }
        public bool isStart
        {
            get { return _isStartBit != 0; }
            set { _isStartBit = (byte)(value ? 1 : 0); }
        }

        /// <summary>
        /// ゲーム進行終了時の状態識別フラグ
        /// isClear
        /// 暗号化ONのために適用（falseなのか判別できないため
        /// </summary>
        private byte _isClearBit;
        /// <summary>
        /// Same scheme as the start flag: nonzero means cleared, and the bool setter writes 1 or 0.
        /// </summary>
        public byte isClearBit { get => _isClearBit; set => _isClearBit = value; }
        public bool isClear
        {
            get { return _isClearBit != 0; }
            set { _isClearBit = (byte)(value ? 1 : 0); }
        }

        public Data()
        {
            Reset();
        }

        /// <summary>
        /// ゲームクリアデータリセット
        /// </summary>
        public void Reset()
        {
            stageDropFangs = string.Empty;
            bgmAfterContinue = string.Empty;

            gameSeed = 0;
            stageStepCount = 0;
            floorStepCount = 0;

            playTime = 0;
            playGuid = Singleton<GameManagerParam>.Instance.DungeonStartUuid;

            isStartBit = 0;
            isClearBit = 0;
        }

        /// <summary>
        /// ステップカウントアップ
        /// </summary>
        public void StepCountUp()
        {
            // Each counter is checked before it is incremented, so it stops at 65535. A counter at
            // 65534 becomes 65535 and then stays there, and the two counters cap independently.
            if (stageStepCount < CONST.MAX_STEPCOUNT)
            {
                stageStepCount++;
            }

            if (floorStepCount < CONST.MAX_STEPCOUNT)
            {
                floorStepCount++;
            }
        }
    }
}
