/*
 * Test scene for the agility-based turn order between one player and one enemy. TestAgility binds
 * the game data, builds a PlayerClass and an enemy from the configured enemyId, and tracks whose
 * turn it is from each side's turnCounter. The two CharacterMonitor panels show their character
 * every frame and send their pass, haste and slow buttons to TestAgility. After each action the
 * other side gets the turn if it has any left. Only when both counters reach zero are new counts
 * worked out from agility, scaled by 200 or 50 percent for haste or slow.
 */
using RogueLib;
using UnityEngine;

/// <summary>
/// キャラクタの情報を表示
/// </summary>
public class CharacterMonitor : MonoBehaviour
{
    /// <summary>
    /// 表記する見出し
    /// </summary>
    public UILabel title;

    /// <summary>
    /// AGILITY
    /// </summary>
    public UILabel agility;

    /// <summary>
    /// 繰り越し：AGILITY
    /// </summary>
    public UILabel nextAgility;

    /// <summary>
    /// 行動力
    /// </summary>
    public UILabel actionPoint;

    /// <summary>
    /// その他表示
    /// </summary>
    public UILabel status;

    /// <summary>
    /// 対象キャラクタ
    /// </summary>
    public CharacterData character { get; set; }

    /// <summary>
    /// 開始時
    /// </summary>
    private void Awake()
    {
        // Stays null until TestAgility's data bind completes and assigns it, so Update leaves the
        // labels untouched until then.
        this.character = null;
    }

    void Update()
    {
        if (this.character == null)
        {
            return;
        }

        // The ○ mark in the title shows which side holds the turn right now.
        if (this.character.Type == CharacterType.Player)
        {
            if (TestAgility.Instance.IsPlayerTurn)
            {
                this.title.text = "○ プレイヤー";
            }
            else
            {
                this.title.text = "プレイヤー";
            }
        }
        else if (this.character.Type == CharacterType.Enemy)
        {
            // The cast assumes an enemy-type character is an EnemyClass; the title uses the name
            // from its data row and its id.
            var enemy = this.character as EnemyClass;

            if (TestAgility.Instance.IsEnemyTurn)
            {
                this.title.text = "○ 敵：" + enemy.ExcelData.name + "[" + enemy.excelId + "]";
            }
            else
            {
                this.title.text = "敵：" + enemy.ExcelData.name + "[" + enemy.excelId + "]";
            }
        }
        else
        {
            this.title.text = "不明";
            return;
        }

        this.agility.text = "AGILITY：" + this.character.GetAgility();
        this.nextAgility.text = "繰り越しAGILITY：" + this.character.GetAgilityCounter();
        this.actionPoint.text = "行動力：" + this.character.turnCounter;

        var sb2 = new System.Text.StringBuilder();

        // With both haste and slow, both names are shown without counts; with one, only that one
        // is shown with its remaining count; with neither, the status stays empty.
        if (this.character.IsHaste && this.character.IsSlow)
        {
            sb2.Append("ヘイスト・スロウ");
        }
        else if (this.character.IsHaste)
        {
            sb2.Append("ヘイスト:" + this.character.hasteRateCount);
        }
        else if (this.character.IsSlow)
        {
            sb2.Append("スロウ:" + this.character.slowRateCount);
        }

        this.status.text = "状態：" + sb2.ToString();
    }

    /// <summary>
    /// パス
    /// </summary>
    public void OnTurn()
    {
        // Each button only acts for the side whose turn it is, so pressing it on the other panel
        // does nothing.
        if (this.character.Type == CharacterType.Player && TestAgility.Instance.IsPlayerTurn)
        {
            TestAgility.Instance.OnTurnPlayer();
        }
        else if (this.character.Type == CharacterType.Enemy && TestAgility.Instance.IsEnemyTurn)
        {
            TestAgility.Instance.OnTurnEnemy();
        }
    }

    /// <summary>
    /// ヘイスト
    /// </summary>
    public void OnHaste()
    {
        if (this.character.Type == CharacterType.Player && TestAgility.Instance.IsPlayerTurn)
        {
            // The player's haste and slow target the enemy and the enemy's target the player; each
            // one also ends the acting side's turn.
            TestAgility.Instance.OnHastePlayerToEnemy();
        }
        else if (this.character.Type == CharacterType.Enemy && TestAgility.Instance.IsEnemyTurn)
        {
            TestAgility.Instance.OnHasteEnemyToPlayer();
        }
    }

    /// <summary>
    /// スロウ
    /// </summary>
    public void OnSlow()
    {
        if (this.character.Type == CharacterType.Player && TestAgility.Instance.IsPlayerTurn)
        {
            TestAgility.Instance.OnSlowPlayerToEnemy();
        }
        else if (this.character.Type == CharacterType.Enemy && TestAgility.Instance.IsEnemyTurn)
        {
            TestAgility.Instance.OnSlowEnemyToPlayer();
        }
    }
}

/// <summary>
/// テストアジリティ
/// </summary>
public class TestAgility : MonoBehaviour
{
    /// <summary> インスタンス </summary>
    private static TestAgility instance;

    /// <summary>
    /// プレイヤー情報
    /// </summary>
    public CharacterMonitor playerInfo;

    /// <summary>
    /// 敵情報
    /// </summary>
    public CharacterMonitor enemyInfo;

    /// <summary>
    /// プレイヤーデータ
    /// </summary>
    private PlayerClass playerClass;

    /// <summary>
    /// エネミーデータ
    /// </summary>
    private EnemyClass enemyClass;

    /// <summary>
    ///  準備できたフラグ
    /// </summary>
    private bool IsExecutionReadyFlag = false;

    /// <summary>
    ///  エネミーID
    /// </summary>
    public int enemyId = 1;


    /// <summary>
    /// インスタンスプロパティ
    /// </summary>
    public static TestAgility Instance
    {
        get
        {
            if (instance == null)
            {
                // Looked up lazily in the scene on first access; Awake relies on this to keep only
                // the first instance.
                instance = FindObjectOfType(typeof(TestAgility)) as TestAgility;
            }

            return instance;
        }
    }

    /// <summary>
    /// 再生時最初に1度だけ実行される
    /// </summary>
    void Awake()
    {
        // A second TestAgility destroys its whole GameObject, so the one returned by Instance
        // stays the only turn manager.
        if (this != Instance)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;

        this.IsPlayerTurn = false;
        this.IsEnemyTurn = false;
        this.IsExecutionReadyFlag = false;
    }

    /// <summary>
    /// プレイヤーのターンかどうか
    /// </summary>
    public bool IsPlayerTurn { get; private set; }

    /// <summary>
    /// 敵のターンかどうか
    /// </summary>
    public bool IsEnemyTurn { get; private set; }

    /// <summary>
    /// 開始時
    /// </summary>
    private System.Collections.IEnumerator Start ()
    {
        // Resource data has to bind first; if it fails, the scene stops here and never becomes
        // ready.
        if (!Managers.BindForResources())
        { // データ作成
            Debug.Log("データエラー");
            yield break;
        }

        // データをバインドする
        Managers.Instance.BindForRestAsync(() =>
        {
            // Everything below waits for this callback: the characters are built, the enemy is set
            // up from row enemyId, both monitors receive their character, and the first turn
            // counts are worked out.
            Debug.Log("データバインド完了");

            //ユーザーデータ作成
            this.playerClass = new PlayerClass();

            //敵データ作成
            this.enemyClass = new EnemyClass();

            //設定したIDを指定して
            var data = ExcelDataManager.Instance.GetEnemyData(this.enemyId);

            //初期化処理
            this.enemyClass.SetEnemyCommonProcessing(data);

            // 表示オブジェクトに値を設定
            this.playerInfo.character = this.playerClass;
            // The monitors are assigned before TurnStart, so they show the counts as soon as those
            // exist.
            this.enemyInfo.character = this.enemyClass;

            // 配布する回数分配布
            this.TurnStart();

            // Update checks only this flag and does no other work; turns move on only through the
            // button calls.
            this.IsExecutionReadyFlag = true;
        });
    }

    /// <summary>
    /// 毎フレーム実行
    /// </summary>
    void Update ()
    {
        if (!IsExecutionReadyFlag)
        {
            return;
        }
    }

    /// <summary>
    /// ターン開始
    /// </summary>
    private void TurnStart()
    {
        // New counts are worked out only when both sides are out of turns, so turns left over are
        // never topped up in the middle of a round.
        if (this.playerClass.turnCounter == 0 &&
            this.enemyClass.turnCounter == 0)
        {
            this.TurnStartPlayer();
            this.TurnStartEnemy();
        }

        // The player is checked first, so the player acts first when both sides have turns. With
        // counts of player 2 and enemy 1 the order is player, enemy, player; then both are zero
        // and a new round starts.
        if (this.playerClass.turnCounter > 0)
        {
            this.IsPlayerTurn = true;
            this.IsEnemyTurn = false;
        }
        else if (this.enemyClass.turnCounter > 0)
        {
            this.IsPlayerTurn = false;
            this.IsEnemyTurn = true;
        }
    }

    /// <summary>
    /// プレイヤーターンスタート
    /// </summary>
    private void TurnStartPlayer()
    {
        // A forced recovery skips using up haste or slow this round. Otherwise each active effect
        // is used up, and when its Digestion call returns false the agility carry-over is reset to
        // 0.
        if (!this.playerClass.IsCompulsionTurnRecovery)
        {
            if (this.playerClass.hasteRateCount != 0)
            {
                //消化
                if (!this.playerClass.DigestionHaste())
                {//消化なしならターン回復
                    this.playerClass.agilityCounter = 0;
                }
            }

            if (this.playerClass.slowRateCount != 0)
            {
                //消化
                if (!this.playerClass.DigestionSlow())
                {//消化なしならターン回復
                    this.playerClass.agilityCounter = 0;
                }
            }
        }

        var agility = this.playerClass.agility;

        // Haste alone uses 200 percent and slow alone 50 percent of base agility; with both or
        // neither, the base value is used. The player side tests the rate counts, while the enemy
        // side tests IsSlow and IsHaste.
        if (this.playerClass.slowRateCount > 0 &&
            this.playerClass.hasteRateCount == 0)
        {
            agility = Calculation.CalcPercent(agility, 50);
        }
        else if (this.playerClass.hasteRateCount > 0 &&
            this.playerClass.slowRateCount == 0)
        {
            agility = Calculation.CalcPercent(agility, 200);
        }

        //カウント計算
        this.playerClass.CalculateTurnCount(agility);

        // After a forced recovery the player gets at least one turn, and the flag and carry-over
        // are cleared so the recovery lasts one round only.
        if (this.playerClass.IsCompulsionTurnRecovery)
        {//強制回復
            if (this.playerClass.turnCounter < 1)
            {
                this.playerClass.turnCounter = 1;
            }

            this.playerClass.IsCompulsionTurnRecovery = false;
            this.playerClass.agilityCounter = 0;
        }
    }

    /// <summary>
    /// ターン終了
    /// </summary>
    public void OnTurnPlayer()
    {
        this.playerClass.turnCounter--;

        // The counter is clamped at 0, so a press with no turns left cannot drive it negative.
        if (this.playerClass.turnCounter < 0)
        {
            this.playerClass.turnCounter = 0;
        }

        // Handing the turn to the enemy whenever it has turns makes the two sides alternate; the
        // player only keeps acting once the enemy is out, and when both are out TurnStart begins a
        // new round.
        if (this.enemyClass.turnCounter > 0)
        {//敵TURNが有り
            this.IsPlayerTurn = false;
            this.IsEnemyTurn = true;
        }
        else if (this.playerClass.turnCounter > 0)
        {//プレイヤーTURN＆敵TURN無し
            this.IsPlayerTurn = true;
            this.IsEnemyTurn = false;
        }
        else
        {
            this.TurnStart();
        }
    }

    /// <summary>
    /// 敵にヘイスト
    /// </summary>
    public void OnHastePlayerToEnemy()
    {
        // RetryTurn is called before the effect is applied, and then the player's turn ends like a
        // normal pass. The value passed here is 10; the enemy's effects on the player pass 5.
        this.enemyClass.RetryTurn(true);
        this.enemyClass.UpdateHaste(10);
        OnTurnPlayer();
    }

    /// <summary>
    /// 敵にスロウ
    /// </summary>
    public void OnSlowPlayerToEnemy()
    {
        this.enemyClass.RetryTurn(false);
        this.enemyClass.UpdateSlow(10);
        OnTurnPlayer();
    }

    /// <summary>
    /// エネミーターンスタート
    /// </summary>
    private void TurnStartEnemy()
    {
        if (this.enemyClass.hasteRateCount != 0)
        {
            //消化
            if (!this.enemyClass.DigestionHaste())
            {//消化なしならターン回復
                this.enemyClass.agilityCounter = 0;
            }
        }

        if (this.enemyClass.slowRateCount != 0)
        {
            //消化
            if (!this.enemyClass.DigestionSlow())
            {//消化なしならターン回復
                this.enemyClass.agilityCounter = 0;
            }
        }

        var agility = this.enemyClass.agility;

        if (this.enemyClass.IsSlow && !this.enemyClass.IsHaste)
        {
            agility = Calculation.CalcPercent(agility, 50);
        }
        else if (this.enemyClass.IsHaste && !this.enemyClass.IsSlow)
        {
            agility = Calculation.CalcPercent(agility, 200);
        }

        //カウント計算
        this.enemyClass.CalculateTurnCount(agility);
    }

    /// <summary>
    /// ターン終了
    /// </summary>
    public void OnTurnEnemy()
    {
        this.enemyClass.turnCounter--;

        if (this.enemyClass.turnCounter < 0)
        {
            this.enemyClass.turnCounter = 0;
        }

        // Mirror of OnTurnPlayer: the player gets the turn whenever it has any left.
        if (this.playerClass.turnCounter > 0)
        {//プレイヤーTURNが有り
            this.IsPlayerTurn = true;
            this.IsEnemyTurn = false;
        }
        else if (this.enemyClass.turnCounter > 0)
        {//敵TURN＆プレイヤーTURN無し
            this.IsPlayerTurn = false;
            this.IsEnemyTurn = true;
        }
        else
        {
            this.TurnStart();
        }
    }

    /// <summary>
    /// プレイヤーにヘイスト
    /// </summary>
    public void OnHasteEnemyToPlayer()
    {
        this.playerClass.RetryTurn(true);
        this.playerClass.UpdateHaste(5);
        OnTurnEnemy();
    }

    /// <summary>
    /// プレイヤーにスロウ
    /// </summary>
    public void OnSlowEnemyToPlayer()
    {
        this.playerClass.RetryTurn(false);
        this.playerClass.UpdateSlow(5);
        OnTurnEnemy();
    }
}
