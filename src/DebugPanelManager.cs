/*
 * Shows one enemy prefab at a time on a stage object so it can be inspected, and lets the left and
 * right buttons step through prefab numbers. The last number used is kept in PlayerPrefs.
 * LoadEnemy stores and displays the number, then LoadEnemyPrefab loads the prefab asynchronously
 * through EnemyManager and, on success, hands the object back so LoadEnemy can swap it onto the
 * stage. The Animate coroutine, started once in Start, loops through direction, attack, special
 * and hit poses on whichever enemy is current. Both paths share enemyObj and dir.
 */
using RogueLib;
using UnityEngine;

/// <summary>
/// デバッグパネルマネージャー
/// </summary>
public class DebugPanelManager : MonoSingleton<DebugPanelManager>
{
    /// <summary>Enemyプレハブの番号ラベル</summary>
    public UILabel EnemyPrefabNoLable;

    /// <summary>Prefab読み込み結果</summary>
    public UILabel PrefabLoadResult;
    /// <summary>Enemyプレハブを表示ステージ</summary>
    public GameObject Stage;

    /// <summary>Enemyプレハブの番号</summary>
    public int EnemyPrefabNo;

    /// <summary>Enemy表示GameObject</summary>
    private GameObject enemyObj;

    /// <summary>
    /// Enemy関連を取得
    /// </summary>
    private EnemyManager enemy { get { return enemyObj == null ? null : enemyObj.GetComponent<EnemyManager>(); } }

    /// <summary> 方向 </summary>
    private DIRECTION dir = DIRECTION.SOUTH;

    /// <summary>
    /// 初期化
    /// </summary>
    protected override void Awake()
    {
        // Restores the last viewed prefab number, using 1 when nothing has been saved, so Start
        // can load it.
        this.EnemyPrefabNo = PlayerPrefs.GetInt("EnemyPrefabNo", 1);
    }

    /// <summary>
    /// 開始時
    /// </summary>
    void Start()
    {
        this.LoadEnemy(this.EnemyPrefabNo);

        // The loop is started only once; later loads just replace enemyObj, and the coroutine
        // picks up the new enemy at its next check.
        StartCoroutine(this.Animate());
    }

    /// <summary>
    /// アニメーション
    /// </summary>
    /// <returns></returns>
    public System.Collections.IEnumerator Animate()
    {
        while (true)
        {
            // Waits frame by frame while no enemy is shown, for example before the first load
            // finishes or after a failed load has cleared enemyObj.
            while (this.enemy == null)
            {
                yield return 0;
            }

            // 通常
            this.enemy.SetDirection(this.dir);

            // Moves the shared direction on by one step so each pass shows the next facing;
            // LoadEnemy also applies dir, so a new prefab starts with the current facing.
            this.dir = this.dir.Rotate(1);

            yield return new WaitForSeconds(1.0f);

            // 攻撃
            if(this.enemy)
            {
                // Each pose is checked again because a button press can destroy or replace the
                // enemy during the previous wait.
                this.enemy.SetAttack(false, 0);

                yield return new WaitForSeconds(0.5f);
            }

            // 必殺
            if(this.enemy)
            {
                this.enemy.SetSpecial();

                yield return new WaitForSeconds(0.5f);
            }

            // やられ
            if(this.enemy)
            {
                this.enemy.SetHit(99);

                yield return new WaitForSeconds(0.5f);
            }
        }

    }

    /// <summary>
    /// 左ボタン押下時
    /// </summary>
    public void OnLeftPushed()
    {
        this.LoadEnemy(this.EnemyPrefabNo - 1);
    }

    /// <summary>
    /// 右ボタン押下時
    /// </summary>
    public void OnRightPushed()
    {
        this.LoadEnemy(this.EnemyPrefabNo + 1);
    }

    /// <summary>
    /// 敵の読込を行う
    /// </summary>
    /// <param name="prefabNo">Enemyprefab番号</param>
    public void LoadEnemy(int prefabNo)
    {
        this.EnemyPrefabNo = prefabNo;

        // Pads to four digits, so 7 shows as 0007; no range check is made, so pressing left at 1
        // gives 0 and then negative numbers.
        this.EnemyPrefabNoLable.text = this.EnemyPrefabNo.ToString("0000");

        // The number is saved before the load result is known, so a number with no asset is still
        // what Awake restores on the next run.
        PlayerPrefs.SetInt("EnemyPrefabNo", this.EnemyPrefabNo);
        PlayerPrefs.Save();

        LoadEnemyPrefab(
            prefabNo,
            (obj) =>
                {
                    // Only runs on a successful load; the previous enemy is destroyed here so that
                    // a single one stays on the stage.
                    if (this.enemyObj)
                    {
                        Destroy(this.enemyObj);
                    }

                    //親を設定
                    obj.transform.parent = this.Stage.transform;

                    //位置を中央に持ってくる
                    obj.transform.localPosition = Vector3.zero;

                    //大きさを2倍にする
                    obj.transform.localScale = new Vector3(2.0f, 2.0f);

                    // Must be set before the two calls below, because the enemy property reads its
                    // EnemyManager from enemyObj.
                    this.enemyObj = obj;

                    //方向
                    this.enemy.SetDirection(this.dir);

                    this.enemy.SetHomeMode();

                    this.PrefabLoadResult.text = string.Empty;
                });
    }

    /// <summary>
    /// 敵Prefabを読み込む
    /// </summary>
    /// <param name="prefabNo">Prefab番号</param>
    /// <param name="callback">コールバック</param>
    public void LoadEnemyPrefab(int prefabNo, System.Action<UnityEngine.GameObject> callback)
    {
        // On success the object gets a fixed position, the same tween start and end, home mode,
        // priority 70 and a south-west facing. It is then passed to the callback, which reparents
        // it and replaces the facing with dir.
        EnemyManager.LoadAsync(prefabNo, (eo) =>
        {
            if (eo != null)
            {
                //位置を上にずらす
                var pos = new Vector3(0,80,0);
                eo.transform.position = pos;
                eo.GetComponent<TweenPosition>().from = pos;
                eo.GetComponent<TweenPosition>().to = pos;

                //通常表示
                eo.GetComponent<EnemyManager>().SetHomeMode();
                //優先度を下げる
                eo.GetComponent<EnemyManager>().SetPriority(70);
                //前向いてもらう
                eo.GetComponent<EnemyManager>().SetDirection(DIRECTION.SOUTHWEST);
                callback(eo);
            }
            else
            {
                // On failure the enemy on show is removed and enemyObj cleared, so Animate waits
                // until a later load succeeds.
                if(this.enemyObj)
                {
                    Destroy(this.enemyObj);
                    this.enemyObj = null;
                }
                this.PrefabLoadResult.text = "Asset無し";
            }
        });
    }
}
