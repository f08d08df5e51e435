/*
 * Keeps one enemy's per-turn state on top of ENEMY.DATA and moves it through a turn.
 * SetEnemyCommonProcessing, or SplitCopy for copies, loads the master row and the driver
 * parameters after clearing cachedDriverParamDict. TurnStart or PVPTurnStart opens each turn and
 * sets saveNewPosition and saveNewDirection to the current values; the action logic changes them,
 * UpdateMapData commits them to the map grid and queues move or facing commands, and
 * CheckMovedPosition runs the move script. Driver parameters work as named switches, and
 * DANGER_ESCAPE, NotENCHANT, NotCOUNTER and SUICIDE carry a "turn" count that the turn-start
 * methods count down. Damage, attack and death hooks react to those switches and to HP ratios, and
 * report visible effects by queuing RogueLib.COMMAND entries.
 */
using RogueLib.ENEMY;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace RogueLib
{
	/// <summary>
	/// 敵クラス
	/// </summary>
	public partial class EnemyClass : ENEMY.DATA
	{
		#region フィールド

		/// <summary>
		/// 敵キャラマスターデータ(キャッシュ用)
		/// </summary>
		private ExcelEnemys.Enemy excelEnemyData;

		/// <summary>
		/// 歩行フライタイプ 0=歩行　1=飛行
		/// </summary>
		public int walkflyType;

		/// <summary>
		/// 企みデータ
		/// </summary>
		/// <remarks>
		/// 行動抽選を行う前に関連情報をスクリプトで記述する。
		/// 行動手段はこのデータを使用して第三者が攻撃と判断しているかの情報を共有する。
		/// この企む行動をぶれさせているうちに行動予定外の判断をしてしまった場合は破棄する。</remarks>
		public EnemyDecisionData decision = new EnemyDecisionData();

		/// <summary>
		/// ターンを終えたかフラグ true=終えた
		/// </summary>
		public bool isTurnEndedFlag;

		/// <summary>
		/// 自ターンにプレイヤーから攻撃を受けたかフラグ true=攻撃された
		/// </summary>
		public bool isTurnAttackedFromPlayerFlag;

		/// <summary>
		/// ターン内に攻撃を完了したかフラグ true=完了した
		/// </summary>
		public bool isTurnCompletedAttackFlag;

		/// <summary>
		/// ターン内に攻撃完了チェックを既にチェックしたかフラグ true=完了した
		/// </summary>
		public bool isTurnCompletedAttackCheckFlag;

		/// <summary>
		/// ターン開始時点での敵位置
		/// </summary>
		public POINT saveNewPosition = new POINT();

		/// <summary>
		/// ターン開始時点での敵の向いている方向
		/// </summary>
		public DIRECTION saveNewDirection;

		/// <summary>
		/// ターン開始時の位置
		/// ＊１マス移動の検知用
		/// </summary>
		public POINT saveTurnStartPosition = new POINT();

		/// <summary>
		/// 移動回復でなく単に移動のみフラグ
		/// ＊True=アクション定義でターン終了！
		/// </summary>
		public bool movingOnlyFlag;

		private List<RogueLib.Algorithm.AStar.PathFinderNode> routePath;

		/// <summary>
		/// Replaced with a new PVPData by Reset and counted down by PVPTurnSkillCharge.
		/// </summary>
		public PVPData pvpData;

		/// <summary>
		/// ドライバーパラメータディクショナリ(キャッシュ用)
		/// </summary>
		private Dictionary<string, string> cachedDriverParamDict = new Dictionary<string, string>();

		/// <summary>
		/// キー一覧(キャッシュ用)
		/// </summary>
		private string[] keysCache;
		#endregion
		#region 定数
		#endregion
		#region 変数
		#endregion
		#region プロパティ
		#endregion
		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public EnemyClass()
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="enemyNo">敵キャラ番号</param>
		public EnemyClass(int enemyNo)
		{
			// enemyNo is assigned before Reset, and the Reset override shown here does not touch
			// it, so the number survives. Reset then clears the turn flags, caches and saved
			// positions and creates a new pvpData.
			this.enemyNo = enemyNo;
			this.Reset();
		}
		#endregion
		#region デストラクタ
		#endregion
		#region メソッド
		#region オーバーライド ##################################################
#endregion
		#region getter/setter

		/// <summary>
		/// 敵キャラマスターデータ(キャッシュ用)
		/// </summary>
		public ExcelEnemys.Enemy ExcelData
		{
			get
			{
				// Holds whatever row SetEnemyCommonProcessing or SplitCopy last stored.
				return this.excelEnemyData;
			}
		}

		/// <summary>
		/// 敵キャラマスターデータ(キャッシュ用)を取得する
		/// </summary>
		public ExcelEnemys.Enemy GetExcelData()
		{
			// Returns the same value as the ExcelData property, as a method.
			return this.excelEnemyData;
		}

		/// <summary>
		/// 歩行フライタイプ
		/// </summary>
		public override WALKFLY WalkFlyType
		{
			// walkflyType is set to 1 when the FLY driver parameter is present and to 0 otherwise,
			// and the cast maps that number onto WALKFLY.
			get { return (WALKFLY)this.walkflyType; }
		}

		#endregion

		/// <summary>
		/// デバッグ用出力(ThinkingLogコンフィグで出力制御)
		/// </summary>
		public void DebugPrintThinking(string message)
		{
			// The config switch defaults to false, so thinking messages stay silent unless it is
			// set. Even when it is on, output still goes through DebugPrint's "Dev" condition.
			var isOn = Configure.GetBool("Game.DebugEnemy.ThinkingLog", false);
			if (!isOn)
			{
				return;
			}
			this.DebugPrint(message);
		}

		/// <summary>
		/// デバッグ用出力
		/// </summary>
		public void DebugPrint(string message)
		{
			Configure.Condition("Dev", () =>
			{
				// The buffer is built only under the "Dev" condition. It joins enemyNo, Name and
				// the message with colons: enemy 7 with message "chase" gives "7:<Name>:chase".
				StringBuilder buffer = new StringBuilder();
				buffer.Append(this.enemyNo);
				buffer.Append(":");
				buffer.Append(this.Name);
				buffer.Append(":");
				buffer.Append(message);
				UnityEngine.Debug.Log(buffer.ToString());
			});
		}

		/// <summary>
		/// 状態を文字列に変換
		/// </summary>
		/// <returns>
		/// HP=現在値/最大値 と、該当する状態名を半角スペース区切りで出力。</returns>
		public string StatusToString()
		{
			StringBuilder buffer = new StringBuilder();

			// Each active state adds its label and a space after the HP part. An enemy at 12 of 30
			// HP that is asleep and confused gives "HP=12/30 睡眠 混乱 ", and one with no states gives
			// "HP=12/30 " with its trailing space.
			buffer.AppendFormat("HP={0}/{1} ", this.hitPoint, this.maxHitPoint);

			if (this.IsSleep) buffer.Append("睡眠 ");
			if (this.IsDeepSleep) buffer.Append("熟睡 ");
			if (this.IsDormant) buffer.Append("休眠 ");
			if (this.IsBind) buffer.Append("バインド ");
			if (this.IsBind2) buffer.Append("バインド２ ");
			if (this.IsStun) buffer.Append("スタン ");
			if (this.IsPoison) buffer.Append("ポイズン ");
			if (this.IsParalysis) buffer.Append("パライズ ");
			if (this.IsBlind) buffer.Append("ブライン ");
			if (this.IsHallucinatory) buffer.Append("幻覚 ");
			if (this.IsConfuse) buffer.Append("混乱 ");
            if (this.IsPetrification) buffer.Append("石化 ");
			if (this.IsWeakened) buffer.Append("衰弱 ");
			if (this.IsPowerUp) buffer.Append("パワーアップ ");
			if (this.IsPowerDown) buffer.Append("パワーダウン ");
			if (this.IsBerserk) buffer.Append("バーサク ");
			if (this.IsProtect) buffer.Append("プロテス ");
			if (this.IsSilence) buffer.Append("サイレス ");
			if (this.IsSilence2) buffer.Append("サイレス２ ");
			if (this.IsShell) buffer.Append("シェル ");
			if (this.IsSneak) buffer.Append("スニーク ");
			if (this.IsInvisible) buffer.Append("インビジ ");
			if (this.IsRegen) buffer.Append("リジェネ ");
			if (this.IsHaste) buffer.Append("ヘイスト ");
			if (this.IsSlow) buffer.Append("スロウ ");
			if (this.IsInvincible) buffer.Append("無敵 ");
            if (this.IsSleepParalysis) buffer.Append("かなしばり ");
			if (this.IsKeepBrave) buffer.Append("キープブレイブ ");

			return buffer.ToString();
		}

		private CharacterData PlayerData
		{
			get
			{
				// In the "03_Game" scene the player comes from PlayerManager; in any other scene
				// it comes from PVPEngine.playerManager. This lets the counter, damage and map
				// checks find the player in both dungeon and PVP play.
				if (Application.loadedLevelName == "03_Game")
				{
					return PlayerManager.Instance.playerClass;
				}
				else
				{
					return PVPEngine.playerManager.playerClass;
				}
			}
		}

		/// <summary>
		/// 敵キャラ共通の初期処理をマスターデータから取得して設定する
		/// </summary>
		/// <param name="excelData">敵キャラマスターデータ ＊指定した場合はキャッシュではなくこれを使う</param>
		/// <param name="driverParam">指定が有る場合はcsvのdarverParamではなくこれを使う</param>
		/// <param name="resetFlag">Resetメソッド実行有無</param>
		/// <param name="initializeFlag">敵キャラの初期化処理の実行</param>
		/// <remarks>ロード時、敵キャラ生成時に呼ばれる。</remarks>
		/// <returns>実行成功:true 失敗:false</returns>
		public bool SetEnemyCommonProcessing(ExcelEnemys.Enemy excelData, string driverParam = null, bool resetFlag = true, bool initializeFlag = true)
		{
			ExcelDataManager excelDataManager = ExcelDataManager.Instance;
			MapManager mapManager = MapManager.Instance;

			// excelデータ cashおよび引数指定あり
			if (excelData != null)
			{
				// An explicit excelData argument wins over the lookup; otherwise the row is
				// fetched by excelId.
				this.excelEnemyData = excelData;
			}
			else
			{
				this.excelEnemyData = excelDataManager.GetEnemyData(this.excelId);
			}
			// When no row is found, the method logs under Dev and returns false before any reset,
			// driver parameter or flag is touched, so callers must check the result.
			if (this.excelEnemyData == null)
			{
				Configure.Condition("Dev", () =>
				{
					UnityEngine.Debug.Log("excelEnemyData is not found:" + this.excelId);
				});
				return false;
			}

			// 共通項目リセット処理 ゲーム開始時に１回だけして、敵キャラ発見時にはリセットしないで前回データを継続してデータ利用する
			if (initializeFlag)
			{
				// Skipped when initializeFlag is false, so an enemy loaded that way keeps its
				// earlier common data; resetFlag is passed through to the reset.
				this.ResetCommonProcessing(this.excelEnemyData, resetFlag);
			}

			//--------------
			// ドライバーパラメータディクショナリ登録
			//--------------
			this.cachedDriverParamDict.Clear();
			// The dictionary is cleared first so parameters from an earlier load do not survive. A
			// non-empty driverParam argument is used instead of the master row's driverParam, not
			// in addition to it.
			if (driverParam != null && driverParam != string.Empty)
			{
				this.AddDriverParam(driverParam);
			}
			else
			{
				this.AddDriverParam(this.ExcelData.driverParam);
			}

			// Flying is derived from the FLY parameter only here and in SplitCopy. A FLY parameter
			// added later does not change walkflyType until one of them runs again.
			this.walkflyType = (this.IsDriverParam("FLY") ? 1 : 0);

			// ＤＰ"BORN_RANDOM_DIR"の場合は敵キャラクターの方向をランダム決定する
			if (initializeFlag)
			{
				if (this.IsDriverParam("BORN_RANDOM_DIR"))
				{
					// Random facing is applied only on initialization, so a reload with
					// initializeFlag false keeps the current direction.
					direction = DIRECTIONExtension.Random();
				}
			}

			// 敵キャラ初期化処理しない
			if (!initializeFlag)
			{
				// With initializeFlag false the method stops here, after reloading the row, the
				// parameters and the walk/fly type. The turn flags, drops, MIMETIC, INVISIBLE,
				// ESCAPE, monster-house sleep, AWAKE, BIND2, SILENCE2 and the CreateAfter script
				// are all skipped.
				return true;
			}

			//--------------
			// ターン内の行動で使用する各種フラグ値をリセット
			//--------------
			if (resetFlag)
			{
				// Both saved positions start at the current cell and the saved direction at NONE.
				// Until an action writes new values, UpdateMapData sees no move and
				// CheckMovedPosition sees no change.
				this.saveTurnStartPosition.Set(this.position);
				this.saveNewPosition.Set(this.position);
				this.saveNewDirection = DIRECTION.NONE;
				this.isTurnEndedFlag = false;
				this.isTurnAttackedFromPlayerFlag = false;
				this.isTurnCompletedAttackFlag = false;
				this.isTurnCompletedAttackCheckFlag = false;
			}
			// Drops and the MIMETIC lookup happen only in the "03_Game" scene, so enemies set up
			// in other scenes get neither.
			if (Application.loadedLevelName == "03_Game")
			{
				// ドロップアイテム・ゴールドセット
				EnemyManager.Instance.SetEnemydropItemCommonProcessing(this, this.excelEnemyData.dropItem255);
				EnemyManager.Instance.setEnemydropGoldCommonProcessing(this, this.excelEnemyData.dropGold);

				// ミミック処理(同じフロアに居る別の敵Id情報を保持しておく)
				if (this.IsDriverParam("MIMETIC"))
				{
					this.mimeticExcelId = EnemyManager.Instance.GetMimeticEnemyId(this.excelEnemyData.id);
					Configure.Condition("Dev", () => {
						UnityEngine.Debug.Log("MIMETIC:" + this.mimeticExcelId);
					});
				}
			}

			// ドライバパラメータ処理：インビジ付与
			if (this.IsDriverParam("INVISIBLE"))
			{
				// Calculation.ContinuousState is passed here, and for deep sleep below. It is the
				// same value RecoverySleepStatus compares sleepRateCount against to pick the sleep
				// branch that uses neighbor and footstep checks.
				this.UpdateInvisible(Calculation.ContinuousState);
			}

			// 敵キャラ運命処理：EXCELドライバ項目(driverparam)にESCAPEがある場合に
			if (this.IsDriverParam("ESCAPE"))
			{
				this.IsEscapePlayer = true;
			}

			// 敵配置状態をチェック
			if ((mapManager != null) && (mapManager.mapArray[this.position.x, this.position.y].isMonsterHouseBit != 0))
			{
				// The mapManager null check guards only this step. A nonzero isMonsterHouseBit on
				// the enemy's cell puts it into deep sleep.
				this.UpdateDeepSleep(Calculation.ContinuousState);
			}

			if (this.IsDriverParam("AWAKE") || (this.IsContainsDriverParam("ROCK") && this.IsDriverParam("PROTECT_SLEEP")))
			{
				// This runs after the monster-house deep sleep, so AWAKE, or ROCK (matched through
				// IsContainsDriverParam) together with PROTECT_SLEEP, still wakes the enemy there.
				this.WakedUp();
			}

			// ドライバーパラメータ処理：恒常バインド２率
			if (this.IsDriverParam("BIND2"))
			{
				// The value is read from the entry named BIND2. A value that does not parse as an
				// int leaves bind2RateCount unchanged.
				var param = this.GetDriverParam("BIND2");
				if (param.Count != 0)
				{
					int dcount;
					if (int.TryParse(param["BIND2"], out dcount))
					{
						Configure.Condition("Game.System.DriverParam", () => {
							UnityEngine.Debug.Log("BIND2:" + dcount);
						});
						this.bind2RateCount = dcount;
					}
				}
			}
			// ドライバーパラメータ処理：恒常サイレス２率
			if (this.IsDriverParam("SILENCE2"))
			{
				var param = this.GetDriverParam("SILENCE2");
				// Either the key "SILENCE2" or the key "s" is accepted. Each one that parses
				// overwrites silence2RateCount, so when both are present, the one visited last in
				// dictionary order wins.
				foreach (var kv in param)
				{
					if (kv.Key == "SILENCE2" || kv.Key == "s")
					{
						int dcount;
						if (int.TryParse(kv.Value, out dcount))
						{
							Configure.Condition("Game.System.DriverParam", () => {
								UnityEngine.Debug.Log("[DriverParam] SILENCE2 s発動:" + dcount + " enemyNo;" + this.enemyNo);
							});
							this.silence2RateCount = dcount;
						}
					}
				}
			}

			// CreateAfter runs last so the script sees the fully initialized enemy; neither early
			// return reaches it.
			this.ExecuteScript("CreateAfter", this);
			return true;
		}

		/// <summary>
		/// 敵に設定した個別の行動制御パラメータに一般的なコンフィグの設定を追加します。
		/// </summary>
		/// <param name="configName">追加するコンフィグ名</param>
		public void AddedConfigDriverParam(string configName)
		{
			// An empty config name, or a config value that is missing or empty (Get defaults to
			// empty), adds nothing. Otherwise the config string goes to AddDriverParam without
			// clearing the dictionary, on top of the existing entries.
			if (configName == string.Empty)
			{
				return;
			}
			var configValue = Configure.Get(configName, string.Empty);
			if (configValue == string.Empty)
			{
				return;
			}
			this.AddDriverParam(configValue);
		}

		/// <summary>
		/// コピーメソッド
		/// 味方変化・ハーフトード用
		/// </summary>
		public void SplitCopy(EnemyClass fromTarget)
		{
			ExcelDataManager excelDataManager = ExcelDataManager.Instance;
			// The master row is always fetched again by excelId, then passed with fromTarget to
			// Copy.
			this.excelEnemyData = excelDataManager.GetEnemyData(this.excelId);

			this.Copy(fromTarget, this.excelEnemyData);

			//--------------
			// ドライバーパラメータディクショナリ登録
			//--------------
			this.cachedDriverParamDict.Clear();
			// Unlike SetEnemyCommonProcessing, there is no override string here: after clearing,
			// the parameters always come from the master row.
			this.AddDriverParam(this.ExcelData.driverParam);

			this.walkflyType = (this.IsDriverParam("FLY") ? 1 : 0);

			// Here INVISIBLE and ESCAPE are applied only in the "03_Game" scene, whereas
			// SetEnemyCommonProcessing applies them in any scene once initialization runs.
			if (Application.loadedLevelName == "03_Game")
			{
				// ドロップアイテム・ゴールドセット
				EnemyManager.Instance.SetEnemydropItemCommonProcessing(this, this.excelEnemyData.dropItem255);
				EnemyManager.Instance.setEnemydropGoldCommonProcessing(this, this.excelEnemyData.dropGold);

				//--------------
				// ドライバーパラメータ処理
				//--------------

				// ドライバー処理：インビジ付与
				if (this.IsDriverParam("INVISIBLE"))
				{
					this.UpdateInvisible(Calculation.ContinuousState);
				}

				// ドライバー処理：スティール時にプレイヤーから離れる
				if (this.IsDriverParam("ESCAPE"))
				{
					this.IsEscapePlayer = true;
				}
			}

			// 各種ステータス解除
			this.UpdateSleep(0);
			// Both sleep updates run after Copy and after parameter loading, with 0. No
			// monster-house or AWAKE check is made for a copy.
			this.UpdateDeepSleep(0);

			// CreateAfter runs for every copy, as it does after a successful initialization.
			this.ExecuteScript("CreateAfter", this);
		}

		/// <summary>
		/// 敵キャラリセット(ゲーム終了時に使用)
		/// </summary>
		public override void Reset()
		{
			// Unlike the per-turn resets, this also empties the driver parameter dictionary,
			// zeroes the walk/fly type and creates a new pvpData.
			base.Reset();
			this.walkflyType = 0;
			this.isTurnEndedFlag = false;
			this.isTurnAttackedFromPlayerFlag = false;
			this.isTurnCompletedAttackFlag = false;
			this.isTurnCompletedAttackCheckFlag = false;
			this.cachedDriverParamDict.Clear();
			this.saveTurnStartPosition.Clear();
			this.saveNewPosition.Clear();
			this.saveNewDirection = DIRECTION.NONE;
			this.pvpData = new PVPData();
		}

		/// <summary>
		/// 敵キャラの攻撃後の処理
		/// </summary>
		/// <returns>補助技による攻撃が実施された true=実施した</returns>
		public bool AfterAttacked()
		{
			// HPが１以上ある場合でドライバーパラメータに「SKILL_ON_COUNTER」がある場合
			if (!this.IsDead)
			{
				// The AfterAttacked script runs for every living enemy, before and regardless of
				// the SKILL_ON_COUNTER check.
				this.ExecuteScript("AfterAttacked", this);
				// ドライバー処理:スキル反撃発動
				if (this.IsDriverParam("SKILL_ON_COUNTER") && !this.IsSilence && !this.IsSilence2)
				{
					// 対プレイヤー方向を計算
					DIRECTION attackTargetDirection = DirectionHelper.CalcHeadToward(this.position, this.PlayerData.position);

					// Silence or Silence2 blocks the counter entirely. The roll uses the master
					// row's enchantAttackStatusRate; the direction toward the player is computed
					// before the roll but applied only when the roll succeeds.
					if (RogueDataManager.Random.Probability(this.ExcelData.enchantAttackStatusRate))
					{
						// 相手の方向を向く
						this.direction = attackTargetDirection;

						// sound
						RogueLib.COMMAND.Helper.AddSE(this.decision.bootSkillSound);
						// コメントをコマンド送信 例:【フレイム・リザード】ゴー
						RogueLib.COMMAND.DATA cmdData = new RogueLib.COMMAND.DATA("E05", "{\"0\":\"" + this.Name + "\",\"1\":\"" + this.ExcelData.enchantAttackName + "\"}");
						// The E05 message carries the enemy name in field "0" and the skill name
						// in field "1". The command is aimed at the enemy's own cell with its new
						// facing.
						cmdData.targetNo = this.enemyNo;
						cmdData.FromToDirection(this.position, this.position, this.direction);
						RogueLib.COMMAND.Helper.Add(cmdData);
						// 補助技を利用する 例：based on ターゲット(プレイヤー) to 方向へフレイム
						this.UseSkill(this.ExcelData.enchantAttackCommand);
						// Returns true only in this branch. A dead enemy, a silenced one, one
						// without the parameter or a failed roll all return false.
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 敵キャラがダメージを受けた後の処理
		/// </summary>
		/// <param name="onlyStatus">状態異常のみ反映 false=ダメージも反映 true=状態異常のみ</param>
		/// <param name="callAfterAddDamage">after AddDamage() call or not</param>	
		public void AfterDamaged(bool onlyStatus = false, bool callAfterAddDamage = false)
		{
			// ＨＰが１以上ある場合
			if ((!this.IsDead) && (!onlyStatus))
			{
				// ドライバーパラメータに「BOMB」がある場合
				if (this.IsDriverParam("BOMB"))
				{
					// ＨＰ割合
					float rate = (float)this.hitPoint / (float)this.maxHitPoint;
					// Examples at 100 max HP: 25 HP gives 0.25 and triggers the self-destruct
					// skill; 40 HP gives 0.4 and adds dormancy if not already dormant; 60 HP does
					// nothing. A silenced enemy at or below 0.3 does nothing either, because the
					// else-if keeps it out of the dormancy branch.
					if (rate <= 0.3f)
					{
						// サイレス状態：無効
						if ((!this.IsSilence) && (!this.IsSilence2))
						{
							// 自爆予告メッセージを表示
							RogueLib.COMMAND.Helper.Add("E41", "{\"0\":\"" + this.Name + "\"}");

							// 補助技を利用する　例：based on 自分 to 方向へ自爆
							this.UseSkill(this.excelEnemyData.enchantAttackCommand);
						}
					}
					else if (rate <= 0.5f && !this.IsDormant)
					{
						// Ｈ休眠付加
						this.UpdateDormant(Calculation.ContinuousState);
						// コマンド送信 事前チェック休眠状態であれば行動しない
						RogueLib.COMMAND.DATA cmdData = new RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.SYSTEM, "S06");
						// The S06 system command targets this enemy; RecoverySleepStatus queues
						// the same command.
						cmdData.targetNo = this.enemyNo;
						RogueLib.COMMAND.Helper.Add(cmdData);
					}
				}
			}
			// ドライバーパラメータに「ATTACKANGER」がある場合
			if (this.IsDriverParam("ATTACKANGER"))
			{
				// ドライバーパラメータ削除
				this.RemoveDriverParam("ATTACKANGER");
				// ATTACKANGER works once. On any call, even when the enemy is dead or onlyStatus
				// is true, it removes itself, both random-move parameters and ESCAPE, and clears
				// IsEscapePlayer.
				this.RemoveDriverParam("MOVERANDOM");
				this.RemoveDriverParam("MOVERANDOM50");
				this.RemoveDriverParam("ESCAPE");
				this.IsEscapePlayer = false;
			}
			// ドライバーパラメータに「ATTACKESCAPE」がある場合
			if (this.IsDriverParam("ATTACKESCAPE"))
			{
				// Checked after ATTACKANGER, so an enemy with both parameters ends up escaping.
				// The attacked-this-turn flag is cleared here.
				this.RemoveDriverParam("ATTACKESCAPE");
				this.AddDriverParam("ESCAPE");
				this.IsEscapePlayer = true;
				this.isTurnAttackedFromPlayerFlag = false;	// true=はリセットしない
			}

			// AfterAddDamage()呼び出しの場合。
			if (callAfterAddDamage == true)
			{
				// AfterAddDamage runs only when requested, whether or not the enemy is dead.
				this.ExecuteScript("AfterAddDamage", this);
			}
		}

		/// <summary>
		/// 敵キャラの死亡時の処理
		/// </summary>
		/// <remarks>AdjustEnemyStatus()で次のアクション前の事前チェック項目で"DEAD"となることで敵キャラク死亡処理へ移行される</remarks>
		public void Dead()
		{
			MapManager mapManager = MapManager.Instance;

			// PlayerManager.Instance.EnemyInPlayerViewタイミングによっては想定しない外すタイミングがあるので
			// 死亡時の敵キャラ番号と移動予定のマップ配置敵キャラ番号が同一かを調べる
			if (mapManager.mapArray[this.position.x, this.position.y].enemyNo == this.enemyNo)
			{
				// In the normal case the enemy's own cell still records it, and only that cell is
				// cleared.
				mapManager.mapArray[this.position.x, this.position.y].enemyNo = 0;
			}
			else
			{
				// エラーAssert通知
				Configure.Condition("Dev", () =>
				{
					// The warning appears only under Dev; the scan below runs in every build.
					UnityEngine.Debug.LogWarning("EnemyDeadで異常データ発生(mapArray所定位置に発見出来ず！)");
				});

				// データ取り違え防止として死亡時の敵キャラ番号と一致する物は探してクリアする(mapArray全域捜査)
				for (int i = 4; i <= 64; i++)
				{
					for (int j = 2; j <= 40; j++)
					{
						if (mapManager.mapArray[j, i].enemyNo == this.enemyNo)
						{
							mapManager.mapArray[j, i].enemyNo = 0;
						}
					}
				}
			}

			// HP and turn counter are zeroed and the ended flag is set after the grid cleanup, so
			// the enemy takes no further part in this turn.
			this.hitPoint = 0;
			this.turnCounter = 0;
			this.isTurnEndedFlag = true;
		}

		/// <summary>
		/// PVP敵キャラのターン開始ごとに行う回復処理(歩行とは別)
		/// </summary>
		public void PVPTurnRecovery()
		{
			// Dead enemies skip all recovery.
			if (this.IsDead)
			{
				return;
			}

			// 睡眠状態確認および回復判定
			this.RecoverySleepStatus(true, false);

			// 各種ステータス継続判定
			this.DigestionDormant();
			// Unlike TurnStart, every status is digested here without an agility check, and Bind2
			// and Silence2 are digested with no boss-event condition.
			this.DigestionBind();
			this.DigestionBind2();
			this.DigestionStun();
			this.DigestionPoison();
			this.DigestionParalysis();
			this.DigestionBlind();
			this.DigestionHallucinatory();
			this.DigestionPowerUp();
			this.DigestionPowerDown();
			this.DigestionConfuse();
			this.DigestionPetrification();
			this.DigestionWeakened();
			this.DigestionBerserk();
			this.DigestionProtect();
			this.DigestionSilence();
			this.DigestionSilence2();
			this.DigestionShell();
			this.DigestionSneak();
			this.DigestionRegen();
			this.DigestionInvincible();
			this.DigestionInvisible();
		}

		/// <summary>
		/// Counts down pvpData's skill timer once per call for living enemies; dead ones keep their
		/// count.
		/// </summary>
		public void PVPTurnSkillCharge()
		{
			if (this.IsDead)
			{
				return;
			}

			// スキル発動までのターンカウントダウン
			this.pvpData.skillTurnCountDown();
		}

		/// <summary>
		/// 敵キャラターン開始
		/// </summary>
		/// <param name="turnRecoveryFlag">ターン回復判定を行うか</param>
		public void PVPTurnStart(bool turnRecoveryFlag)
		{
			// ターン終了フラグ
			this.isTurnEndedFlag = false;

			// 自ターンにプレイヤーから攻撃を受けたかフラグ
			this.isTurnAttackedFromPlayerFlag = false;

			// 完了した
			this.isTurnCompletedAttackFlag = false;

			// チェック済みフラグ
			this.isTurnCompletedAttackCheckFlag = false;

			// When the enemy is dead or turnRecoveryFlag is false, only the else branch runs: the
			// turn is made inactive, and the counter is zeroed if paralyzed.
			if(!this.IsDead && turnRecoveryFlag != false)
			{
				// PC交戦結果による退避状態modifyDriveParamの「DANGER_ESCAPE」カウント数を減らす
				if (this.IsDangerEscape && this.IsDriverParam("DANGER_ESCAPE"))
				{
					// Unlike TurnStart, DANGER_ESCAPE counts down only while IsDangerEscape is
					// set. Examples: "3" becomes "2". A "turn" of "1" or less, a missing "turn"
					// entry or a non-number gives ecount 0 and removes the parameter. A value of
					// 127 is kept without counting down.
					UnityEngine.Debug.Log("DANGER_ESCAPE");
					var dangerEscapeParam = this.GetDriverParam("DANGER_ESCAPE");
					int ecount = 0;
					if(dangerEscapeParam.ContainsKey("turn"))
					{
						int.TryParse(dangerEscapeParam["turn"], out ecount);
						// ０以下になったら退避無効解除
						if (ecount <= 1)
						{
							ecount = 0;
						}
						// ＊127は退避条件：ＨＰが１/２以下で残ターンが４以内の条件で退避中。残ターン数は使用しない。
						else if (ecount != 127)
						{
							dangerEscapeParam["turn"] = (ecount - 1).ToString();
							this.UpdateDriverParam("DANGER_ESCAPE", dangerEscapeParam);
						}
					}
					if(ecount == 0 )
					{
						this.RemoveDriverParam("DANGER_ESCAPE");
						UnityEngine.Debug.Log("remove DANGER_ESCAPE");
					}
				}

				// NotENCHANT
				if (this.IsDriverParam("NotENCHANT"))
				{
					// Same countdown as above: "3" becomes "2"; "1", a missing "turn" entry or an
					// unparsable value removes NotENCHANT; 127 is kept.
					var param = this.GetDriverParam("NotENCHANT");
					int ecount = 0;
					if(param.ContainsKey("turn"))
					{
						int.TryParse(param["turn"], out ecount);
						// ０以下になったら退避無効解除
						if (ecount <= 1)
						{
							ecount = 0;
						}
						// ＊127は退避条件：ＨＰが１/２以下で残ターンが４以内の条件で退避中。残ターン数は使用しない。
						else if (ecount != 127)
						{
							param["turn"] = (ecount - 1).ToString();
							this.UpdateDriverParam("NotENCHANT", param);
						}
					}
					if(ecount == 0 )
					{
						this.RemoveDriverParam("NotENCHANT");
					}
				}
				// NotCOUNTER
				if (this.IsDriverParam("NotCOUNTER"))
				{
					// Same countdown and removal rules for NotCOUNTER.
					var param = this.GetDriverParam("NotCOUNTER");
					int ecount = 0;
					if(param.ContainsKey("turn"))
					{
						int.TryParse(param["turn"], out ecount);
						// ０以下になったら退避無効解除
						if (ecount <= 1)
						{
							ecount = 0;
						}
						// ＊127は退避条件：ＨＰが１/２以下で残ターンが４以内の条件で退避中。残ターン数は使用しない。
						else if (ecount != 127)
						{
							param["turn"] = (ecount - 1).ToString();
							this.UpdateDriverParam("NotCOUNTER", param);
						}
					}
					if(ecount == 0 )
					{
						this.RemoveDriverParam("NotCOUNTER");
					}
				}

				// PC交戦結果による退避状態
				this.IsDangerEscape = false;

				// アクション実行可能状態開始
				this.IsActiveTurn = true;

				//-----------------
				//継続判定
				// 睡眠／麻痺処理
				//-----------------
				bool isSleepParalysis = this.IsSleepParalysis;	// リカバリー前の麻痺状態を残しておく
				// isSleepParalysis is captured first, so an enemy freed from paralysis during this
				// recovery still gets turnCounter 0 this turn. Passing false skips sleep
				// digestion, which PVPTurnRecovery does.
				this.RecoverySleepStatus(false, false);

				//-----------------
				// ターンカウンタ計算
				//-----------------
				if (this.IsSleepParalysis || isSleepParalysis)
				{
					// 「睡眠／麻痺」状態であればアクション実行不可処理
					this.turnCounter = 0;
				}
				else
				{
					//-----------------
					// 継続判定
					// 敵キャラ加速／減速状態
					//-----------------

					// EXCELドライバ項目(driverparam)にBEFORE_TURN_STARTがある場合に
					this.ExecuteScript("BeforeTurnStart", this);

					// A false result from DigestionHaste zeroes agilityCounter; the slow check
					// below does the same.
					if (this.hasteRateCount != 0)
					{
						// 慢心率標準
						if (!this.DigestionHaste())
						{
							this.agilityCounter = 0;	// 慢心率適用外
						}
					}
					if (this.slowRateCount != 0)
					{
						// つまずき率標準
						if (!this.DigestionSlow())
						{
							this.agilityCounter = 0;	// 躓き率適用外
						}
					}

					// If slow and haste are both active, or neither is, agility is used unchanged.
					// With agility 10, slow passes CalcPercent(10, 50) and haste passes
					// CalcPercent(10, 200).
					int newAgility = this.agility;
					if (this.IsSlow && !this.IsHaste)
					{
						// スロウ状態であればAGI50％
						newAgility = Calculation.CalcPercent(newAgility, 50);
					}
					else if (this.IsHaste && !this.IsSlow)
					{
						// ヘイスト状態であればAGI200％
						newAgility = Calculation.CalcPercent(newAgility, 200);
					}

					//-----------------
					// AGIステータスによるターン値計算
					//-----------------
					this.CalculateTurnCount(newAgility);
				}

			}
			else
			{
				// An inactive enemy gets no countdown, digestion or turn count.
				this.IsActiveTurn = false;
				// 睡眠／麻痺
				if (this.IsSleepParalysis)
				{
					this.turnCounter = 0;
				}
			}

			// 新位置データを移動前位置データに更新する
			this.saveNewPosition.Set(this.position);
			// Position and facing are saved after all branches, dead or alive, so UpdateMapData
			// and CheckMovedPosition start from the same cell.
			this.saveNewDirection = this.direction;
			this.saveTurnStartPosition.Set(this.position);
		}

		/// <summary>
		/// 敵キャラターン開始
		/// </summary>
		/// <param name="turnRecoveryFlag">ターン回復判定を行うか</param>
		public void TurnStart(bool turnRecoveryFlag)
		{
			// ターン終了フラグ
			this.isTurnEndedFlag = false;

			// 自ターンにプレイヤーから攻撃を受けたかフラグ
			this.isTurnAttackedFromPlayerFlag = false;

			// 完了した
			this.isTurnCompletedAttackFlag = false;

			// チェック済みフラグ
			this.isTurnCompletedAttackCheckFlag = false;

			// 死亡してなく、すぐ前のアクション継続ではない場合
			if ((!this.IsDead) && (turnRecoveryFlag == true))
			{
				// PC交戦結果による退避状態modifyDriveParamの「DANGER_ESCAPE」カウント数を減らす
				if (this.IsDriverParam("DANGER_ESCAPE"))
				{
					// Here DANGER_ESCAPE counts down whenever it is present, with the same rules:
					// "3" becomes "2"; "1", a missing "turn" entry or a non-number removes it; 127
					// is kept.
					UnityEngine.Debug.Log("DANGER_ESCAPE");
					var dangerEscapeParam = this.GetDriverParam("DANGER_ESCAPE");
					int ecount = 0;
					if(dangerEscapeParam.ContainsKey("turn"))
					{
						int.TryParse(dangerEscapeParam["turn"], out ecount);
						// ０以下になったら退避無効解除
						if (ecount <= 1)
						{
							ecount = 0;
						}
						// ＊127は退避条件：ＨＰが１/２以下で残ターンが４以内の条件で退避中。残ターン数は使用しない。
						else if (ecount != 127)
						{
							dangerEscapeParam["turn"] = (ecount - 1).ToString();
							this.UpdateDriverParam("DANGER_ESCAPE", dangerEscapeParam);
						}
					}
					if(ecount == 0 )
					{
						this.RemoveDriverParam("DANGER_ESCAPE");
						UnityEngine.Debug.Log("remove DANGER_ESCAPE");
					}
				}
				// NotENCHANT
				if (this.IsDriverParam("NotENCHANT"))
				{
					// Same countdown and removal rules for NotENCHANT and NotCOUNTER as in
					// PVPTurnStart.
					var param = this.GetDriverParam("NotENCHANT");
					int ecount = 0;
					if(param.ContainsKey("turn"))
					{
						int.TryParse(param["turn"], out ecount);
						// ０以下になったら退避無効解除
						if (ecount <= 1)
						{
							ecount = 0;
						}
						// ＊127は退避条件：ＨＰが１/２以下で残ターンが４以内の条件で退避中。残ターン数は使用しない。
						else if (ecount != 127)
						{
							param["turn"] = (ecount - 1).ToString();
							this.UpdateDriverParam("NotENCHANT", param);
						}
					}
					if(ecount == 0 )
					{
						this.RemoveDriverParam("NotENCHANT");
					}
				}
				// NotCOUNTER
				if (this.IsDriverParam("NotCOUNTER"))
				{
					var param = this.GetDriverParam("NotCOUNTER");
					int ecount = 0;
					if(param.ContainsKey("turn"))
					{
						int.TryParse(param["turn"], out ecount);
						// ０以下になったら退避無効解除
						if (ecount <= 1)
						{
							ecount = 0;
						}
						// ＊127は退避条件：ＨＰが１/２以下で残ターンが４以内の条件で退避中。残ターン数は使用しない。
						else if (ecount != 127)
						{
							param["turn"] = (ecount - 1).ToString();
							this.UpdateDriverParam("NotCOUNTER", param);
						}
					}
					if(ecount == 0 )
					{
						this.RemoveDriverParam("NotCOUNTER");
					}
				}

				// 自滅の自爆カウントチェック
				if (this.IsDriverParam("SUICIDE"))
				{
					// SUICIDE is never removed here and has no floor. "3" becomes "2", then "1",
					// "0", "-1" and so on; a missing "turn" entry is set to "0"; an unparsable
					// value becomes "-1".
					var param = this.GetDriverParam("SUICIDE");
					int ecount = 0;
					if(param.ContainsKey("turn"))
					{
						int.TryParse(param["turn"], out ecount);
						param["turn"] = (ecount - 1).ToString();
					}
					else
					{
						param["turn"] = "0";
					}
					this.UpdateDriverParam("SUICIDE", param);
				}

				// PC交戦結果による退避状態
				this.IsDangerEscape = false;

				// アクション実行可能状態開始
				this.IsActiveTurn = true;

				//-----------------
				// 継続判定
				// 睡眠／麻痺処理
				//-----------------
				this.RecoverySleepStatus(true, false);

				// RecoverySleepStatus was called with isTurnStart true, so sleep and deep sleep
				// were already digested before this check.
				if (this.IsSleepParalysis)
				{
					// 「睡眠／麻痺」状態であればアクション実行不可処理
					this.turnCounter = 0;
				}
				else
				{
					//-----------------
					// 継続判定
					// 敵キャラ加速／減速状態
					//-----------------

					// EXCELドライバ項目(driverparam)にBEFORE_TURN_STARTがある場合に
					this.ExecuteScript("BeforeTurnStart", this);

					if (this.hasteRateCount != 0)
					{
						// 慢心率標準
						if (!this.DigestionHaste())
						{	
							this.agilityCounter = 0;	// 慢心率適用外
						}
					}
					if (this.slowRateCount != 0)
					{
						// つまずき率標準
						if (!this.DigestionSlow())
						{	
							this.agilityCounter = 0;	// 躓き率適用外
						}
					}

					// With agility 10, slow gives CalcPercent(10, 50) and haste gives
					// CalcPercent(10, 200); with both or neither, 10 is used unchanged.
					int newAgility = this.agility;
					if (this.IsSlow && !this.IsHaste)
					{
						// スロウ状態であればAGI50％
						newAgility = Calculation.CalcPercent(newAgility, 50);
					}
					else if (this.IsHaste && !this.IsSlow)
					{
						// ヘイスト状態であればAGI200％
						newAgility = Calculation.CalcPercent(newAgility, 200);
					}

					//-----------------
					// AGIステータスによるターン値計算
					//-----------------
					this.CalculateTurnCount(newAgility);

					// Status digestion runs only when the effective agility is above 0. An enemy
					// at 0 agility digests no status this turn.
					if (newAgility > 0)
					{
						//-----------------
						// 継続判定
						// ステータス継続判定
						//-----------------
						// 休眠
						this.DigestionDormant();

						// バインド
						this.DigestionBind();

						// スタン(ランダムで動けず)
						this.DigestionStun();

						// ポイズン
						this.DigestionPoison();

						// パライズ(麻痺)
						this.DigestionParalysis();

						// ブライン(暗闇)
						this.DigestionBlind();

						// 幻覚
						this.DigestionHallucinatory();

						// パワーアップ
						this.DigestionPowerUp();

						// パワーダウン
						this.DigestionPowerDown();

						// 混乱
						this.DigestionConfuse();

						// 石化
						this.DigestionPetrification();

						// 衰弱
						this.DigestionWeakened();

						// バーサク
						this.DigestionBerserk();

						// プロテス
						this.DigestionProtect();

						// サイレス
						this.DigestionSilence();

						// シェル
						this.DigestionShell();

						// スニーク
						this.DigestionSneak();

						// リジェネ
						this.DigestionRegen();

						// 無敵
						this.DigestionInvincible();

						// インビジ
						this.DigestionInvisible();

						// バインド２・サイレス２（よみがえりの火炎への復活妨害専用）ボス専用ステータス
						// ボス初出現後のみ継続判定
						if (MapManager.GetEventCommandVariable("activeboss") != 0 || MapManager.GetEventCommandVariable("NotSpawnBoss") != 0)
						{
							// Bind2 and Silence2 are digested only once the activeboss or
							// NotSpawnBoss event variable is nonzero; until then those counters
							// are left alone.
							this.DigestionBind2();
							this.DigestionSilence2();
						}
					}
				}
			}
			else
			{
				// Dead enemies and calls with turnRecoveryFlag false skip all countdowns and
				// digestion.
				this.IsActiveTurn = false;
				// 睡眠／麻痺
				if (this.IsSleepParalysis)
				{
					this.turnCounter = 0;
				}
			}

			// 新位置データを移動前位置データに更新する
			this.saveNewPosition.Set(this.position);
			this.saveNewDirection = this.direction;
			// Saved after every branch, so the next move detection compares against where the turn
			// began.
			this.saveTurnStartPosition.Set(this.position);
		}

		/// <summary>
		/// ターンカウンタ消費
		/// </summary>
		/// <param name="point">消費ポイント</param>
		public void ConsumptionTurnCounter(int point)
		{
			// Clamped at zero: a counter of 3 with point 5 ends at 0, not -2.
			this.turnCounter -= point;
			if (this.turnCounter < 0)
			{
				this.turnCounter = 0;
			}
		}

		/// <summary>
		/// ターン終了強制
		/// </summary>
		public void ForcedTurnEnd()
		{
			// Any counter up to 99 ends at 0; a larger counter would keep the remainder above 99.
			ConsumptionTurnCounter(99);
		}

		/// <summary>
		/// 敵キャラ移動先の位置が現在と違うかチェック
		/// </summary>
		/// <remarks>終了チェック処理内の最初で行う</remarks>
		public void CheckMovedPosition()
		{
			// 位置変更の場合のみ
			if (!this.saveTurnStartPosition.IsZero && !this.saveTurnStartPosition.Equals(this.position))
			{
				// The script runs only when the saved start position is not zero and differs from
				// the current one. The start position is then saved again, so repeated calls fire
				// once per move.
				this.ExecuteScript("AfterMovedPosition", this);
			}

			// ターン開始時の位置
			this.saveTurnStartPosition.Set(this.position);
		}

		#region private#############################################
		/// <summary>
		/// 睡眠状態確認
		/// </summary>
		/// <param name="isTurnStart"> true=ターン開始判定 false=ターン終了判定</param>
		/// <param name="isAttacked">攻撃を受けた true=受けた</param>
		/// <returns>睡眠状態で行動不可となった true=行動不可 false=行動可</returns>
		/// <remarks>睡眠状態であれば回復処理を行う。</remarks>
		private bool RecoverySleepStatus(bool isTurnStart, bool isAttacked)
		{
			// 石化・休眠状態であれば処理しない
			if (this.IsPetrification || this.IsDormant)
			{
				// Petrified or dormant enemies have nothing digested here, and the call returns
				// false.
				return false;
			}

			// かなしばり状態
			if (this.IsSleepParalysis)
			{
				// かなしばり状態継続判定
				this.DigestionSleepParalysis();

				// かなしばり継続
				if (this.IsSleepParalysis)
				{
					// Still paralyzed: returns false, and callers test IsSleepParalysis themselves
					// to zero the turn counter.
					return false;	// 行動停止を行う
				}

				// Ｈ自爆が有る場合は
				if (this.IsDriverParam("BOMB"))
				{
					// ＨＰ割合
					float rate = (float)this.hitPoint / (float)this.maxHitPoint;

					// 休眠
					if (!this.IsDormant && rate <= 0.5f)
					{
						// Ｈ起爆後１ターン停止休眠付加
						this.UpdateDormant(Calculation.ContinuousState);
					}
				}

				// コマンド送信
				RogueLib.COMMAND.DATA cmdData = new RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.SYSTEM, "S06");
				// Reached only in the call where paralysis ends. The S06 command and the
				// agilityCounter reset follow, and then the sleep checks below still run.
				cmdData.targetNo = this.enemyNo;
				RogueLib.COMMAND.Helper.Add(cmdData);

				// ターン数リセット
				this.agilityCounter = 0;
			}

			// [眠っている(睡眠・熟睡)]
			if (this.IsSleep || this.IsDeepSleep)
			{
				// [熟睡011]状態
				if (this.IsDeepSleep)
				{
					// 熟睡継続判定(おそらく熟睡の回復はターン開始判定時のみ行っているっぽいので一応それに合わせる)
					if (isTurnStart)
					{
						// Deep sleep is digested only at turn start; a turn-end call leaves it
						// untouched.
						this.DigestionDeepSleep();
					}
				}
				// 睡眠 "IsSleep" プロパティでみれるステータス
				// 睡眠中でも足音検知・通知発動してしまう敵キャラが何体かいるので、そのままでは心地よい処理にならない
				// 睡眠中は足音起きなどはスルー想定で大丈夫そう。足音通知とかバッティングしちゃったら面倒だし。入る余地もないだろうし。
				else if (this.sleepRateCount == Calculation.ContinuousState)
				{
					// In the dungeon, two separate checks can wake the enemy. Adjacency or an
					// attack gives a 50 minus sneak chance, so sneak 10 gives 40. Footsteps need a
					// visible player on an active turn with a positive wakeupCall in the same
					// nonzero room: wakeupCall 30 with sneak 10 gives 20. In any other scene the
					// enemy always wakes.
					if (Application.loadedLevelName == "03_Game")
					{
						// プレイヤー８方向近傍
						if ((this.IsPlayerNeighbor8Around() && !PlayerManager.Instance.playerClass.IsInvisible) || isAttacked)
						{
							// 解除
							if (RogueDataManager.Random.Probability(50 - PlayerManager.Instance.playerClass.adjust.sneak))
							{
								this.WakedUp();
							}
						}

						// プレイヤー足音通知
						if (PlayerManager.Instance.playerClass.IsActiveTurn && !PlayerManager.Instance.playerClass.IsInvisible && PlayerManager.Instance.playerClass.wakeupCall > 0 && this.inRoomNo != 0 && PlayerManager.Instance.playerClass.inRoomNo == this.inRoomNo && RogueDataManager.Random.Probability(PlayerManager.Instance.playerClass.wakeupCall - PlayerManager.Instance.playerClass.adjust.sneak))
						{
							// 解除
							this.WakedUp();
						}
					}
					else
					{
						// PVP対戦ではプレイヤーの行動で起きる
						this.WakedUp();
					}

					//睡眠状態の判定。起床状態でなければ。普通に考えて
					if (this.IsSleep)
					{
						// 睡眠継続判定
						if (isTurnStart)
						{
							// Only when still asleep after the wake checks, and only at turn
							// start.
							this.DigestionSleep();
						}
					}
				}
				// 睡眠状態の通常処理
				else
				{
					// 睡眠状態の判定
					if (isTurnStart)
					{
						// Normal sleep is digested only at turn start.
						this.DigestionSleep();
					}
				}

				// 睡眠状態で行動しない場合に睡眠状態であれば行動不能則行動不能としてアクションを予定しない
				if (this.DoNotSleep)
				{
					// コマンド送信
					RogueLib.COMMAND.DATA cmdData = new RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.SYSTEM, "S06");
					// The DoNotSleep path is the only one that returns true. It queues S06 and
					// zeroes agilityCounter to mark the enemy unable to act.
					cmdData.targetNo = this.enemyNo;
					RogueLib.COMMAND.Helper.Add(cmdData);

					// ターン数リセット＋ここは行動不可としてデータ更新し行動予定はしない
					this.agilityCounter = 0;

					// 行動不可とする
					return true;
				}
			}

			// 正常状態
			return false;
		}

		/// <summary>
		/// アクション実行後にマップデータ更新
		/// </summary>
		/// <param name="isAttacked">攻撃を実行した true=した</param>
		public void UpdateMapData(bool isAttacked)
		{
			// A move is detected by saveNewPosition differing from position; both are equal after
			// turn start until an action writes a destination.
			MapManager map = MapManager.Instance;
			// 移動した場合
			if (!this.position.Equals(this.saveNewPosition))
			{
				// 不正移動チェック
				Configure.Condition("Dev", () =>
				{
					// 不正移動メッセージ作成
					StringBuilder buffer = new StringBuilder();
					// Under Dev, each inconsistency adds a line and any line makes this throw. The
					// checks cover a start cell not holding this enemy, floorBit 16, 48 or 0 at
					// either end, an occupied destination, and the player on the destination.
					if (map.mapArray[this.position.x, this.position.y].enemyNo != this.enemyNo)
					{
						buffer.Append("移動元が無い :").Append(this.enemyNo).Append(" ID=").Append(this.excelId).Append(" XY=").Append(this.position.ToString()).AppendLine();
					}
					if ((map.mapArray[this.position.x, this.position.y].floorBit == 16)
						|| (map.mapArray[this.position.x, this.position.y].floorBit == 48)
						|| (map.mapArray[this.position.x, this.position.y].floorBit == 0))
					{
						buffer.Append("移動元が移動不可 :").Append(this.enemyNo).Append(" ID=").Append(this.excelId).Append(" XY=").Append(this.position.ToString()).Append(" TYPE=").Append(map.mapArray[this.position.x, this.position.y].floorBit).AppendLine();
					}
					if ((map.mapArray[this.saveNewPosition.x, this.saveNewPosition.y].floorBit == 16)
						|| (map.mapArray[this.saveNewPosition.x, this.saveNewPosition.y].floorBit == 48)
						|| (map.mapArray[this.saveNewPosition.x, this.saveNewPosition.y].floorBit == 0))
					{
						buffer.Append("移動先が移動不可 :").Append(this.enemyNo).Append(" ID=").Append(this.excelId).Append(" XY=").Append(this.saveNewPosition.ToString()).Append(" TYPE=").Append(map.mapArray[this.saveNewPosition.x, this.saveNewPosition.y].floorBit).AppendLine();
					}
					if (map.mapArray[this.saveNewPosition.x, this.saveNewPosition.y].enemyNo != 0)
					{
						buffer.Append("移動先に敵 :").Append(this.enemyNo).Append(" ID=").Append(this.excelId).Append(" oldXY=").Append(this.position.ToString()).Append(" newXY=").Append(this.saveNewPosition.ToString()).AppendLine();
					}
					if (this.PlayerData.position.Equals(this.saveNewPosition))
					{
						buffer.Append("移動先にプレイヤー :").Append(this.enemyNo).Append(" ID=").Append(this.excelId).Append(" XY=").Append(this.saveNewPosition.ToString()).AppendLine();
					}
					if (buffer.Length > 0)
					{
						UnityEngine.Debug.LogError(buffer.ToString());

						// The message goes to the Unity log and to DeployGateSDK before the
						// exception is thrown.
						DeployGateSDK.LogError(buffer.ToString());

						// 例外強制発生
						throw new System.Exception("ENEMY UpdateMapData ERROR!");
					}
				});

				// 移動先に行動が可能な敵キャラのデータを書く
				// 行動不可の敵キャラだった場合は死亡している可能性があるのでその配置情報は補えない
				map.mapArray[this.position.x, this.position.y].enemyNo = 0; //元位置の敵配置情報ｸﾘｱ
				// The old cell is cleared before the death check, so a dead enemy leaves the grid
				// without being written to the new cell, and its position stays at the old cell.
				if (!this.IsDead)
				{
					// The map cell stores the enemy number as a byte.
					map.mapArray[this.saveNewPosition.x, this.saveNewPosition.y].enemyNo = (byte)this.enemyNo; //新位置を配置情報に書いておく

					// バインドされている状態で移動した場合バインドを解除
					if (this.IsBind && !this.position.Equals(this.saveNewPosition))
					{
						this.ClearBind();
					}

					// 移動停止カウントを更新する
					if (!this.position.Equals(this.saveNewPosition))
					{
						// Any real move resets moveStopCounter to 0.
						this.moveStopCounter = 0;
					}

					// ドライバー「NotDIRECTION」が含まれていれば方角を変更しない。False=初期値方角向き中立
					if (!this.IsDriverParam("NotDIRECTION"))
					{
						// 方向がゼロ値以外はキャラ方角データ
						if (this.saveNewDirection != DIRECTION.NONE)
						{
							// Without NotDIRECTION, the saved direction is taken, or SOUTH if it
							// is NONE. With NotDIRECTION, only a NONE saved direction changes the
							// facing, to SOUTH.
							this.direction = this.saveNewDirection;
						}
						// ゼロ値は以下方向を向かせている
						else
						{
							this.direction = DIRECTION.SOUTH;
						}
					}
					// NotDIRECTIONがある場合にわずかなズレでDIRECTION.NONEだった場合に下を向かせる
					else if (this.saveNewDirection == DIRECTION.NONE)
					{
						this.direction = DIRECTION.SOUTH;
					}

					// 移動前の位置を退避して新位置へ更新
					POINT tmpPoint = new POINT(this.position);
					// The old position is copied into tmpPoint before it is overwritten, so the
					// MOVEENEMY command carries both from and to.
					this.position.Set(this.saveNewPosition);

					// 「inRoomNo」を移動した部屋番号に差し替える
					this.inRoomNo =MapManager.Instance.mapArray[this.position.x, this.position.y].roomNo;

					// コマンド送信
					RogueLib.COMMAND.DATA cmdData = new RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.MOVEENEMY);
					cmdData.targetNo = this.enemyNo;
					cmdData.FromToDirection(tmpPoint, this.saveNewPosition, direction); // targetNo(player or enemyID)に対する方向（＊コマンドは座標データ持ってないので方角データが基本）
					RogueLib.COMMAND.Helper.Add(cmdData);
				}
			}
			// 移動しない場合で、方向が違う、もしくは攻撃した場合
			else if (isAttacked || (this.saveNewDirection != this.direction))
			{
				// ドライバー「NotDIRECTION」が含まれていれば方角を変更しない。False=初期値方角向き中立
				if (!this.IsDriverParam("NotDIRECTION"))
				{
					// 方向がゼロ値以外はキャラ方角データ
					if (this.saveNewDirection != DIRECTION.NONE)
					{
						// Same facing rule as in the move branch. The DIRECTIONENEMY command is
						// queued even when an attack under NotDIRECTION left the facing unchanged.
						this.direction = this.saveNewDirection;
					}
					// ゼロ値は以下方向を向かせている
					else
					{
						this.direction = DIRECTION.SOUTH;
					}
				}
				// NotDIRECTIONがある場合にわずかなズレでDIRECTION.NONEだった場合に下を向かせる
				else if (this.saveNewDirection == DIRECTION.NONE)
				{
					this.direction = DIRECTION.SOUTH;
				}

				// コマンド送信
				RogueLib.COMMAND.DATA cmdData = new RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.DIRECTIONENEMY);
				cmdData.targetNo = this.enemyNo;
				cmdData.FromDirection(this.position, this.direction);
				RogueLib.COMMAND.Helper.Add(cmdData);
			}
		}


		/// <summary>
		/// 敵キャラの向いている方角を変更する
		/// </summary>
		public void UpdateDirection()
		{
			// ドライバー:「NotDIRECTION」が含まれていれば方角を変更しない。
			if (this.IsDriverParam("NotDIRECTION"))
			{
				// NotDIRECTION or NotLOOKPLAYER stops all turning here.
				return;
			}

			// ドライバー:「NotLOOKPLAYER」が含まれていればプレイヤーはロックオンしない
			if (this.IsDriverParam("NotLOOKPLAYER"))
			{
				return;
			}

			// 激怒状態：アクション
			if (this.actionMode == RogueLib.ENEMY.ACTION_MODE.ANGER)
			{
				// プレイヤーが自キャラ周囲８方向に居る場合
				if (this.IsPlayerNeighbor8Around())
				{
					// 接触方向をみる
					DIRECTION direction = DirectionHelper.CalcHeadToward(this.position, this.PlayerData.position);

					// 方向が有効で現在の向きと違う場合
					if ((direction != DIRECTION.NONE) && (this.direction != direction))
					{
						// 敵キャラの向いている方角を変更する
						this.direction = direction;

						// コマンド送信
						RogueLib.COMMAND.DATA cmdData = new RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.SYSTEM, "S08");
						// Reached only in ANGER mode with the player in one of the 8 neighboring
						// cells and a valid direction that differs from the current one; the S08
						// command then reports the new facing.
						cmdData.targetNo = this.enemyNo;
						cmdData.FromDirection(this.position, this.direction);
						RogueLib.COMMAND.Helper.Add(cmdData);
					}
				}
			}
		}

		#endregion
		#endregion
		#region 委譲メソッド
		#endregion
		#region イベントハンドラ
		#endregion
	}
}
