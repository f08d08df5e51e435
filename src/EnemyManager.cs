/*
 * Drives one enemy's sprite in a 2D grid map: it plays a two-frame idle cycle for each facing, the
 * attack, special, hit and death sequences, hit effects and damage numbers, and the cursor,
 * status-icon and team-icon children. Callers use SetAttack, SetSpecial, SetHit, SetDead and
 * SetDirection, which only set flags, names and start times. Update then checks those flags each
 * frame in a fixed priority: stop, game over, attack, special, hit, death, dormant, freeze, and
 * finally facing change or idle toggle. Sequence counters are the elapsed seconds divided by a
 * frame time of about 1/30 s. Sprite names are "enemy", the four-digit enemy number and a suffix
 * whose "_BC_" is swapped for a direction code, with mirrored and default fallbacks. The static
 * loaders build the enemy from a text database, a bundle prefab or a Resources prefab.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

using UniRx;

public class EnemyManager: MonoBehaviour {
	/// <summary>
	/// Frame length used by every sequence counter, about one 30 fps frame. A counter is (Time.time
	/// - start) / this, floored. For example, 0.5 s elapsed gives counter 15.
	/// </summary>
	private const float anime_duration_time = 0.033333f;
		
	/// <summary>
	/// Writing this field directly does not refresh enemy_no_str. The enemyNo property does, and
	/// Awake recomputes it once.
	/// </summary>
	public int _enemyNo = 0;					// エネミー番号
	public UISprite _spriteEnemy;				// スプライト
	private int _enemyAnimNo = 0;				// アニメ番号
	/// <summary>
	/// Prefix for idle frames. Update and the other sequences append "1" or "2" (_enemyAnimNo + 1)
	/// to it.
	/// </summary>
	private string _enemyAnimName = "_move_BC_";	// アニメ再生名称
	/// <summary>
	/// Seconds between idle frame toggles. With 0.2 the frames go 1, 2, 1, 2, each shown for 0.2 s.
	/// </summary>
	public float _enemyAnimDurationTime = 0.2f; // アニメ間隔時間
	private float _enemyAnimStartTime = 0;		// アニメ時間
	/// <summary>
	/// Returned by GetAdjustHeight and overwritten by SetEnemy.
	/// </summary>
	public float heightOffset = 90f;			// エネミー唯一の高さ
	//
	private RogueLib.DIRECTION _enemyDirection = RogueLib.DIRECTION.NONE;	// アニメ向き情報
	/// <summary>
	/// Requested facing. Update rebuilds the idle sprite name whenever this differs from
	/// _enemyDirection.
	/// </summary>
	private RogueLib.DIRECTION _setDirection = RogueLib.DIRECTION.NONE;	// 設定向き情報(アニメ未反映)
	//
	public string[] attackAnimeName = new string[15];					// 攻撃アニメーション名称(向きなし)
	/// <summary>
	/// Offset in pixels, per frame, that the sprite is pushed toward its facing during the attack.
	/// The array must be at least as long as attackAnimeName.
	/// </summary>
	public float[] attackAnimeDistance = new float[15];					// プレイヤーからの攻撃距離
	private string _enemyAttackAnimName = string.Empty;					// 攻撃アニメ再生名称
	private bool is_attack = false;									// 攻撃中フラグ
	private bool is_suburi = false;									// 空振りフラグ
	/// <summary>
	/// Doubles the attack offsets and fades the sprite in and out across the attack.
	/// </summary>
	private bool is_stand = false;	// たてやり花子の攻撃モーションの時にtrueになる
	private int attack_anime_counter = 0;								// 攻撃アニメ枚数
	private float attack_anime_start_time = 0;							// 攻撃アニメ開始時間
	//
	public string[] specialAnimeName = new string[15];					// 特殊アニメーション名称(向きなし)
	public float[] specialAnimeDistance = new float[15];					// プレイヤーからの特殊距離
	private string _enemySpecialAnimName = string.Empty;					// 特殊アニメ再生名称
	private bool is_special = false;								// 特殊中フラグ
	private int special_anime_counter = 0;							// 特殊アニメ枚数
	private float special_anime_start_time = 0;						// 特殊アニメ開始時間
	//
	private bool is_dead = false;									// 死亡フラグ
	/// <summary>
	/// Frames since SetDead. Frames 0 to 14 blink, and from 15 on the object is deactivated.
	/// </summary>
	private int dead_anime_counter = 0;							// 死亡アニメ枚数
	/// <summary>
	/// Set by SetHomeMode. When it is set before Start, gameManager stays null, which suppresses
	/// damage numbers and fang drops.
	/// </summary>
	private bool is_home_mode = false;		// ホームでのエネミー表示かどうか
	private float dead_anime_start_time = 0;						// 死亡アニメ開始時間
	//
	public GameObject hitPrefab;												// ヒットエフェクトPrefab
	public GameObject criticalPrefab;											// ヒットエフェクトPrefab
	public GameObject effectDamage;											// ダメージ数値
	public GameObject effectDamageMiss;											// ダメージミス
	public GameObject effectFangDrop;											// ドロップエフェクト
	public GameObject dummySprite;											// 放浪武器強化演出用ダミースプライト

	/// <summary>
	/// Blocks facing changes that are not forced. It also keeps the current sprite on hit, so the
	/// damage and idle sprites are not swapped in.
	/// </summary>
	public bool isStan = false;												// 動かないかどうか フラン攻撃用
	/// <summary>
	/// Start resets this to false. Only its value at the moment the death counter reaches 15
	/// decides the drop.
	/// </summary>
	public bool isDropFang = false;										// フアング落とすかどうか
	/// <summary>
	/// Passed through to MakeDropFang.
	/// </summary>
	public bool isPlusValue = false;										// プラス値かどうか
	private bool is_hit = false;													// 攻撃されたフラグ
	/// <summary>
	/// True from SetHit until makeHitAnime's delay ends. It keeps Update in the hit branch, so the
	/// idle cycle does not run while a hit is pending.
	/// </summary>
	private bool is_hit_wait = false;						// 攻撃されるまでの待ち時間
	private int hit_anime_counter = 0;							// 攻撃されたアニメカウンター
	/// <summary>
	/// Number of frames the damage sprite stays before animeHit restores the idle frame. 15 is
	/// about 0.5 s.
	/// </summary>
	private int hit_anime_max = 15;							// 攻撃されたアニメ終了時間
	private float hit_anime_start_time = 0;									// 攻撃されたアニメ開始時間
	/// <summary>
	/// When true, Update returns immediately and every sprite stays as it is. SetPauseImage and
	/// SetStop set it.
	/// </summary>
	private bool is_stop = false;												// 戦闘終了後停止フラグ
	//
	private StatusIconManager iconManager = null;								// 状態異常マネージャ

	// オンライン要素
	private GameManager gameManager = null;											// ゲームマネージャのキャッシュ. pvpで使用.
	/// <summary>
	/// Created only by SetEnemyTeamNo. When it is non-null, SetHit and UpdateStatusIcon also
	/// refresh the team HP gauge.
	/// </summary>
	private PVPTeamIconManager teamIconManager = null;								// オンライン対戦でのチーム属性アイコンマネージャー
	private int pvp_team_no = 0;		// オンライン対戦でのチーム属性No
	public bool isDirFixed = false;	// 向きを固定するかどうか

	/// <summary>
	/// Cursor child, found by name or created in Awake.
	/// </summary>
	private GameObject cursor = null;

	/// <summary>
	/// Extra height for the next damage number, so numbers that arrive close together stack. Each
	/// number adds 12, and a makeHitAnime call with wait_frame 0 resets it.
	/// </summary>
	private float nextDamagePosition = 0.0f;

	private Vector3 enemyScale = Vector3.one;

	/// <summary>
	/// Cached by UpdateStatusIcon and compared against thresholds in makeEffectFangDrop. The
	/// default of 10000 gives one fang.
	/// </summary>
	private int haveFangNo = 10000;
	/// <summary>
	/// Index into the enemyClasses arrays of PVPEnemyManager and RogueLib.EnemyManager. It is also
	/// given to the status icon as EnemyNo.
	/// </summary>
	private int enemyObjectArrayIdx = 0;		// enemyClassの敵IDちゃう。boss=0,boss2=1,enemy=2以下

	/// <summary>
	/// Set when a right-facing sprite is missing and the left-facing one is drawn mirrored instead.
	/// </summary>
	private bool is_flip_lr = false;

	/// <summary>
	/// Whether SetVisible turns the cursor back on.
	/// </summary>
	public bool is_cursor = true;

	public void SetEnemyScale(Vector3 scale)
	{
		this.enemyScale = scale;
	}
	
	/// <summary>
	/// チームアイコンを生成して,色を設定する.
	/// </summary>
	/// <param name="team_no"></param>
	public void SetEnemyTeamNo(int team_no)
	{
		// Every call stores the team number, but the icon is built only on the first call. Later
		// calls do not change the icon's team or prefab.
		this.pvp_team_no = team_no;
		if(this.teamIconManager == null){
			// TeamIconを取得.
			GameObject teamIcon = Instantiate(Resources.Load("Game/TeamIcon" + team_no + "Prefab")) as GameObject;
			teamIcon.transform.parent = _spriteEnemy.gameObject.transform;
			teamIcon.transform.localPosition = Vector3.zero;
			teamIcon.transform.localScale = Vector3.one;
			this.teamIconManager = teamIcon.GetComponent<PVPTeamIconManager>();
			this.teamIconManager.SetTeam(this.pvp_team_no);
			this.teamIconManager.SetHPGaugeRate(1);
		}
	}

	public PVPTeamIconManager GetTeamIconManager()
	{
		return this.teamIconManager;
	}

	public void SetEnemyObjectArrayIdx(int idx)
	{
		this.enemyObjectArrayIdx = idx;
	}

	public int enemyNo
	{
		get { return _enemyNo;}
		set
		{
			_enemyNo = value;
			// Zero-pads to four digits, for example 7 becomes "0007". Every sprite name in this
			// class depends on this string.
			enemy_no_str = string.Format("{0:D4}", _enemyNo);
		}
	}

	private string enemy_no_str = string.Empty;

	/// <summary>
	/// Runs during Instantiate, before any loader can call SetEnemy. The names built here therefore
	/// use the prefab's own _enemyNo. SetEnemy refreshes enemy_no_str, but not _enemyAnimName,
	/// until a facing change rebuilds it.
	/// </summary>
	private void Awake()
	{
		// スプライト生成
		// ホーム画面は正直これ無いと、泥沼するからだめです・・・。
		_spriteEnemy.SetDimensions(216,216);

		enemy_no_str = string.Format("{0:D4}", _enemyNo);
		_enemyAnimName = "enemy" + enemy_no_str + "_move_BC_";
		//
		if (iconManager == null)
		{
			GameObject obj;
			// 状態異常エフェクトをすでにセットされているかどうか
			Transform t = this._spriteEnemy.transform.FindChild("Sprite(StatusIcon)(Clone)");
			if (t == null)
			{
				// そんなに負荷があるわけじゃないし、オブジェクトプール作るのもめんどいからこれで・・・。
				GameObject o = (GameObject) Resources.Load("Game/Sprite(StatusIcon)");
				obj = (GameObject) GameObject.Instantiate(o);
				obj.transform.parent = _spriteEnemy.transform;
				obj.transform.localPosition = new Vector3(0, 30f, 0);
				// Starts at zero scale, so the icon is not shown at first. Its depth is one above
				// the enemy sprite, and SetDepth keeps it that way.
				obj.transform.localScale = Vector3.zero;
				obj.GetComponent<UISprite>().depth = _spriteEnemy.depth + 1;
			}
			else
			{
				obj = t.gameObject;
			}
			this.iconManager = obj.GetComponent<StatusIconManager>();
			this.iconManager.Mode = StatusIconManager.MODE.ENEMY;
			// Left at 0 until UpdateStatusIcon(JObject) sets it to enemyObjectArrayIdx.
			this.iconManager.EnemyNo = 0;
		}
		//
		if (cursor == null)
		{
			GameObject obj;
			// すでにセットされているかどうか
			Transform t = this.transform.FindChild("Sprite(Cursor)(Clone)");
			if (t == null)
			{
				// そんなに負荷があるわけじゃないし、オブジェクトプール作るのもめんどいからこれで・・・。
				GameObject o = (GameObject) Resources.Load("Game/Sprite(Cursor)");
				obj = (GameObject) GameObject.Instantiate(o);
				obj.transform.parent = this.transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
			} else {
				obj = t.gameObject;
			}
			this.cursor = obj;
		}
		//
		_enemyDirection = RogueLib.DIRECTION.NONE;
	}

	// Use this for initialization
	void Start()
	{
		// Starts the idle toggle timer.
		_enemyAnimStartTime = Time.time;
		isDropFang = false;

		// Only a SetHomeMode call made before this point keeps gameManager null.
		if (!this.is_home_mode) {
			this.gameManager = MonoSingleton<GameManager>.instance;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		// 戦闘終了後、停止
		if (is_stop) {return;}
		// Enemyアニメーションを行わない.
		if (this.gameManager != null && this.gameManager.IsGameOver()) {
			// At game over, every sequence freezes, including a death blink or an attack still in
			// progress.
			return;
		}

		// 攻撃アニメ
		if (is_attack) { animeAttack(); return; }
		// 特殊アニメ
		if (is_special) { animeSpecial();return; }
		// 攻撃受ける
		if (is_hit || is_hit_wait) { animeHit(); return; }
		// 死亡アニメ
		if (is_dead) {
			// Once the counter reaches 15, the object is deactivated, which stops Update. The fang
			// drop plays only if a polled frame lands exactly on 15. If a slow frame jumps from 14
			// to 16, there is no drop, and the object stays until the counter reaches 48, about
			// 1.6 s.
			if (this.dead_anime_counter >= 15) {
				if (this.dead_anime_counter == 15) {
					if (this.isDropFang) {
						makeEffectFangDrop();
					}
					this.gameObject.SetActive(false);
				} else if (this.dead_anime_counter >= 48) {
					this.gameObject.SetActive(false);
				}
				this.dead_anime_counter = Mathf.FloorToInt((Time.time - this.dead_anime_start_time) / anime_duration_time);
			} else {
				this.dead_anime_counter = Mathf.FloorToInt((Time.time - this.dead_anime_start_time) / anime_duration_time);
				// Blinks in pairs of frames: counters 0 and 1 give scale 0 (hidden), 2 and 3 give
				// scale 1, and so on.
				if (this.dead_anime_counter / 2 % 2 == 0) {
					this.transform.localScale = new Vector3(0, 0, 0);
				} else {
					this.transform.localScale = new Vector3(1, 1, 1);
				}
			}
			return;
		}

		// ディマイズ
		if (this.iconManager.IsDormant()) {
			animeSpecial(true);
			return;
		}
		// フリーズ
		if (this.iconManager.IsFreeze()) {
			return;
		}

		// 向き変更
		if (_enemyDirection.Equals(_setDirection) == false) {
			this._enemyDirection = _setDirection;
			//向き別アニメ名称に変更
			string tmp = "enemy" + enemy_no_str + "_move_BC_";
			this.is_flip_lr = false;
			switch (_enemyDirection) {
			case RogueLib.DIRECTION.NORTH:     _enemyAnimName = tmp.Replace("_BC_", "_TC_");break;
			case RogueLib.DIRECTION.WEST:      _enemyAnimName = tmp.Replace("_BC_", "_ML_");break;
			case RogueLib.DIRECTION.EAST:      _enemyAnimName = tmp.Replace("_BC_", "_MR_");break;
			case RogueLib.DIRECTION.NORTHWEST: _enemyAnimName = tmp.Replace("_BC_", "_TL_");break;
			case RogueLib.DIRECTION.SOUTHWEST: _enemyAnimName = tmp.Replace("_BC_", "_BL_");break;
			case RogueLib.DIRECTION.NORTHEAST: _enemyAnimName = tmp.Replace("_BC_", "_TR_");break;
			case RogueLib.DIRECTION.SOUTHEAST: _enemyAnimName = tmp.Replace("_BC_", "_BR_");break;
			default:                           _enemyAnimName = tmp;break;
			}
			
			// Fallback for a missing idle frame. For EAST, NORTHEAST and SOUTHEAST it tries the
			// matching left-facing name drawn mirrored. For example, enemy 12 facing EAST with no
			// "enemy0012_move_MR_1" shows "enemy0012_move_ML_1" flipped. Any facing that is still
			// missing falls back to "_BC_", unmirrored.
			string sp = _enemyAnimName + (_enemyAnimNo + 1).ToString();
			// スプライトがない時は今，あるだろうと思われるのに置き換える.
			if (this._spriteEnemy.atlas.GetSprite(sp) == null) {
				switch (_enemyDirection) {
				case RogueLib.DIRECTION.EAST:      this._enemyAnimName = tmp.Replace("_BC_", "_ML_");this.is_flip_lr=true;break;
				case RogueLib.DIRECTION.NORTHEAST: this._enemyAnimName = tmp.Replace("_BC_", "_TL_");this.is_flip_lr = true;break;
				case RogueLib.DIRECTION.SOUTHEAST: this._enemyAnimName = tmp.Replace("_BC_", "_BL_");this.is_flip_lr = true;break;
				}
				sp = _enemyAnimName + (_enemyAnimNo + 1).ToString();
				if (this._spriteEnemy.atlas.GetSprite(sp) == null) {
					this.is_flip_lr = false;
					this._enemyAnimName = tmp;
					sp = _enemyAnimName + (_enemyAnimNo + 1).ToString();
				}
			}
			//スプライトに設定
			_spriteEnemy.spriteName = sp;
			if (this.is_flip_lr)
			{
				this._spriteEnemy.flip = UIBasicSprite.Flip.Horizontally;
			}
			else
			{
				this._spriteEnemy.flip = UIBasicSprite.Flip.Nothing;
			}
		} else if (_enemyAnimStartTime + _enemyAnimDurationTime < Time.time) {
			//5 Frameをもとに進める
			_enemyAnimStartTime = Time.time;
			// Flips 0 and 1, so the frame suffix alternates between 1 and 2. The timer restarts
			// from now, so missed intervals are not caught up.
			_enemyAnimNo ^= 1;
			// スプライト切り替え
			_spriteEnemy.spriteName = _enemyAnimName + (_enemyAnimNo+1).ToString();
		}
	}


	/// <summary>
	/// Awake runs inside Instantiate, so SetEnemy overwrites the prefab's values after Awake has
	/// built the cursor and status icon.
	/// </summary>
	public static GameObject LoadEnemy(int no, TextAsset enemyAsset)
	{
		GameObject prefab = (GameObject)Resources.Load("Enemys/Enemy");
		GameObject gameObject = (GameObject)GameObject.Instantiate(prefab);
		gameObject.name = "Enemy" + string.Format("{0:D4}", no);
		
		EnemyManager enemyManager = gameObject.GetComponent<EnemyManager>();
		EnemyManagerData.EnemyManagerDB ed = EnemyManagerData.LoadDB(enemyAsset);
		enemyManager.SetEnemy(ed);
		return gameObject;
	}

	/// <summary>
	/// Takes its data from the bundle prefab's own serialized fields, with no SetEnemy call. Only
	/// the five effect prefab references are copied from the Resources template. dummySprite is not
	/// copied.
	/// </summary>
	public static GameObject LoadEnemyFromAssetBundlePrefab(int no, GameObject prefab)
	{
		EnemyManager obj = (Resources.Load("Enemys/Enemy") as GameObject).GetComponent<EnemyManager>();

		GameObject gameObject = (GameObject)GameObject.Instantiate(prefab);
		gameObject.name = "Enemy" + string.Format("{0:D4}", no);

		EnemyManager enemyManager = gameObject.GetComponent<EnemyManager>();
		// サーバデータがくるのでインスペクタから見れるがかけないプロパティはインスタンスのものをコピー
		enemyManager.hitPrefab = obj.hitPrefab;
		enemyManager.criticalPrefab = obj.criticalPrefab;
		enemyManager.effectDamage = obj.effectDamage;
		enemyManager.effectDamageMiss = obj.effectDamageMiss;
		enemyManager.effectFangDrop = obj.effectFangDrop;

		return gameObject;
	}

	/// <summary>
	/// Loads the bundle "EnemyNNNN" + "Atlas", for example "Enemy0007Atlas" for no 7. It tries a
	/// text database first, then a prefab named "EnemyNNNN" in the bundle, then the Resources
	/// prefab of the same name. Any exception, including a missing atlas, reports null to the
	/// callback. The bundle is released after the callback returns, on success or failure.
	/// </summary>
	public static void LoadAsync(int no, Action<GameObject> callback)
	{
		string baseName = ("Enemy" + no.ToString("0000"));
		ResourceCache.LoadBundle(baseName + "Atlas").Subscribe(delegate(ResourceCache.Resource res) {
			GameObject atlas = res.FindObject(baseName + "Atlas", typeof(GameObject)) as GameObject;

			try {
				TextAsset enemyAsset = res.FindObject(null, typeof(TextAsset)) as TextAsset;

				GameObject gameObject = null;
				// A text asset with no bytes counts as absent.
				if (enemyAsset != null && enemyAsset.bytes.Length > 0) {
					gameObject = LoadEnemy(no, enemyAsset);
				} else {
					GameObject enemyPrefab = res.FindObject(baseName, typeof(GameObject)) as GameObject;
					if (enemyPrefab != null) {
						gameObject = LoadEnemyFromAssetBundlePrefab(no, enemyPrefab);
					}
				}
				
				if (gameObject == null) {
					GameObject prefab = (GameObject)Resources.Load("Enemys/" + baseName);
					gameObject = (GameObject)GameObject.Instantiate(prefab);
					// Strips "(Clone)" so the object is named like the prefab, for example
					// "Enemy0007".
					gameObject.name = gameObject.name.Replace("(Clone)", string.Empty);
				}
				
				// Zero scale keeps the new enemy hidden until the caller scales it.
				gameObject.transform.localScale = Vector3.zero;
				gameObject.transform.FindChild("Sprite").GetComponent<UISprite>().atlas = atlas.GetComponent<UIAtlas>();

				callback(gameObject);
			} catch (System.Exception e) {
				Debug.LogError ("Cannot load enemy " + baseName);
				Debug.LogException (e);
				callback(null);
			} finally {
				ResourceCache.Release(baseName + "Atlas");
			}
		});
	}
	
	/// <summary>
	/// The arrays are assigned by reference, not copied. Setting the enemyNo property refreshes
	/// enemy_no_str.
	/// </summary>
	public void SetEnemy(EnemyManagerData.EnemyManagerDB ed) {
		enemyNo = ed._enemyNo;
		heightOffset = ed.heightOffset;
		attackAnimeName = ed.attackAnimeName;
		attackAnimeDistance = ed.attackAnimeDistance;
		specialAnimeName = ed.specialAnimeName;
		specialAnimeDistance = ed.specialAnimeDistance;
		isStan = ed.isStan;
		isDropFang = ed.isDropFang;
		
		this.is_cursor = ed.is_cursor;
		this.isDirFixed = ed.isDirFixed;

		this._enemyAnimDurationTime = ed._enemyAnimDurationTime;
	}
	
	/// <summary>
	/// Faces the direction of travel while tweening, then turns to toDirection when the tween
	/// finishes. When from and to give no direction, it uses toDirection from the start.
	/// EventDelegate.Set replaces the earlier finish handler, so repeated moves keep only the last
	/// one.
	/// </summary>
	public void Move(Vector3 fromPosition, Vector3 toPosition, RogueLib.DIRECTION toDirection) {
		RogueLib.DIRECTION direction = RogueLib.DirectionHelper.calcDirectionVector(fromPosition, toPosition);
		if (direction == RogueLib.DIRECTION.NONE) direction = toDirection;
		SetDirection(direction);
		
		TweenPosition tp = this.GetComponent<TweenPosition>();
		tp.from = fromPosition;
		tp.to = toPosition;
		tp.ResetToBeginning();
		tp.PlayForward();
		EventDelegate.Set(tp.onFinished, delegate() {
			SetDirection(toDirection);
		});
	}

	/// <summary>
	/// A request that is not forced is ignored during an attack or special, while stunned, while
	/// direction-fixed, or while frozen. While dormant, it advances the looping special sequence
	/// instead. is_force skips all of these checks. Needs the iconManager that Awake creates.
	/// </summary>
	public void SetDirection(RogueLib.DIRECTION dir, bool is_force = false) {
		// 向き変更
		if (!is_force) {
			if (this.is_attack || this.is_special || this.isStan || this.isDirFixed) { return; }
			if (this.iconManager.IsDormant()) {
				this.animeSpecial(true);
				return;
			}
			if (this.iconManager.IsFreeze()) {
				return;
			}
			this._setDirection = dir;
			// Storing _setDirection before this check keeps Update from seeing a difference and
			// rebuilding the same name.
			if (this._enemyDirection.Equals(dir)) { return; }
		} else {
			this._setDirection = dir;
		}
		
		this._enemyDirection = _setDirection;
		//向き別アニメ名称に変更
		string tmp = "enemy" + enemy_no_str + "_move_BC_";
		this.is_flip_lr = false;
		switch (_enemyDirection) {
		case RogueLib.DIRECTION.NORTH:     _enemyAnimName = tmp.Replace("_BC_", "_TC_");break;
		case RogueLib.DIRECTION.WEST:      _enemyAnimName = tmp.Replace("_BC_", "_ML_");break;
		case RogueLib.DIRECTION.EAST:      _enemyAnimName = tmp.Replace("_BC_", "_MR_");break;
		case RogueLib.DIRECTION.NORTHWEST: _enemyAnimName = tmp.Replace("_BC_", "_TL_");break;
		case RogueLib.DIRECTION.SOUTHWEST: _enemyAnimName = tmp.Replace("_BC_", "_BL_");break;
		case RogueLib.DIRECTION.NORTHEAST: _enemyAnimName = tmp.Replace("_BC_", "_TR_");break;
		case RogueLib.DIRECTION.SOUTHEAST: _enemyAnimName = tmp.Replace("_BC_", "_BR_");break;
		default:                           _enemyAnimName = tmp;break;
		}
		//
		string sp = _enemyAnimName + (_enemyAnimNo + 1).ToString();
		// スプライトがない時は今，あるだろうと思われるのに置き換える.
		if (this._spriteEnemy.atlas.GetSprite(sp) == null) {
			switch (_enemyDirection) {
			case RogueLib.DIRECTION.EAST:      this._enemyAnimName = tmp.Replace("_BC_", "_ML_");this.is_flip_lr = true;break;
			case RogueLib.DIRECTION.NORTHEAST: this._enemyAnimName = tmp.Replace("_BC_", "_TL_");this.is_flip_lr = true;break;
			case RogueLib.DIRECTION.SOUTHEAST: this._enemyAnimName = tmp.Replace("_BC_", "_BL_");this.is_flip_lr = true;break;
			}
			sp = _enemyAnimName + (_enemyAnimNo + 1).ToString();
			if (this._spriteEnemy.atlas.GetSprite(sp) == null) {
				this.is_flip_lr = false;
				this._enemyAnimName = tmp;
				sp = _enemyAnimName + (_enemyAnimNo + 1).ToString();
			}
		}
		//
		_spriteEnemy.spriteName = sp;
		if (this.is_flip_lr) {
			this._spriteEnemy.flip = UIBasicSprite.Flip.Horizontally;
		} else {
			this._spriteEnemy.flip = UIBasicSprite.Flip.Nothing;
		}
		
	}
	
	/// <summary>
	/// wait_frame delays the start by wait_frame/30 s: 6 waits 0.2 s. animeAttack returns early
	/// until then, but is_attack already blocks the idle cycle and facing changes. Clearing the
	/// cached name forces the first frame to be drawn, even if it matches the last attack's final
	/// frame.
	/// </summary>
	public void SetAttack(bool suburi = false, int wait_frame = 0, bool stand = false) {
		is_attack = true;
		is_suburi = suburi;
		is_stand = stand;
		attack_anime_counter = 0;
		// 攻撃アニメ開始時間設定
		attack_anime_start_time = Time.time + wait_frame * anime_duration_time;
		//
		_enemyAttackAnimName = string.Empty;
	}
	
	private void animeAttack() {
		// bug2599,bug0002735
		if (Time.time - attack_anime_start_time < 0) return;
		
		// 攻撃アニメーション
		string tmp;
		// アタックスプライトに置き換え
		if (!_enemyAttackAnimName.Equals(attackAnimeName[attack_anime_counter])) {
			_enemyAttackAnimName = attackAnimeName[attack_anime_counter];
			tmp = "enemy" + enemy_no_str + attackAnimeName[attack_anime_counter];
			string full_attack_sprite_name = tmp; // 向き等すべてを含む暫定攻撃スプライト名
			this.is_flip_lr = false;
			switch (_enemyDirection) {
			case RogueLib.DIRECTION.NORTH:     tmp = tmp.Replace("_BC_", "_TC_");break;
			case RogueLib.DIRECTION.WEST:      tmp = tmp.Replace("_BC_", "_ML_");break;
			case RogueLib.DIRECTION.EAST:      tmp = tmp.Replace("_BC_", "_MR_");break;
			case RogueLib.DIRECTION.NORTHWEST: tmp = tmp.Replace("_BC_", "_TL_");break;
			case RogueLib.DIRECTION.SOUTHWEST: tmp = tmp.Replace("_BC_", "_BL_");break;
			case RogueLib.DIRECTION.NORTHEAST: tmp = tmp.Replace("_BC_", "_TR_");break;
			case RogueLib.DIRECTION.SOUTHEAST: tmp = tmp.Replace("_BC_", "_BR_");break;
			}
			// スプライトがない時は今，あるだろうと思われるのに置き換える.
			if (this._spriteEnemy.atlas.GetSprite(tmp) == null) {
				switch (_enemyDirection) {
				case RogueLib.DIRECTION.EAST:      tmp = full_attack_sprite_name.Replace("_BC_", "_ML_");this.is_flip_lr = true;break;
				case RogueLib.DIRECTION.NORTHEAST: tmp = full_attack_sprite_name.Replace("_BC_", "_TL_");this.is_flip_lr = true;break;
				case RogueLib.DIRECTION.SOUTHEAST: tmp = full_attack_sprite_name.Replace("_BC_", "_BL_");this.is_flip_lr = true;break;
				}
				if (this._spriteEnemy.atlas.GetSprite(tmp) == null) {
					this.is_flip_lr = false;
					tmp = full_attack_sprite_name;
					if (this._spriteEnemy.atlas.GetSprite(tmp) == null) {
						tmp = "enemy" + enemy_no_str + "_move_BC_1";
					}
				}
			}
			//スプライトに設定
			_spriteEnemy.spriteName = tmp;
			if (this.is_flip_lr) {
				this._spriteEnemy.flip = UIBasicSprite.Flip.Horizontally;
			} else {
				this._spriteEnemy.flip = UIBasicSprite.Flip.Nothing;
			}
		}
		//攻撃座標位置
		Vector3 attackAnimePos = new Vector3(0, 0, 0);
		float animeDis = attackAnimeDistance[attack_anime_counter];
		if (this.is_stand) {
			animeDis *= 2.0f;
		}
		// 移動するのは行が変わる前
		switch (_enemyDirection) {
		case RogueLib.DIRECTION.NORTH:     attackAnimePos = new Vector3( 0,          animeDis + 40, 0);break;
		case RogueLib.DIRECTION.WEST:      attackAnimePos = new Vector3(-animeDis,   40, 0);break;
		case RogueLib.DIRECTION.EAST:      attackAnimePos = new Vector3( animeDis,   40, 0);break;
		case RogueLib.DIRECTION.NORTHWEST: attackAnimePos = new Vector3(-animeDis,   animeDis + 40, 0);break;
		case RogueLib.DIRECTION.SOUTHWEST: attackAnimePos = new Vector3(-animeDis, - animeDis + 40, 0);break;
		case RogueLib.DIRECTION.NORTHEAST: attackAnimePos = new Vector3( animeDis,   animeDis + 40, 0);break;
		case RogueLib.DIRECTION.SOUTHEAST: attackAnimePos = new Vector3( animeDis, - animeDis + 40, 0);break;
		// デフォルトは炎雷姫の突き下ろしのために
		default:                           attackAnimePos = new Vector3( 0,     - animeDis + 40, 0);break;
		}
		//
		if (!this.is_suburi) {
			_spriteEnemy.transform.localPosition = attackAnimePos;
		}

		//
		if (this.is_stand) {
			// With 15 frames: counters 0 to 2 give alpha 1/4, 2/4 and 3/4. Counters 3 to 11 are
			// opaque. Counters 12 to 14 give (15 - c)/4, that is 3/4, 2/4 and 1/4.
			if (attack_anime_counter >= this.attackAnimeName.Length - 3) {
				int i = (this.attackAnimeName.Length - attack_anime_counter);
				this._spriteEnemy.alpha = (1.0f * i) / 4.0f;
			} else if (attack_anime_counter >= 3) {
				this._spriteEnemy.alpha = 1.0f;
			} else {
				this._spriteEnemy.alpha = (1.0f * (attack_anime_counter+1)) / 4.0f;
			}
		}
		//
		attack_anime_counter = Mathf.FloorToInt((Time.time - attack_anime_start_time) / anime_duration_time);
		if (attack_anime_counter >= attackAnimeName.Length) {
			// 待機アニメ
			_spriteEnemy.spriteName = _enemyAnimName + (_enemyAnimNo+1).ToString();
			attackAnimePos = new Vector3(0, 40, 0);
			_spriteEnemy.transform.localPosition = attackAnimePos;
			is_attack = false;
			if (this.is_stand) {
				this._spriteEnemy.alpha = 0;
			}
		}
	}
	
	/// <summary>
	/// Cuts a running hit short by jumping its counter to the end. Update checks hit state before
	/// death, so a hit still waiting in makeHitAnime delays the blink. The death counter still runs
	/// from this call's time.
	/// </summary>
	public void SetDead() {
		if (is_hit) {
			this.hit_anime_counter = this.hit_anime_max;
			is_hit = false;
		}
		is_dead = true;
		dead_anime_counter = 0;
		dead_anime_start_time = Time.time;
		// 死亡のスプライトに置き換え
		string tmp = "enemy" + enemy_no_str + "_damage";
		// The damage sprite stays visible through the blink.
		_spriteEnemy.spriteName = tmp;
	}
	
	public void SetDepth(int depth) {
		// Moves the status icon along, one layer above the sprite.
		_spriteEnemy.depth = depth;
		// 状態異常スプライトのdepthも追従.
		if (this.iconManager != null) {
			this.iconManager.gameObject.GetComponent<UISprite>().depth = depth + 1;
		}
	}

	public bool IsDemoDead()
	{
		// Always false.
		return false;
	}

	/// <summary>
	/// Sets the hit.
	/// </summary>
	/// <param name="damage">被ダメージ数</param>
	/// <param name="is_critical">Critical(クリティカル)かどうか</param>
	/// <param name="wait_frame">ダメージ表示までの時間(フレーム)</param>
	public void SetHit(int damage, bool is_critical = false, int wait_frame = 0)
	{
		// Wraps a plain number in a DamageInfo with rate 1.0 and no element. A negative number
		// shows a miss.
		SetHit(new RogueLib.DamageInfo(damage, 1.0f, RogueLib.ELEMENT.TYPE.NONE, true), is_critical, wait_frame);
	}

	public void SetHit(RogueLib.DamageInfo damage, bool is_critical = false, int wait_frame = 0) {
		// A negative value shows the miss popup at once, with no wait, sound or hit sprite.
		if (damage.Num < 0) {
			makeHitDamage(new RogueLib.DamageInfo(-1, 1.0f, RogueLib.ELEMENT.TYPE.NONE, true));
		} else {
			this.is_hit_wait = true;
			if (wait_frame <= 0) {
				// Both branches use 15 frames, so wait_frame does not change the hit length.
				this.hit_anime_max = 15;
			} else {
				this.hit_anime_max = 15;
			}
		
			StartCoroutine(makeHitAnime(damage, is_critical, wait_frame));
			
			if (this.teamIconManager != null) {
				// Enemyクラスのダメージが反映されているので値取得.
				RogueLib.EnemyClass enemyObject = RogueLib.PVPEnemyManager.Instance.enemyClasses [this.enemyObjectArrayIdx];
				// Read from PVPEnemyManager as soon as SetHit is called, before the delayed hit
				// display. For example, 30 of 120 HP sets the gauge to 0.25.
				float rate = (float)enemyObject.hitPoint / (float)enemyObject.maxHitPoint;
				
				this.teamIconManager.SetHPGaugeRate(rate);
			}
		}
		
	}
	
	/// <summary>
	/// 攻撃を受けたアニメーション
	/// </summary>
	/// <param name="damage">Damage.</param>
	/// <param name="is_critical">If set to <c>true</c> is_critical.</param>
	/// <param name="wait_frame">Wait_frame.</param>
	IEnumerator makeHitAnime(RogueLib.DamageInfo damage, bool is_critical, int wait_frame = 0) {
		if (wait_frame == 0) {
			this.nextDamagePosition = 0;
		}
		
		float wait_time = 0;
		if (wait_frame < 0) {
			wait_time = 0;
		} else {			
			wait_time = (1.0f * wait_frame / 30) + 0.23f;

            if (GameManagerParam.Instance.SpeedValue.ContainsKey("TimeWait.Game.HitAnimeWaitRate")) {
				wait_time *= GameManagerParam.Instance.SpeedValue["TimeWait.Game.HitAnimeWaitRate"];
			}
			// 攻撃を受けるまでは待機
			yield return new WaitForSeconds(wait_time);
		}
		this.is_hit_wait = false;
		// 攻撃された
		this.is_hit = true;
		this.hit_anime_counter = 0;
		this.hit_anime_start_time = Time.time;
		
		// 攻撃された時のスプライトに置き換え
		string anim_name = "enemy" + enemy_no_str + "_damage";
		
		// A stunned enemy keeps its current sprite but still gets the sound, effects and number.
		if (!this.isStan) {
			this._spriteEnemy.spriteName = anim_name;
			this._enemySpecialAnimName = string.Empty;
		}
		// 状態異常エフェクト回避
		if (MonoSingleton<GameManager>.instance != null) {
			PlayerDispManager playerMgr = MonoSingleton<GameManager>.instance._playerManager;
			
			if (playerMgr != null) {
				// Integer division picks the sound. With BurstAttackInterval 4, wait_frame 8 gives
				// 2 and plays "damage2". A result of 0 or above 3 plays "monsterDamage".
				switch (wait_frame / playerMgr.BurstAttackInterval) {
				case 1:
					SoundManager.PlaySE("damage1");
					break;
				case 2:
					SoundManager.PlaySE("damage2");
					break;
				case 3:
					SoundManager.PlaySE("damage3");
					break;
				default:
					SoundManager.PlaySE("monsterDamage");
					break;
				}
				makeHitEffect();
				
				if (is_critical) {
					makeEffectCritical();
				}
				if (!this.is_home_mode) {
					makeHitDamage(damage);
				}
				
			} else {
				SoundManager.PlaySE("monsterDamage");
				this.makeHitEffect();
				
				if (is_critical) {
					this.makeEffectCritical();
				}
				if (!this.is_home_mode) {
					this.makeHitDamage(damage);
				}
			}
		}
		// Ends the coroutine one frame later. After this point, animeHit drives the timing.
		yield return 0;
	}
	
	/// <summary>
	/// 攻撃を受けたアニメーション
	/// </summary>
	private void animeHit() {
		// While is_hit_wait is still set, the start time belongs to the previous hit, so the
		// counter is usually already past the end and is_hit is cleared.
		this.hit_anime_counter = Mathf.FloorToInt((Time.time - this.hit_anime_start_time) / anime_duration_time);
		if (this.hit_anime_counter >= this.hit_anime_max) {
			// デフォルトのスプライトに置き換え
			if (!is_dead && !this.isStan) {
				this._spriteEnemy.spriteName = this._enemyAnimName + (this._enemyAnimNo+1).ToString();
			}
			this.is_hit = false;
		}
	}
	
	// ヒットエフェクト
	private void makeHitEffect() {
		Vector3 effectPos = new Vector3(0, 0, 0);
		// Parented to the enemy, scaled to 0.7 and destroyed after 2 s.
		GameObject obj = (GameObject)GameObject.Instantiate(this.hitPrefab, effectPos, Quaternion.identity);
		obj.transform.parent = this.transform;
		obj.transform.localPosition = effectPos;
		obj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		GameObject.Destroy(obj, 2);
	}

	// クリティカルヒットエフェクト
	private void makeEffectCritical() {
		//ゲームエフェクト
		MonoSingleton<GameEffectCreator>.instance.CreateEffectOnParent("09_EffectCriticalHit", this.gameObject, Vector3.one);
	}
	
	// ダメージ表示
	private void makeHitDamage(RogueLib.DamageInfo damage) {
		// The miss popup uses effectDamage's local position as its anchor, and its Sprite0 is
		// drawn at depth 50. Misses do not use the stacking offset.
		if (damage.Num < 0) {
			Vector3 effectPos = this.effectDamage.transform.localPosition;
			GameObject obj = (GameObject)GameObject.Instantiate(this.effectDamageMiss, effectPos, Quaternion.identity);
			obj.transform.parent = this.transform;
			obj.transform.localPosition = effectPos;
			obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			obj.transform.FindChild("Sprite0").GetComponent<UIWidget>().depth = 50;
		}
		else {
			Vector3 effectPos = this.effectDamage.transform.localPosition;
			GameObject obj = (GameObject)GameObject.Instantiate(this.effectDamage, effectPos, Quaternion.identity);
			obj.transform.parent = this.transform;
			obj.transform.localPosition = effectPos;
			obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			obj.GetComponent<DispNumber>().SetNumber(damage.Num);

			// Attribute amplification takes priority over element amplification. It picks the clip
			// "AnimationDamageNumberAmplified" and turns on the flash.
			string animationName = "Normal";
			if (damage.IsAmplifiedByAttribute) {
				animationName = "Amplified";
				obj.GetComponent<DispNumber>().EnableFlash = true;
			} else if (damage.IsAmplifiedByElement) {
				animationName = "Good";
			}
			obj.GetComponent<Animation>().Play("AnimationDamageNumber" + animationName);

			// The element's two font colours are passed to SetColor.
			Color[] colors = DfangUtil.GetElementFontColors(damage.Element);
			obj.GetComponent<DispNumber>().SetColor(colors[0], colors[1]);

			// Rises over 0.2 s to 80 plus the stack offset. The third number in a stack rises to
			// 80 + 24 = 104.
			TweenPosition.Begin(obj, 0.2f, effectPos + new Vector3(0, 80+this.nextDamagePosition, 0));
			this.nextDamagePosition += 12.0f;
		}
		
	}
	
	public bool SetSpecial() {
		// The arrays start with 15 entries, so this is false only when an empty array has been
		// assigned. Clearing the cached name makes the first frame redraw.
		if (this.specialAnimeName.Length > 0) {
			is_special = true;
			special_anime_counter = 0;
			// 特殊アニメをリプレースしない場合、霧散すると元のスプライトが表示されないため
			_enemySpecialAnimName = string.Empty;
			//
			special_anime_start_time = Time.time;
			return true;
		}
		return false;
	}

	/// <summary>
	/// 特殊アニメーション
	/// </summary>
	/// <param name="is_loop">If set to <c>true</c> is_loop.</param>
	private void animeSpecial(bool is_loop = false) {
		// 特殊アニメ名が登録されていない時は通常攻撃アニメを表示
		string special_anim_name = specialAnimeName[special_anime_counter];
		if (special_anim_name == string.Empty) special_anim_name = attackAnimeName[special_anime_counter];
		
		string tmp;
		// 特殊アニメーションスプライトに置き換え
		if (!_enemySpecialAnimName.Equals(special_anim_name)) {
			_enemySpecialAnimName = special_anim_name;
			
			tmp = "enemy" + enemy_no_str + special_anim_name;
			string full_sprite_name = tmp; // 向き等すべてを含む暫定スプライト名
			switch (_enemyDirection) {
			case RogueLib.DIRECTION.NORTH:     tmp = tmp.Replace("_BC_", "_TC_");break;
			case RogueLib.DIRECTION.WEST:      tmp = tmp.Replace("_BC_", "_ML_");break;
			case RogueLib.DIRECTION.EAST:      tmp = tmp.Replace("_BC_", "_MR_");break;
			case RogueLib.DIRECTION.NORTHWEST: tmp = tmp.Replace("_BC_", "_TL_");break;
			case RogueLib.DIRECTION.SOUTHWEST: tmp = tmp.Replace("_BC_", "_BL_");break;
			case RogueLib.DIRECTION.NORTHEAST: tmp = tmp.Replace("_BC_", "_TR_");break;
			case RogueLib.DIRECTION.SOUTHEAST: tmp = tmp.Replace("_BC_", "_BR_");break;
			}
			// スプライトがない時は今，あるだろうと思われるのに置き換える.
			if (this._spriteEnemy.atlas.GetSprite(tmp) == null) {
				switch (_enemyDirection) {
				case RogueLib.DIRECTION.EAST:      tmp = full_sprite_name.Replace("_BC_", "_ML_");this.is_flip_lr = true;break;
				case RogueLib.DIRECTION.NORTHEAST: tmp = full_sprite_name.Replace("_BC_", "_TL_");this.is_flip_lr = true;break;
				case RogueLib.DIRECTION.SOUTHEAST: tmp = full_sprite_name.Replace("_BC_", "_BL_");this.is_flip_lr = true;break;
				}
				if (this._spriteEnemy.atlas.GetSprite(tmp) == null) {
					this.is_flip_lr = false;
					tmp = full_sprite_name;
					if (this._spriteEnemy.atlas.GetSprite(tmp) == null) {
						tmp = "enemy" + enemy_no_str + "_move_BC_1";
					}
				}
			}
			//スプライトに設定
			_spriteEnemy.spriteName = tmp;
			if (this.is_flip_lr) {
				this._spriteEnemy.flip = UIBasicSprite.Flip.Horizontally;
			} else {
				this._spriteEnemy.flip = UIBasicSprite.Flip.Nothing;
			}
		}
		//特殊座標位置
		Vector3 specialAnimePos = Vector3.zero;
		// The distance is always 0, so every case gives (0, 40, 0) and the special sequence holds
		// the sprite at rest.
		float animeDis = 0;
		// 移動するのは行が変わる前
		switch (_enemyDirection) {
		case RogueLib.DIRECTION.NORTH:     specialAnimePos = new Vector3( 0,          animeDis + 40, 0);break;
		case RogueLib.DIRECTION.WEST:      specialAnimePos = new Vector3(-animeDis,   40, 0);break;
		case RogueLib.DIRECTION.EAST:      specialAnimePos = new Vector3( animeDis,   40, 0);break;
		case RogueLib.DIRECTION.NORTHWEST: specialAnimePos = new Vector3(-animeDis,   animeDis + 40, 0);break;
		case RogueLib.DIRECTION.SOUTHWEST: specialAnimePos = new Vector3(-animeDis, - animeDis + 40, 0);break;
		case RogueLib.DIRECTION.NORTHEAST: specialAnimePos = new Vector3( animeDis,   animeDis + 40, 0);break;
		case RogueLib.DIRECTION.SOUTHEAST: specialAnimePos = new Vector3( animeDis, - animeDis + 40, 0);break;
		// デフォルトは炎雷姫の突き下ろしのために
		default:                           specialAnimePos = new Vector3( 0,     - animeDis + 40, 0);break;
		}
		_spriteEnemy.transform.localPosition = specialAnimePos;

		//
		special_anime_counter = Mathf.FloorToInt((Time.time - special_anime_start_time) / anime_duration_time);
		if (special_anime_counter >= specialAnimeName.Length) {
			if (is_loop) {
				special_anime_counter = 0;
				special_anime_start_time = Time.time;
			} else {
				// 待機アニメ
				special_anime_counter = 0;
				_spriteEnemy.spriteName = _enemyAnimName + (_enemyAnimNo+1).ToString();
				specialAnimePos = new Vector3(0, 40, 0);
				_spriteEnemy.transform.localPosition = specialAnimePos;
				is_special = false;
			}
		}
	}
	
	/// <summary>
	/// ディマイズやジャジャランボールで非表示になったときに行う
	/// </summary>
	public void SetHidden() {
		// Only the children are hidden. The enemy object stays active, so Update keeps running.
		this._spriteEnemy.gameObject.SetActive(false);
		
		if (this.dummySprite != null) {
			this.dummySprite.SetActive(false);
		}

		this.transform.FindChild("Sprite(Cursor)(Clone)").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// ディマイズやジャジャランボールから復帰するときに行う
	/// </summary>
	public bool SetVisible() {
		// Returns true when the normal sprite and cursor come back. When a dummy sprite is
		// assigned, only the dummy is shown, the sprite stays hidden, and it returns false.
		if (this.dummySprite == null) {
			this._spriteEnemy.gameObject.SetActive(true);
			this.transform.FindChild("Sprite(Cursor)(Clone)").gameObject.SetActive(is_cursor);
			
			return true;
		} else {
			this.dummySprite.SetActive(true);
			
			return false;
		}
	}
	
	public void MoveEnd() {
	}
	
	public void SetPriority(int prio) {
		// Unlike SetDepth, this leaves the status icon's depth unchanged.
		this._spriteEnemy.depth = prio;
	}

	/// <summary>
	/// Needs gameManager, so home mode shows no drop. The count comes from haveFangNo: above 15000
	/// gives 3, above 13000 gives 2, otherwise 1. For example, 14000 gives 2.
	/// </summary>
	private void makeEffectFangDrop() {
		if (gameManager == null) { return; }

		//エネミーエフェクト（討伐フランペロップ）
		int count = 1;
		if (this.haveFangNo > 15000) {
			//大量
			count = 3;
		} else if (this.haveFangNo > 13000) {
			//中量
			count = 2;
		}
		gameManager.m_effectCreator.MakeDropFang(this.gameObject, count, this.isPlusValue);
		
	}

	public string GetBottomLeftSpriteName()
	{
		// For enemy 12 this returns "enemy0012_move_BL_1".
		return "enemy" + enemy_no_str + "_move_BL_1";
	}

	public string GetAttackBottomLeftSpriteName(int no = 1)
	{
		// no 2 for enemy 12 gives "enemy0012_attack_BL_2".
		return "enemy" + enemy_no_str + "_attack_BL_" + no;
	}

	public void SetPauseImage(int prio) {
		// Stops Update and pins the tween's endpoints to the current position, so replaying it
		// cannot move the enemy. The SOUTHWEST turn is not forced, so it is skipped while
		// attacking, stunned, direction-fixed or frozen.
		is_stop = true;
		this.GetComponent<TweenPosition>().from = this.transform.localPosition;
		this.GetComponent<TweenPosition>().to = this.transform.localPosition;
		SetPriority(prio);
		this.SetDirection(RogueLib.DIRECTION.SOUTHWEST);
		this.transform.FindChild("Sprite(Cursor)(Clone)").gameObject.SetActive(false);
	}

	// 必要であれば, pauseImageとは別で用意しなければならない
	public void SetStop(bool stop) {
		// Only toggles the flag. It does not touch the tween, depth or cursor.
		is_stop = stop;
	}

	/// <summary>
	/// Tweens the enemy 1136 units up. After 0.4 s it either tweens down from 1136 above the
	/// destination tile into place (same room), or jumps there and hides (other room). A tile maps
	/// to (x × MC_WIDTH, -y × MC_HEIGHT), so rows grow downward. Needs gameManager.
	/// </summary>
	public void SetWarp(RogueLib.ENEMY.DATA edata, RogueLib.POINT from, RogueLib.POINT to, bool is_same_room) {
		this.gameObject.GetComponent<TweenPosition>().from = this.transform.localPosition;
		this.gameObject.GetComponent<TweenPosition>().to = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + 1136, this.transform.localPosition.z);
		this.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
		this.gameObject.GetComponent<TweenPosition>().PlayForward();
		
		if (is_same_room) {
			MonoSingleton<GameEffectCreator>.instance.Delay(0.4f, delegate() {
				this.gameObject.GetComponent<TweenPosition>().to = new Vector3(to.x * gameManager.MC_WIDTH, to.y * -gameManager.MC_HEIGHT, this.transform.localPosition.z);
				this.gameObject.GetComponent<TweenPosition>().from = this.gameObject.GetComponent<TweenPosition>().to + new Vector3(0, 1136, 0);
				this.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
				this.gameObject.GetComponent<TweenPosition>().PlayForward();
			});
		} else {
			MonoSingleton<GameEffectCreator>.instance.Delay(0.4f, delegate() {
				this.transform.localPosition = new Vector3(to.x * gameManager.MC_WIDTH, to.y * -gameManager.MC_HEIGHT, this.transform.localPosition.z);
				this.SetHidden();
			});
		}
	}

	/// <summary>
	/// The team gauge reads PVPEnemyManager's entry at enemyObjectArrayIdx, not the passed object.
	/// The aura shows while the skill is unused and its turn counter is 0.
	/// </summary>
	public void UpdateStatusIcon(RogueLib.EnemyClass enemyObject) {
		if (this.iconManager != null) {
			iconManager.UpdateEnemyStatusIcons(enemyObject);
		}
		this.haveFangNo = enemyObject.haveFangNo;

		//online pvp用の各ステータス変化を反映する
		if (this.teamIconManager != null) {
			// Enemyクラスのダメージが反映されているので値取得.
			RogueLib.EnemyClass enemyClass = RogueLib.PVPEnemyManager.Instance.enemyClasses [this.enemyObjectArrayIdx];
			float rate = (float)enemyClass.hitPoint / (float)enemyClass.maxHitPoint;

			this.teamIconManager.SetHPGaugeRate(rate);
			this.teamIconManager.SetAura((!enemyObject.pvpData.IsUsePvpSkill) && (enemyObject.pvpData.skillTurn == 0));
		}
	}

	// オンラインではこれがエントリーポイント.
	public void UpdateStatusIcon(JObject json = null) {
		// Points the status icon at this enemy's array index before refreshing it, with or without
		// the JSON data.
		if (this.iconManager != null) {
			iconManager.EnemyNo = this.enemyObjectArrayIdx;
			if (json != null) {
				this.iconManager.UpdateStatusIcon(json);
			} else {
				this.iconManager.UpdateStatusIcon();			
			}
		}
		// Reads from RogueLib.EnemyManager, not PVPEnemyManager.
		RogueLib.EnemyClass enemyObject = RogueLib.EnemyManager.Instance.enemyClasses[this.enemyObjectArrayIdx];
		this.haveFangNo = enemyObject.haveFangNo;
	}
	
	/// <summary>
	/// Must run before Start to keep gameManager null.
	/// </summary>
	public void SetHomeMode() {
		this.is_home_mode = true;
		this.transform.FindChild("Sprite(Cursor)(Clone)").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// prop 0 to 5 picks a suffix, and out-of-range values leave the base name. For example, prop 2
	/// for a boss gives "map_cursor_emeny_2b_boss". The cursor is found by child name rather than
	/// through the cursor field.
	/// </summary>
	public void SetCursor(int prop, bool is_boss) {
		string cursor_sprite_name = "map_cursor_emeny_";
		string[] props = {"0n", "1r", "2b", "3g", "4l", "5d"};
		if (prop >= 0 && prop < props.Length) {
			cursor_sprite_name += props[prop];
		}
		if (is_boss) {
			cursor_sprite_name += "_boss";
		}
		this.transform.FindChild("Sprite(Cursor)(Clone)").gameObject.GetComponent<UISprite>().spriteName = cursor_sprite_name;
	}
	
	public float GetAdjustHeight() {
		return this.heightOffset;
	}

	/// <summary>
	/// ダンジョン内で動いているかどうかの判定
	/// </summary>
	/// <returns></returns>
	public bool IsDemo()
	{
		// False while a hit is only waiting and during the death sequence.
		return is_attack || is_special || is_hit;
	}

	public RogueLib.DIRECTION GetDirection()
	{
		// Returns the applied facing, not a pending _setDirection.
		return this._enemyDirection;
	}
}
