/*
 * Drives the on-screen player figure, its sword and shield overlays, the cursor under it, and the
 * up to three companion monsters loaded from equipped fangs. Update runs once per frame and checks
 * a fixed chain of state flags in priority order (dead, fade-in, slash, damage, attack, sleep,
 * read, drink, swing, arrow, warp, throw, fang-get, slip). It plays the first active one and
 * returns; when none is active it plays the two-frame walk cycle for the current facing. Each
 * public Set* method starts a state by raising its flag, zeroing its counter, stamping Time.time
 * and usually hiding the equipment. The matching private anime* method advances frames from
 * elapsed time, then clears the flag and restores the walk sprite. Sprite names are built as
 * prefix + direction code + frame number, and sword names swap the prefix for sword_name. Start
 * must attach the cursor before Update does more than its dead and game-over checks.
 */
using UnityEngine;
using System.Collections;

using RogueLib;
using PLAYER = RogueLib.PLAYER;
using ELEMENT = RogueLib.ELEMENT;
using UniRx;

using System.Linq;
using System.Collections.Generic;


// プレイヤー表示管理クラス
// 魔方陣は分離
public class PlayerDispManager : MonoSingleton<PlayerDispManager>
{
    /// <summary>
    /// Frame length of 1/30 s used by the counter-driven animations (attack, swing, arrow, throw,
    /// damage, slash); each computes counter = floor(elapsed / this), so 0.5 s elapsed gives frame
    /// 15.
    /// </summary>
    private const float anime_duration_time = (1.0f/30.0f);
	public UISprite _spritePlayer;
	public UISprite _spriteSword;
	public UISprite _spriteShield;
    public GameObject effectAttackPrefab;						// 斬撃エフェクトプレハブ
    public GameObject effectHitPrefab;							// 攻撃時追撃エフェクトプレハブ
    
    // アニメーション用フラグ
    private bool is_make_hit = false;
    /// <summary>
    /// Update spawns one hit effect once is_make_hit is set and makeHitDurationTime seconds have
    /// passed since this start time, then clears the flag.
    /// </summary>
    private float makeHitStartTime;
    float makeHitDurationTime = 0.005f;
	
	// アニメーション用変数
	private int swordDepth = 11;
	/// <summary>
	/// Sword and shield depths swap with facing: west-side facings draw the sword at 11 under the
	/// shield at 12, east-side facings the reverse, and north or south keep whatever was last set.
	/// </summary>
	private int shieldDepth = 12;
	
	// アニメーション用変数
	private int swordNo;
	/// <summary>
	/// Equipment numbers index the atlas arrays; 0 means nothing equipped, and hiddenEquipment,
	/// showEquipment and the attack code all test for a value above 0.
	/// </summary>
	private int shieldNo;
	/// <summary>
	/// Every body sprite name starts with this prefix ("player" or "player_dragon"), and sword
	/// sprite names are made by replacing it with sword_name, so both sprite sets must share the
	/// rest of their names.
	/// </summary>
	private string name_prefix = "player";
	/// <summary>
	/// Walk frame index, kept at 0 or 1 by the ^= 1 toggles; sprite names append animNo + 1, so the
	/// atlas frames are numbered 1 and 2.
	/// </summary>
	private int animNo;
	private float animStartTime;
	/// <summary>
	/// Seconds per tick for the timer-driven animations; walking uses 0.4, several Set* methods
	/// shorten it (0.1, 0.04, 0.03), and their end steps put 0.4 back.
	/// </summary>
	private float animDurationTime = 0.4f;
	private string animName = "_move_BC_";
	/// <summary>
	/// The facing currently drawn; Update copies setDirection into it when the two differ, so
	/// setting this to NONE forces the walk sprite name to be rebuilt on the next plain frame.
	/// </summary>
	private DIRECTION playerDirection;		// プレイヤー向き
	/// <summary>
	/// Requested facing, written by SetDirection and applied by Update only when no higher-priority
	/// animation returned first.
	/// </summary>
	private DIRECTION setDirection;			// 設定向き→遅延


    public GameManager _gameManager;			// ゲームマネージャ
    /// <summary>
    /// One slot per fang position 0 to 2; empty slots stay null and every loop here skips them.
    /// </summary>
    public EnemyManager[] _enemyManager = new EnemyManager[3];		// エネミーマネージャ
	
    // 攻撃アニメーション用
    private bool is_attack = false;								// 攻撃演出中
    /// <summary>
    /// When set, the attack lunge distances are halved.
    /// </summary>
    private bool is_suburi;	// 素振りアニメーション
    /// <summary>
    /// Frame index derived from elapsed time since attack_anime_start_time, not incremented per
    /// call, so slow frame rates skip frames instead of stretching the attack.
    /// </summary>
    private int attack_anime_counter;				// 攻撃アニメーションカウンタ
    private float attack_anime_start_time = 0.0f;				// 攻撃アニメーションスタート時間
    /// <summary>
    /// Per-frame sprite suffixes authored for the south (_BC_) facing and rotated by string
    /// replacement; animeThrow reuses the same list.
    /// </summary>
    public string[] attackAnimeName = new string[15];				// 攻撃アニメーション名
    /// <summary>
    /// Per-frame lunge offset along the facing, read in step with attackAnimeName.
    /// </summary>
    public float[] attackAnimeDistance = new float[15];	// 攻撃時移動距離
    /// <summary>
    /// Caches the last applied attack frame name so the sprite is reassigned only when the frame
    /// actually changes.
    /// </summary>
    private string playerAttackAnimName = "";			// 攻撃アニメーション名

	// 剣と盾アトラス
    public UIAtlas[] AtlasSword = new UIAtlas[10];
    public UIAtlas[] AtlasShield = new UIAtlas[10];

    
    // 混乱表示用
    public GameObject effectConfuse;			// 混乱表示エフェクト
    private bool is_confuse = false;
	
	
    // ダメージ表示用
    public GameObject effectDamage;			// ダメージ表示
    public GameObject effectDamageMiss;		// ダメージ表示 Miss表示用
    public GameObject effectCriticalDamage;		// クリティカル表示
    
    // 剣オーラ表示用
    public GameObject effectSwordAura;			// 剣オーラ表示
    
    // ドラゴン化表示用
    public GameObject effectDragonChangePrefab;			// ドラゴン化表示プレハブ
    
    // フォース取得用
    public GameObject spriteFangGet;			// フォース取得待機表示
    
    // 汗表示用
    public GameObject effectSweat;
    
    // 励まし表示用
    public GameObject flyingBraveCharge;	// 励まし表示エフェクト
    
    // ロックオン表示用
    public GameObject gearLock;				// ロックオン演出用
    
    
	// 素振り用
	private int attackAnimeCountMax;
	
	
	
   
    // 斬撃アニメ中にエネミーの噛み付きを出してはいけない
    public bool IsDamage
    {
        // Reports is_damage, which stays true for 15 frames (0.5 s) after SetDamage or
        // SetDamegeMotion starts the damage motion.
        get
        {
            return is_damage;
        }
    }
	
	/// <summary>
	/// Runs as a coroutine over several frames; Update returns early while spriteSquare is null, so
	/// nothing animates until the first wait finishes.
	/// </summary>
	private IEnumerator Start()
	{
		// 作成待ち（UniRx）
		ResourceCache.Create<GameObject>("BraveCursor").Subscribe((form) => {
			// 作成
			spriteSquare = form;
			// Parents the created cursor under the player and places it 40 units below centre at
			// unit scale.
			spriteSquare.transform.parent = transform;
			spriteSquare.transform.localPosition = new Vector3(0, -40);
			spriteSquare.transform.localScale = Vector3.one;
		});
		// yield return 0 waits one frame per loop until the subscription callback has assigned
		// spriteSquare.
		while(spriteSquare == null){yield return 0;}
		// isShowSquare starts true, so this call registers a change and plays the brave-out
		// animation, leaving the cursor hidden at start.
		SetBrave(false);
		
		animStartTime = Time.time;
		// NONE differs from the SOUTH request, which forces Update's direction branch on its first
		// plain frame to build the south walk name.
		playerDirection = DIRECTION.NONE;
		setDirection = DIRECTION.SOUTH;
		
		// ステータスアイコン
		iconManager = transform.FindChild("Sprite(StatusIcon)").gameObject.GetComponent<StatusIconManager>();
		iconManager.Mode = StatusIconManager.MODE.PLAYER;
		
		// データ同期のため準備完了を待つ
		while(UserData.Instance == null || !UserData.Instance.IsReady) {
			yield return 0;
		}

        // Chooses the burst spacing in 1/30 s frames: 6 with the fast setting, else 12; for
        // example at 12, fang slot index 1 attacks after 24 frames, 0.8 s.
        if(PellevoLib.CS.PlayerPrefs.GetBool("setting_burst_fast_attack", false)) {
            BurstAttackInterval = 6;
        } else {
            BurstAttackInterval = 12;
        }
		
        // ドランボタン用
        buttonAttackOnDran = objChangeDirArrow.transform.FindChild("SpriteButton(Attack)").gameObject;
        buttonArrowOnDran = objChangeDirArrow.transform.FindChild("SpriteButton(Arrow)").gameObject;

        // swordNo starts at 0, so passing 1 always counts as a change and shows the sword with
        // AtlasSword[1]; -1 leaves the shield untouched.
        SetEquip(1, -1);	// とりあえず普通に
        _spritePlayer.MakePixelPerfect();
    }
    
    
    public void UpdateSword()
    {
		// Element value + 1 becomes the job number, which indexes both AtlasSword and
		// sword_name_prop_table; the table has seven entries, so the result must be 0 to 6.
		int jobNum = (int)(PlayerManager.Instance.playerClass.GetElement()+1);
		SetEquip(jobNum,-1);
        // sword_name is set after SetEquip, so the new name takes effect the next time a sword
        // sprite name is rebuilt.
        sword_name = sword_name_prop_table[jobNum];
    }
	
	// Update is called once per frame
	private void Update ()
	{
		// 死亡
		if (is_dead) {
			// Death is checked before game over and before the cursor check, so the down animation
			// keeps playing in every case.
			animeDead();
			return;
		}
		
		// ゲームオーバ演出中は動かない
		if (_gameManager.IsGameOver()) {
			// While the game-over sequence runs, the figure stays on its current frame.
			return;
		}
		
		// 魔方陣が無い場合は何もしない
		if (spriteSquare == null) {
			// spriteSquare is null until Start's cursor creation completes.
			return;
		}
		
		// フェードイン（重なるので最初に）
		if (is_fadein) {
			// Fade-in outranks every other state because its spinning frames would be overwritten
			// by them.
			animeFadeIn();
			return;
		}
		
		// 斬撃モーション
		if (is_slash) {
			// The slash spin is checked before the PlayerManager lookups, so it needs no player
			// data.
			animeSlash();
			return;
		}
		
		// nullのエラーログ出てた
		if (PlayerManager.Instance == null) {
			return;
		}
		// 生存
		PlayerClass playerClass = PlayerManager.Instance.playerClass;
		
		if (playerClass == null) {
			return;
		}
		
		
		
		
		// Wakes the figure each frame while the player class forbids sleep.
		if (playerClass.DoNotSleep) {
			UnsetSleep();
		}

		// スキップボタンを押しているため、スキップアイコンが出ている場合は、ボタンが
		// 押されることによって、UpdateでスキップアイコンがOFFにならないよう制御します。
		if(_gameManager._uiController.IsSkipButtonPress()) {
			// Mirrors the skip button every frame, which keeps the icon on while the button is
			// held.
			SetSkipIcon();
		} else {
			UnsetSkipIcon();
		}

		// インビジブル
		if (playerClass.IsInvisible) {
			// Invisibility is applied before the animation chain, so the half-alpha tracks the
			// player state even during damage or attack motions.
			SetInvisible();
		} else {
			UnsetInvisible();
		}
		
		// From here on each active state returns, so the sweat check and facing update below run
		// only on plain frames.
		if (is_damage) {
			animeDamage();
			return;
		}
		
		// 攻撃演出中
		if (is_attack) {
			animeAttack();
			return;
		}
		
		// 眠っている
		if (is_sleep) {
			animeSleep();
			return;
		}
		
		// 読んでいる
		if (is_read) {
			animeRead();
			return;
		}
		
		// 飲んでいる
		if (is_drink) {
			animeDrink();
			return;
		}

		// スウィングしている
		if (is_swing) {
			animeSwing();
			return;
		}
		
		// ファアロー
		if (is_arrow) {
			animeArrow();
			return;
		}
		
		// ワープ
		if (is_warp) {
			animeWarp();
			return;
		}

		// スロー
		if (is_throw) {
			animeThrow();
			return;
		}
		
		// フォース取得中
		if (is_get) {
			animeGet();
			return;
		}

		// スリップ
		if (is_slip) {
			animeSlip();
			return;
		}

		// Sweat shows only when satiety is 0 and braveChainCount is 0; either being nonzero
		// removes it.
		if (playerClass.satiety == 0 && playerClass.braveChainCount == 0) {	// 空腹中は汗出てる
			SetSweat();
		} else {
			UnsetSweat();
		}

        // 向き変更
		if (false == playerDirection.Equals(setDirection)) {
			playerDirection = setDirection;
			
			switch (playerDirection) {
			case DIRECTION.NORTH:
				animName = name_prefix + "_move_TC_";
				break;
			case DIRECTION.SOUTH:
				animName = name_prefix + "_move_BC_";
				break;
			case DIRECTION.WEST:
				animName = name_prefix + "_move_ML_";
				shieldDepth = 12;
				swordDepth = 11;
				break;
			case DIRECTION.EAST:
				animName = name_prefix + "_move_MR_";
				shieldDepth = 11;
				swordDepth = 12;
				break;
			case DIRECTION.NORTHWEST:
				animName = name_prefix + "_move_TL_";
				shieldDepth = 12;
				swordDepth = 11;
				break;
			case DIRECTION.SOUTHWEST:
				animName = name_prefix + "_move_BL_";
				shieldDepth = 12;
				swordDepth = 11;
				break;
			case DIRECTION.NORTHEAST:
				animName = name_prefix + "_move_TR_";
				shieldDepth = 11;
				swordDepth = 12;
				break;
			case DIRECTION.SOUTHEAST:
				animName = name_prefix + "_move_BR_";
				shieldDepth = 11;
				swordDepth = 12;
				break;
			}
			// Jumps straight to frame 1 so a turn shows at once instead of waiting up to 0.4 s for
			// the walk timer.
			animNo = 0;
			_spritePlayer.spriteName = animName + (animNo + 1);
			// For example "player_move_ML_1" becomes sword_name + "_move_ML_1", keeping the sword
			// frame aligned with the body frame.
			_spriteSword.spriteName = animName.Replace(name_prefix, sword_name) + (animNo + 1);
			_spriteSword.depth = swordDepth;
			
		} else if (animStartTime + animDurationTime < Time.time) {
			animStartTime = Time.time;
			animNo ^= 1;
			_spritePlayer.spriteName = animName + (animNo + 1);
			
			_spriteSword.spriteName = animName.Replace(name_prefix, sword_name) + (animNo + 1);
			_spriteSword.depth = swordDepth;


		}
		
		
		// ヒットエフェクト
        if (is_make_hit && makeHitStartTime + makeHitDurationTime < Time.time) {
            makeHitEffect();
            is_make_hit = false;
        }
	}
	
    // キャラ向きをセットする
    public void SetDirection(DIRECTION dir)
    {
		// The auto-move button is re-evaluated only on an actual facing change, but companions are
		// re-aimed on every call.
		if (setDirection != dir) {
			CheckAutoMoveAvailable();	// 移動ボタン判定
		}
		setDirection = dir;
		
		for (int e = 0; e < 3; e++)
		{
			if (_enemyManager[e] != null){
				_enemyManager[e].SetDirection(dir);
			}
		}
    }

    // プレイヤー向きを取得する
    public DIRECTION GetDirection()
    {
		// Returns the drawn facing, which can lag the requested one or be NONE right after a
		// fade-in or slash.
		return playerDirection;
    }

    // 素振りアニメーション
    public void SetAttack(bool is_effect, bool suburi = false, int burst_count = 0)
    {
        // Restarting resets the frame counter and start time, so a new attack during an old one
        // begins again from frame 0.
        is_attack = true;
        is_suburi = suburi;
        attack_anime_counter = 0;
        attack_anime_start_time = Time.time;
        
        PlayerClass p = RogueLib.PlayerManager.Instance.playerClass;
		
        // 向きを合わせる
        for (int e = 0; e < 3; e++)
        {
			if (_enemyManager[e] != null){
				_enemyManager[e].SetDirection(p.direction);
			}
        }
		
        // エフェクト設定（剣のみ）
        if (is_effect && swordNo > 0) {
            makeAttackEffect();
        }

        // Default length is 15 frames, 0.5 s.
        attackAnimeCountMax = 15;
        // Each bursted slot below burst_count sets the length to interval × (slot + 1), and later
        // slots overwrite earlier ones. With interval 12 and slots 0 and 1 bursted, the length
        // ends at 24 frames (0.8 s). burst_count must not exceed the EquipFangs length.
        for(int i=0; i<burst_count; i++) {
            MonsterFang fang = UserData.Instance.EquipFangs[i];
            if(fang != null) {
                if(p.equippedFangs[i].bursted == true) {
                    attackAnimeCountMax = BurstAttackInterval * (i+1);
                    if(_enemyManager[i] != null) {
                        // The companion gets the same frame offset, so slot i attacks after
                        // interval × (i + 1) frames.
                        _enemyManager[i].SetAttack(false, BurstAttackInterval * (i+1), true);
                        // Copies the loop variable so each delayed callback keeps its own slot; a
                        // for-loop variable captured directly would be shared by every callback.
                        int no2 = i;
                        // Delay is 0.23 s plus the slot offset in seconds; for example slot 0 with
                        // interval 12 waits 0.23 + 12/30 = 0.63 s.
                        MonoSingleton<GameEffectCreator>.instance.Delay(
                            0.23f + ((i + 1) * (BurstAttackInterval / 30f)),
                            () => {
                                // The effect name is built from the slot index, so each slot uses
                                // its own effect asset.
                                MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot(string.Empty + (27 + no2) + "_EffectBurstAttack" + (no2 + 1), Vector3.one, (GameObject effect) => {
                                    // playerDirection is read when the delayed callback fires, not
                                    // when the attack starts; the effect sits 100 units along that
                                    // facing, with the y component's sign flipped.
                                    var pos = playerDirection.ToPos();
                                    effect.transform.localPosition = new Vector3(pos.x * 100.0f, -pos.y * 100.0f);
                                });
                            });
                    }
                }
            }
        }
    }
    
    // 素振りアニメーション
    private void animeAttack()
    {
        // Frames are drawn only while the counter indexes attackAnimeName; a burst-extended attack
        // holds the last frame and offset until attackAnimeCountMax.
        if (attack_anime_counter < attackAnimeName.Length) {
            string name;
            // Assigning the sprite only on a name change avoids re-setting it on frames that
            // repeat.
            if (!playerAttackAnimName.Equals(name_prefix + attackAnimeName[attack_anime_counter])) {
				
                playerAttackAnimName = name_prefix + attackAnimeName[attack_anime_counter];
	            name = name_prefix + attackAnimeName[attack_anime_counter];

	            // Frame names are authored for south; other facings swap the _BC_ code, and NONE
	            // matches no case so the south name is kept.
	            switch(playerDirection) {
		            case DIRECTION.NORTH:	name = name.Replace("_BC_", "_TC_");	break;
					case DIRECTION.SOUTH:	break;
					case DIRECTION.WEST:	name = name.Replace("_BC_", "_ML_");	break;
		            case DIRECTION.EAST:	name = name.Replace("_BC_", "_MR_");	break;
		            case DIRECTION.NORTHWEST:	name = name.Replace("_BC_", "_TL_");	break;
		            case DIRECTION.SOUTHWEST:	name = name.Replace("_BC_", "_BL_");	break;
		            case DIRECTION.NORTHEAST:	name = name.Replace("_BC_", "_TR_");	break;
		            case DIRECTION.SOUTHEAST:	name = name.Replace("_BC_", "_BR_");	break;
	            }

	            _spritePlayer.spriteName = name;
            
	            // The sword mirrors the body frame under the same name with sword_name as its
	            // prefix.
	            if (swordNo > 0) {
		            _spriteSword.spriteName = name.Replace(name_prefix, sword_name);
		            _spriteSword.depth = swordDepth;
	            }
            
            }
            
            Vector3 dist = new Vector3(0, 0, 0);
            // Lunge offset for this frame; for example a distance of 10 while facing northeast
            // moves the body to (10, 10), or (5, 5) for a practice swing.
            float val = attackAnimeDistance[attack_anime_counter];

            if (is_suburi) 
            {
                val = val * 0.5f;
            }

            // Diagonals apply the full distance on both axes rather than splitting it; NONE keeps
            // the body at the origin.
            switch (playerDirection)
            {
                case DIRECTION.NORTH:
                    dist = new Vector3(0, val, 0);
                    break;
                case DIRECTION.SOUTH:
                    dist = new Vector3(0, -val, 0);                    
                    break;
                case DIRECTION.WEST:
                    dist = new Vector3(-val ,0, 0);
                    break;
                case DIRECTION.EAST:
                    dist = new Vector3(val, 0, 0);
                    break;
                case DIRECTION.NORTHWEST:
                    dist = new Vector3(-val, val, 0);
                    break;
                case DIRECTION.SOUTHWEST:
                    dist = new Vector3(-val, -val, 0);
                    break;
                case DIRECTION.NORTHEAST:
                    dist = new Vector3(val, val, 0);
                    break;
                case DIRECTION.SOUTHEAST:
                    dist = new Vector3(val, -val, 0);
                    break;
            }
            _spritePlayer.transform.localPosition = dist;
        }

        // Recomputed from elapsed time after drawing; for example 0.25 s gives floor(0.25 × 30) =
        // 7.
        attack_anime_counter = Mathf.FloorToInt((Time.time - attack_anime_start_time) / anime_duration_time);
		// 終了判定
        if (attack_anime_counter >= attackAnimeCountMax)
        {
            _spritePlayer.spriteName = animName + (animNo + 1);
            
            if (swordNo > 0) {
				_spriteSword.spriteName = animName.Replace(name_prefix, sword_name) + (animNo + 1);
				_spriteSword.depth = swordDepth;
            }
            _spritePlayer.transform.localPosition = Vector3.zero;
            is_attack = false;
        }
    }

    // 斬撃エフェクトアニメーション
    private void makeAttackEffect()
    {
        // The effect is placed at local origin after parenting, so it is centred on the player at
        // double scale and turned to the drawn facing.
        Vector3 pos = new Vector3(0, 0, 0);
        GameObject prefab_eff =
            Instantiate(
                effectAttackPrefab,
                pos,
                Quaternion.identity)
            as GameObject;
        prefab_eff.transform.parent = this.transform;
        prefab_eff.transform.localPosition = pos;
        prefab_eff.transform.localScale = new Vector3(2, 2, 2);
        prefab_eff.GetComponent<EffectAttackManager>().SetDirection(playerDirection);
    }

    // ヒットエフェクトアニメーション
    private void makeHitEffect()
    {
        // The hit effect appears one step of 88 units away along the facing; with NONE it stays at
        // the centre.
        float kankaku = 88f;		// 攻撃エフェクトの出る間隔
        Vector3 pos = new Vector3(0, 0, 0);
		switch (playerDirection) {
		case DIRECTION.NORTH:	pos = new Vector3(0, kankaku, 0);					break;
		case DIRECTION.SOUTH:	pos = new Vector3(0, -kankaku, 0);					break;
		case DIRECTION.WEST:	pos = new Vector3(-kankaku, 0, 0);					break;
		case DIRECTION.EAST:	pos = new Vector3(kankaku, 0, 0);					break;
		case DIRECTION.NORTHWEST:	pos = new Vector3(-kankaku, kankaku, 0);		break;
		case DIRECTION.SOUTHWEST:	pos = new Vector3(-kankaku, -kankaku, 0);		break;
		case DIRECTION.NORTHEAST:	pos = new Vector3(kankaku, kankaku, 0);			break;
		case DIRECTION.SOUTHEAST:	pos = new Vector3(kankaku, -kankaku, 0);		break;
		}

        GameObject prefab_eff = (GameObject)Instantiate(effectHitPrefab, pos, Quaternion.identity)as GameObject;
        prefab_eff.transform.parent = this.transform;
        prefab_eff.transform.localPosition = pos;
        prefab_eff.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
    }
    
    
    // 剣と盾の装備表示を設定する（-1は変更なし）
	public void SetEquip(int sword, int shield)
	{
		// -1 for either argument leaves that item unchanged, and an unchanged number does nothing,
		// so repeated calls are cheap.
		if (sword > -1)
		{
			if (swordNo != sword)
			{
				swordNo = sword;
				
				// Any positive sword shows the overlay from AtlasSword; sword 8 also switches on
				// the aura, and 0 hides both the sword and the aura.
				if (swordNo > 0)
				{
					_spriteSword.gameObject.SetActive(true);
					_spriteSword.atlas = AtlasSword[swordNo];
					
					if (swordNo == 8) {
						effectSwordAura.SetActive(true);
					}
					
				} else {
					_spriteSword.gameObject.SetActive(false);
					effectSwordAura.SetActive(false);
				}
			}
		}

		if (shield > -1)
		{
			if (shieldNo != shield)
			{
				shieldNo = shield;
				
				// Shields above 1000 load their atlas prefab from Resources by number. Only the
				// most recently loaded one is cached in loadShieldNo, so switching back and forth
				// reloads it.
				if (shieldNo > 1000) {
					if (loadShieldNo != shieldNo) {
						loadSpecialShield = Resources.Load("Equip/EquipShield" + shieldNo + "Atlas") as GameObject;
						loadShieldNo = shieldNo;
					}
					
					_spriteShield.gameObject.SetActive(true);
					_spriteShield.atlas = loadSpecialShield.GetComponent<UIAtlas>();
				} else if (shieldNo > 0) {
					_spriteShield.gameObject.SetActive(true);
					_spriteShield.atlas = AtlasShield[shieldNo];
				} else {
					_spriteShield.gameObject.SetActive(false);
				}
			}
		}
	}
	
	// Sleepアニメーション
    private void animeSleep()
    {
        // Alternates the two sleep frames each tick and re-hides equipment each time.
        if (animStartTime + animDurationTime < Time.time) {
        	animStartTime = Time.time;
            animNo ^= 1;
            _spritePlayer.spriteName = "player_sleep_" + (animNo + 1);
            hiddenEquipment();
        }
    }
	
	// Sleepアニメーションセット
	public void SetSleep(float wait=0.0f)
	{
		// A positive wait defers the call through a coroutine that later re-enters with no wait;
		// calling again while asleep does nothing.
		if (wait > 0.0f)
		{
			StartCoroutine(startWaitSleep(wait));
			return;
		}

        if (!is_sleep) {
            _spritePlayer.spriteName = "player_sleep_" + (animNo + 1);
            is_sleep = true;
            hiddenEquipment();
        }
	}
	
	// Sleepアニメーションを終了する
	public void UnsetSleep()
	{
        // Restores the current walk frame and the sword; it is a no-op when not asleep, which lets
        // Update call it every frame.
        if (is_sleep) {
            _spritePlayer.spriteName = animName + (animNo + 1);
            is_sleep = false;
            showEquipment();
        }
	}
	
	private IEnumerator startWaitSleep(float wait)
	{
		yield return new WaitForSeconds(wait);
		SetSleep();
	}
	
	// ワープアニメーション
	private void animeWarp()
	{
        // Cycles through four facings once per animDurationTime (0.1 s after SetWarp); the counter
        // is pre-incremented, so the first tick shows MR. It never ends itself; EndWarp clears the
        // flag.
        if (animStartTime + animDurationTime < Time.time) {
        	animStartTime = Time.time;
            anime_warp_counter++;
            switch (anime_warp_counter % 4) {
            case 0:	_spritePlayer.spriteName = "player_move_BC_1";		break;
            case 1:	_spritePlayer.spriteName = "player_move_MR_1";		break;
            case 2:	_spritePlayer.spriteName = "player_move_TC_1";		break;
            case 3:	_spritePlayer.spriteName = "player_move_ML_1";		break;
        	}
        }
	}

    public bool IsWarp
    {
        get
        {
            // True from SetWarp until EndWarp accepts the end notice.
            return is_warp;
        }
    }

    public int WarpBeforeX
    {
        get
        {
            return warpBeforeX;
        }
    }

    public int WarpBeforeY
    {
        get
        {
            return warpBeforeY;
        }
    }
    /// <summary>
    /// Warp with -1 for both before-coordinates.
    /// </summary>
    public void SetWarpOut()
    {
        SetWarp(-1,-1);
    }

	// ワープアニメーションセット
	public void SetWarp(int x, int y)
	{
		// Records where the warp started so WarpBeforeX and WarpBeforeY can report it while the
		// warp runs.
		SoundManager.PlaySE("teleport");
        warpBeforeX = x;
        warpBeforeY = y;
        _spritePlayer.spriteName = "player_move_BC_" + (animNo + 1);
        is_warp = true;
        anime_warp_counter = 0;		// warp counter
        animStartTime = Time.time;
        animDurationTime = 0.1f;	// anime warp duration
        hiddenEquipment();
		// Arrow, cursor and auto-move button are hidden for the flight and brought back by
		// EndWarp, apart from the button.
		SetAutoMoveButton(false);	// ボタン非表示
		
		spriteDirectionArrow.gameObject.SetActive(false);
		spriteSquare.SetActive(false);
		// Tweens the whole player object from y 40 up to y 640, so the figure flies off the top
		// while spinning.
		gameObject.GetComponent<TweenPosition>().from = new Vector3(0, 40, 0);
		gameObject.GetComponent<TweenPosition>().to = new Vector3(0, 640, 0);
		gameObject.GetComponent<TweenPosition>().ResetToBeginning();
		gameObject.GetComponent<TweenPosition>().PlayForward();
		
		// Depth値調整
		saveDisp = _spritePlayer.depth;
		_spritePlayer.depth = 50;
	}
	
	// ワープアニメーション終了通知
	// WarpInAnimationManagerが呼ぶ
	public void EndWarp()
	{
		// フォース取得演出中はワープを終了しない
		if (is_get) return;
		// Walk timing and position are reset; y 40 matches the tween's start point.
		is_warp = false;
		animDurationTime = 0.4f;
		animStartTime = Time.time;
        animNo ^= 1;
		_spritePlayer.spriteName = animName + (animNo + 1);
		showEquipment();
		
		// 位置を戻す
		gameObject.transform.localPosition = new Vector3(0, 40, 0);
		
		spriteDirectionArrow.gameObject.SetActive(true);
		spriteSquare.SetActive(true);
		
		// Depth値を戻しておく
		_spritePlayer.depth = saveDisp;
	}
    
    // 読むアニメーション
    private void animeRead()
    {
        // Toggles the reading frames each 0.1 s tick and counts ticks.
        if (animStartTime + animDurationTime < Time.time) {
        	animStartTime = Time.time;
            animNo ^= 1;
            _spritePlayer.spriteName = "player_read_" + (animNo + 1);
            anime_read_counter++;
	    }
	    
        // 6回読む
        if (anime_read_counter > 5) {
            is_read = false;
            animDurationTime = 0.4f;
            animStartTime = Time.time;
            animNo ^= 1;
            _spritePlayer.spriteName = animName + (animNo + 1);
            showEquipment();
        }
    }

    // 読むアニメーションをセットする
    public void SetRead()
    {
		// Logs only under the "Dev" configuration condition.
		Configure.Condition("Dev", ()=>Debug.Log("SetRead"));
        _spritePlayer.spriteName = "player_read_" + (animNo + 1);
        is_read = true;
        // Short tick so the six-tick read finishes in about 0.6 s.
        animDurationTime = 0.1f;		// 読むアニメーション・イベント(0.25秒は遅すぎる説)
        animStartTime = Time.time;
        anime_read_counter = 0;
        
        // 本を読む時は装備を消す
        if (swordNo > 0) {
            _spriteSword.gameObject.SetActive(false);
        }
        if (shieldNo > 0) {
            _spriteShield.gameObject.SetActive(false);
        }
    }
    
    
    
    
    
    // 飲むアニメーション
    private void animeDrink()
    {
        // Same timing as reading: six 0.1 s ticks, then the walk frame and sword return.
        if (animStartTime + animDurationTime < Time.time) {
	        animStartTime = Time.time;
            animNo ^= 1;
            _spritePlayer.spriteName = "player_drink_" + (animNo + 1);
            anime_drink_counter++;
        }
        
        if (anime_drink_counter > 5) {
            is_drink = false;
            animDurationTime = 0.4f;
            animStartTime = Time.time;
            animNo ^= 1;
            _spritePlayer.spriteName = animName + (animNo + 1);
            showEquipment();
        }
    }

    // 飲むアニメーションをセットする
    public void SetDrink()
    {
        // Shows the first drink frame immediately instead of waiting for the first tick.
        _spritePlayer.spriteName = "player_drink_" + (animNo + 1);
		is_drink = true;
		animDurationTime = 0.1f;// 飲むモーション
		animStartTime = Time.time;
		anime_drink_counter = 0;
		hiddenEquipment();
    }
    
    

	// スウィングアニメーション
	private void animeSwing()
	{
        // swingAnimeName holds complete sprite names with no prefix added. The counter here is
        // always below the array length because SetSwing zeroes it and the previous call ended the
        // swing once it reached the length.
        if (!playerSwingAnimName.Equals(swingAnimeName[anime_swing_counter])) {
            playerSwingAnimName = swingAnimeName[anime_swing_counter];
            string name = swingAnimeName[anime_swing_counter];

            switch(playerDirection) {
                case DIRECTION.NORTH:	name = name.Replace("_BC_", "_TC_");	break;
				case DIRECTION.SOUTH:	break;
				case DIRECTION.WEST:	name = name.Replace("_BC_", "_ML_");	break;
                case DIRECTION.EAST:	name = name.Replace("_BC_", "_MR_");	break;
                case DIRECTION.NORTHWEST:	name = name.Replace("_BC_", "_TL_");	break;
                case DIRECTION.SOUTHWEST:	name = name.Replace("_BC_", "_BL_");	break;
                case DIRECTION.NORTHEAST:	name = name.Replace("_BC_", "_TR_");	break;
                case DIRECTION.SOUTHEAST:	name = name.Replace("_BC_", "_BR_");	break;
            }

            _spritePlayer.spriteName = name;
            
            // Resizes the widget to the new sprite, since swing frames need not share the walk
            // frame size.
            _spritePlayer.MakePixelPerfect();
        }
        
        // Frame index from elapsed time at 30 frames per second.
        anime_swing_counter = Mathf.FloorToInt((Time.time - anime_swing_start_time) / anime_duration_time);
        
        if (anime_swing_counter >= swingAnimeName.Length) {
            is_swing = false;
            animDurationTime = 0.4f;
            animStartTime = Time.time;
            animNo ^= 1;
            _spritePlayer.spriteName = animName + (animNo + 1);
            
			_spritePlayer.MakePixelPerfect();
            showEquipment();
        }
	}
	
	// スウィングアニメーションセット
	public void SetSwing()
	{
        // No sprite is set here; the next Update draws frame 0 if its name differs from the cached
        // one.
        is_swing = true;
        anime_swing_counter = 0;
        anime_swing_start_time = Time.time;
		hiddenEquipment();
	}
	
    // アニメーションしてるかどうかを通知する
    public bool IsAnimation()
    {
    	// Damage, sleep, slash, throw, slip, fade-in and death are not included in this check.
    	return (is_attack || is_read || is_drink || is_swing || is_warp || is_arrow || is_get);
    }
	
	
	
	// ダメージモーション
	private void animeDamage()
	{
        // Frames 0–4 show damage_1 and 5–14 show damage_2; frame 15 (0.5 s) ends the motion. The
        // dragon form uses a single damage sprite throughout.
        anime_damage_counter = Mathf.FloorToInt((Time.time - anime_damage_start_time) / anime_duration_time);
		
		// When monsterStatus is positive, the sprite is left untouched.
		if (monsterStatus > 0) {
			// 怪物
		} else {
            if (name_prefix.Contains("dragon")) {
                _spritePlayer.spriteName = name_prefix + "_damage";
            } else {
                if (anime_damage_counter < 5) {
                    _spritePlayer.spriteName = name_prefix + "_damage_1";
                } else {
                    _spritePlayer.spriteName = name_prefix + "_damage_2";
                }
            }
		}
		
        if (anime_damage_counter >= 15)
        {
            is_damage = false;
            _spritePlayer.spriteName = animName + (animNo + 1);
            showEquipment();
        }
	}
	
	// ダメージモーションセット
    public void SetDamage(int damage, bool is_critical=false)
    {
    	// Wraps a plain number into a DamageInfo so both overloads share one path.
    	SetDamage(new DamageInfo (damage, 1f, ELEMENT.TYPE.NONE, true, false, false, ""), is_critical);
    }

    public void SetDamage(DamageInfo damage, bool is_critical=false)
    {
		
    	// A negative number is a miss: only the Miss popup appears, with no damage motion or
    	// critical effect.
    	if (damage.Num < 0) {
    		// ダメージエフェクト
    		makeHitDamage(damage);

    	} else {
			// クリティカルであれば、クリティカルエフェクトを生成する。
			if(is_critical) {
				makeCriticalDamage();
			}
	
	        // Restarts the 15-frame damage motion from frame 0 even if one is already running.
	        is_damage = true;
	        anime_damage_counter = 0;
	        anime_damage_start_time = Time.time;
			
			if (monsterStatus > 0) {
				// 怪物
			} else {
                if (name_prefix.Contains("dragon")) {
                    _spritePlayer.spriteName = name_prefix + "_damage";
                } else {
                    _spritePlayer.spriteName = name_prefix + "_damage_1";
                }
                hiddenEquipment();
                if (damage.Num > -1) {
                    // ダメージエフェクト
                    makeHitDamage(damage);
                }
			}
		}
    }
    
    // 分かりにくいけど、エフェクトだけ出したい時もあるので、分けました
    public void SetDamegeMotion()
    {
		// Starts the motion without any popup; the damage sprite itself is set by animeDamage on
		// the next frame.
		is_damage = true;
		anime_damage_counter = 0;
		anime_damage_start_time = Time.time;
		hiddenEquipment();
    }
    
    // 混乱表示エフェクトセット
    public void SetConfuse()
    {
        // Guarded so repeated calls do not re-activate the effect.
        if (!is_confuse) {
            is_confuse = true;
            effectConfuse.gameObject.SetActive(true);
        }
    }

    // 混乱表示エフェクトを終了する
    public void UnsetConfuse()
    {
        if (is_confuse) {
            is_confuse = false;
            effectConfuse.gameObject.SetActive(false);
        }
    }
    
    // FadeInアニメーション
    private void animeFadeIn()
    {
        // Spins through four facings once per tick (0.04 s after SetFadeIn).
        if (animStartTime + animDurationTime < Time.time) {
        	animStartTime = Time.time;
            anime_fadein_counter++;
            switch (anime_fadein_counter % 4) {
            case 0:	_spritePlayer.spriteName = "player_move_BC_1";		break;
            case 1:	_spritePlayer.spriteName = "player_move_MR_1";		break;
            case 2:	_spritePlayer.spriteName = "player_move_TC_1";		break;
            case 3:	_spritePlayer.spriteName = "player_move_ML_1";		break;
            }
        }
        
        // Ends after 15 ticks, about 0.6 s at 0.04 s per tick, then shows equipment and the cursor
        // again.
        if (anime_fadein_counter >= 15) {
            is_fadein = false;
            showEquipment();
            _spritePlayer.spriteName = animName + animNo;
            animDurationTime = 0.4f;
            
            spriteSquare.SetActive(true);
        }
    }
    
    public void SetFadeIn()
    {
        // Fade-in always restarts from the south walk name and replays the alpha tween from its
        // start.
        animName = "player_move_BC_";
		_spritePlayer.spriteName = "player_move_BC_" + (animNo + 1);
        
		is_fadein = true;
		anime_fadein_counter = 0;
		animStartTime = Time.time;
		animDurationTime = 0.04f;
		hiddenEquipment();
		
		_spritePlayer.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
		_spritePlayer.gameObject.GetComponent<TweenAlpha>().PlayForward();
		
		// NONE makes Update rebuild the walk name from setDirection once the fade finishes.
		playerDirection = DIRECTION.NONE;		//フロア移動したら向きリセット
		
		// フロア移動時
		SoundManager.PlaySE("dungeonIn");
    }
    
	public void SetCutIn()
	{
		// Skips the spinning fade: clears the flag, shows the south frame, runs the alpha tween
		// almost instantly and shows the cursor.
		is_fadein = false;
		animName = "player_move_BC_";
		_spritePlayer.spriteName = "player_move_BC_" + (animNo + 1);
		_spritePlayer.gameObject.GetComponent<TweenAlpha>().duration = 0.01f;
		_spritePlayer.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
		_spritePlayer.gameObject.GetComponent<TweenAlpha>().PlayForward();
		
		spriteSquare.SetActive(true);
	}
	

    // ダメージ演出（エフェクト表示）
    private void makeHitDamage(DamageInfo damage)
    {
	    // Both popups start at the template effectDamage's local position; the Miss variant raises
	    // its Sprite0 depth to 50 so it draws above the figure.
	    if(damage.Num < 0) {
	        Vector3 pos = effectDamage.transform.localPosition;
	        GameObject prefab_eff = (GameObject)Instantiate(
                effectDamageMiss,
                pos,
                Quaternion.identity)as GameObject;
            prefab_eff.transform.parent = transform;
            prefab_eff.transform.localPosition = pos;
            prefab_eff.transform.localScale = new Vector3(1, 1, 1);
            prefab_eff.transform.FindChild("Sprite0").GetComponent<UIWidget>().depth = 50;
    	} else {
	        Vector3 pos = effectDamage.transform.localPosition;
	        GameObject prefab_eff = (GameObject)Instantiate(
                effectDamage,
                pos,
                Quaternion.identity)as GameObject;
            prefab_eff.transform.parent = transform;
            prefab_eff.transform.localPosition = pos;
            prefab_eff.transform.localScale = new Vector3(1, 1, 1);
            // The number popup chooses its clip by priority: attribute amplification ("Amplified",
            // plus flashing) over element amplification ("Good") over "Normal".
            prefab_eff.GetComponent<DispNumber>().SetNumber(damage.Num);

            string attackAnim = "Normal";
            if (damage.IsAmplifiedByAttribute) {
                attackAnim = "Amplified";
                prefab_eff.GetComponent<DispNumber>().EnableFlash = true;
            }
            else if (damage.IsAmplifiedByElement) {
                attackAnim = "Good";
            }
            prefab_eff.GetComponent<Animation>().Play("AnimationDamageNumber" + attackAnim);

            // Colours come in a pair from the damage element, passed as the two SetColor
            // arguments.
            var fontColors = DfangUtil.GetElementFontColors(damage.Element);
            prefab_eff.GetComponent<DispNumber>().SetColor(fontColors[0], fontColors[1]);

            // Floats the popup 40 units up over 0.2 s.
            TweenPosition.Begin(prefab_eff, 0.2f, pos + new Vector3(0, 40));
	    }
	}

    // クリティカルダメージ演出（エフェクト表示）
    private void makeCriticalDamage()
    {
        Vector3 pos    = Vector3.zero;
        GameObject prefab_eff = (GameObject)Instantiate(
            effectCriticalDamage,
            pos,
            Quaternion.identity)as GameObject;
        prefab_eff.transform.parent = transform;
        prefab_eff.transform.localPosition = pos;
        prefab_eff.transform.localScale = new Vector3(1, 1, 1);
	}
    
    // プレイヤードラゴン形態セット
	public void SetDragon()
	{
		// Switching the prefix changes every later body and sword name, and the walk name is
		// rebuilt at once for the current facing.
		name_prefix = "player_dragon";

		switch (playerDirection) {
			case DIRECTION.NORTH:	animName = name_prefix + "_move_TC_";	break;
			case DIRECTION.SOUTH:	animName = name_prefix + "_move_BC_";	break;
			case DIRECTION.WEST:	animName = name_prefix + "_move_ML_";	shieldDepth = 12;	swordDepth = 11;	break;
			case DIRECTION.EAST:	animName = name_prefix + "_move_MR_";	shieldDepth = 11;	swordDepth = 12;	break;
			case DIRECTION.NORTHWEST:	animName = name_prefix + "_move_TL_";	shieldDepth = 12;	swordDepth = 11;	break;
			case DIRECTION.SOUTHWEST:	animName = name_prefix + "_move_BL_";	shieldDepth = 12;	swordDepth = 11;	break;
			case DIRECTION.NORTHEAST:	animName = name_prefix + "_move_TR_";	shieldDepth = 11;	swordDepth = 12;	break;
			case DIRECTION.SOUTHEAST:	animName = name_prefix + "_move_BR_";	shieldDepth = 11;	swordDepth = 12;	break;
		}

        _spritePlayer.spriteName = animName + (animNo + 1);
        
        // Equipment is hidden, and showEquipment refuses to show it while the prefix contains
        // "dragon".
        hiddenEquipment();
        makeDragonChangeEffect();
    }

    // プレイヤー人間形態セット
	public void SetHuman()
	{
		// Restores the human prefix and rebuilds the walk name, then shows equipment now that the
		// dragon check passes.
		name_prefix = "player";
		
		switch (playerDirection) {
			case DIRECTION.NORTH:	animName = name_prefix + "_move_TC_";	break;
			case DIRECTION.SOUTH:	animName = name_prefix + "_move_BC_";	break;
			case DIRECTION.WEST:	animName = name_prefix + "_move_ML_";	shieldDepth = 12;	swordDepth = 11;		break;
			case DIRECTION.EAST:	animName = name_prefix + "_move_MR_";	shieldDepth = 11;	swordDepth = 12;		break;
			case DIRECTION.NORTHWEST:	animName = name_prefix + "_move_TL_";	shieldDepth = 12;	swordDepth = 11;	break;
			case DIRECTION.SOUTHWEST:	animName = name_prefix + "_move_BL_";	shieldDepth = 12;	swordDepth = 11;	break;
			case DIRECTION.NORTHEAST:	animName = name_prefix + "_move_TR_";	shieldDepth = 11;	swordDepth = 12;	break;
			case DIRECTION.SOUTHEAST:	animName = name_prefix + "_move_BR_";	shieldDepth = 11;	swordDepth = 12;	break;
		}
		
        _spritePlayer.spriteName = animName + (animNo + 1);
        
        makeDragonChangeEffect();
        showEquipment();
    }

    // ドラゴン化演出（エフェクト表示）
    private void makeDragonChangeEffect()
    {
        Vector3 pos    = new Vector3(0, 0, 0);
        GameObject prefab_eff =
            (GameObject)
            Instantiate(
                effectDragonChangePrefab,
                pos,
                Quaternion.identity)
            as GameObject;
        prefab_eff.transform.parent = transform;
        prefab_eff.transform.localPosition = pos;
        // The transformation effect is centred on the player at triple scale.
        prefab_eff.transform.localScale = new Vector3(3, 3, 3);
    }
    
    // 剣オーラ表示演出
    public void SetSwordAura()
    {
    	// Toggles the aura independently of SetEquip.
    	if (effectSwordAura.activeSelf) {
    		effectSwordAura.SetActive(false);
    	} else {
    		effectSwordAura.SetActive(true);
    	}
    }
    
    // ファアローアニメーション
    private void animeArrow()
    {
        // Same scheme as the swing: full names from arrowAnimeName, rotated from _BC_, with the
        // counter kept in range by the end check below.
        if (!playerArrowAnimName.Equals(arrowAnimeName[anime_arrow_counter])) {
            playerArrowAnimName = arrowAnimeName[anime_arrow_counter];
            string name = arrowAnimeName[anime_arrow_counter];

            switch (playerDirection)
            {
                case DIRECTION.NORTH:	name = name.Replace("_BC_", "_TC_");	break;
				case DIRECTION.SOUTH:	break;
				case DIRECTION.WEST:	name = name.Replace("_BC_", "_ML_");	break;
                case DIRECTION.EAST:	name = name.Replace("_BC_", "_MR_");	break;
                case DIRECTION.NORTHWEST:	name = name.Replace("_BC_", "_TL_");	break;
                case DIRECTION.SOUTHWEST:	name = name.Replace("_BC_", "_BL_");	break;
                case DIRECTION.NORTHEAST:	name = name.Replace("_BC_", "_TR_");	break;
                case DIRECTION.SOUTHEAST:	name = name.Replace("_BC_", "_BR_");	break;
            }

            _spritePlayer.spriteName = name;
            
            _spritePlayer.MakePixelPerfect();
        }
        
        anime_arrow_counter = Mathf.FloorToInt((Time.time - anime_arrow_start_time) / anime_duration_time);
        
        if (anime_arrow_counter >= arrowAnimeName.Length) {
            is_arrow = false;
            animDurationTime = 0.4f;
            animStartTime = Time.time;
            animNo ^= 1;
            _spritePlayer.spriteName = animName + (animNo + 1);
            
            _spritePlayer.MakePixelPerfect();
            showEquipment();
        }
	}

    // ファアローアニメーションセット
    public void SetArrow()
    {
        // The first frame is drawn by the next Update.
        is_arrow = true;
        anime_arrow_counter = 0;
        anime_arrow_start_time = Time.time;
        hiddenEquipment();
    }

    private void hiddenEquipment()
    {
        // Only equipped items are touched, so an empty slot's sprite is left as it is.
        if (swordNo > 0) {
            _spriteSword.gameObject.SetActive(false);
        }
        if (shieldNo > 0) {
            _spriteShield.gameObject.SetActive(false);
        }
    }

	private void showEquipment()
    {
		// Equipment stays hidden while in dragon form or while monsterStatus is positive.
		if (name_prefix.Contains("dragon")) return;
		if (monsterStatus > 0) return;
		
        if (swordNo > 0) {
            // Rebuilds the sword frame from the current walk name before showing it, since the
            // hidden sprite may still hold an action frame.
            _spriteSword.spriteName = animName.Replace(name_prefix, sword_name) + (animNo + 1);
            _spriteSword.depth = swordDepth;
			
            _spriteSword.gameObject.SetActive(true);
        }
    }


    // フォース取得演出中アニメーション
    private void animeGet()
    {
        // The fang-get indicator is switched on at the first tick.
        if (animStartTime + animDurationTime < Time.time) {
        	spriteFangGet.SetActive(true);
            animStartTime = Time.time;
            // animNo rises to 1 and is clamped there, so after the first tick the pose holds on
            // frame 2.
            animNo++;
            if (animNo > 1) {
            	animNo = 1;
            }
            _spritePlayer.spriteName = "player_fangget_" + (animNo + 1);
            anime_get_counter++;
        }
        // Ends after more than 25 × 12 = 300 ticks; at the 0.1 s tick set by SetGet that is about
        // 30 s, unless EndWarp-style external calls intervene.
        if (anime_get_counter > 25*12) {
            spriteFangGet.SetActive(false);
            is_get = false;
            animDurationTime = 0.4f;
            animStartTime = Time.time;
            // Resets animNo to 0 because the clamp above left it at 1.
            animNo = 0;
            _spritePlayer.spriteName = animName + (animNo + 1);
            showEquipment();
        }
    }
    
    // フォース取得演出セット
    public void SetGet(string chipname)
    {
        // Shows the obtained chip on the child sprite named "Sprite(Fang)".
        transform.FindChild("Sprite(Fang)").gameObject.GetComponent<UISprite>().spriteName = chipname;
        animNo = 0;
        _spritePlayer.spriteName = "player_fangget_" + (animNo + 1);
        is_get = true;
        animDurationTime = 0.1f;
        animStartTime = Time.time;
        anime_get_counter = 0;
		hiddenEquipment();
        iconManager.gameObject.SetActive(false);
        UnsetSweat();
        spriteSquare.SetActive(false);
    }

    // 汗を開始する
    public void SetSweat()
    {
        // Not started during retirement; the guard plays the pinch sound once per onset rather
        // than every frame.
        if (!MonoSingleton<GameManager>.instance.isRetired && !is_sweat) {
            is_sweat = true;
            effectSweat.gameObject.SetActive(true);
            SoundManager.PlaySE("pinch");
        }
    }

    // 汗を終了する
    public void UnsetSweat()
    {
        // Stops the pinch sound only when sweat was active.
        if (is_sweat) {
            is_sweat = false;
            effectSweat.gameObject.SetActive(false);
            SoundManager.StopSE("pinch");
        }
    }

    // モンスター読み込み
    private void loadMonster(int fang_no)
    {
        // A configuration switch skips loading entirely.
        if (Configure.GetBool("enemyNullSkip")) return;	// 特殊
        MonsterFang fang = UserData.Instance.EquipFangs[fang_no];
        if (fang == null) return;	// 持ってないフォースはreturn

        int enemyNo = fang.EnemyNo;
        // Keeps the existing companion when the slot already holds the same enemy number.
        if (_enemyManager[fang_no] != null && _enemyManager[fang_no]._enemyNo == enemyNo) {
            return;
        }

        // The fang's enemy number indexes the game manager's prefab list.
        enemyPrefab = _gameManager._enemyPrefab[enemyNo];

        Vector3 pos = new Vector3(0, -40, 0);
        GameObject prefab_eff =
            (GameObject)
            Instantiate(
                enemyPrefab,
                pos,
                Quaternion.identity)
            as GameObject;
        prefab_eff.transform.parent = gameObject.transform;
        prefab_eff.transform.localPosition = pos;
        prefab_eff.transform.localScale = new Vector3(1, 1, 1);
        // The tween target is set to the spawn point so the companion rests 40 units below the
        // player.
        prefab_eff.GetComponent<TweenPosition>().to = pos;
        _enemyManager[fang_no] = prefab_eff.GetComponent<EnemyManager>();
        // Companions draw 10 depth units above the player sprite and start fully transparent.
        _enemyManager[fang_no].SetPriority(_spritePlayer.depth + 10);
        _enemyManager[fang_no]._spriteEnemy.alpha = 0f;

        // Hides the companion's own cursor child.
        prefab_eff.transform.FindChild ("Sprite(Cursor)(Clone)").gameObject.SetActive (false);
        

    }
    public void SetArrowDirection(int target_no)
    {
        // Accepts the DIRECTION value as an int; rotations step 45° per direction starting with
        // NORTH at 0°. Values outside the eight directions leave the rotation unchanged but still
        // replay the fade.
        int target = target_no;
        
		switch (target)
		{
		case (int)DIRECTION.NORTH:		spriteDirectionArrow.transform.rotation = Quaternion.Euler(0,0,0);		break;
		case (int)DIRECTION.NORTHEAST:	spriteDirectionArrow.transform.rotation = Quaternion.Euler(0,0,45);		break;
		case (int)DIRECTION.EAST:		spriteDirectionArrow.transform.rotation = Quaternion.Euler(0,0,90);		break;
		case (int)DIRECTION.SOUTHEAST:	spriteDirectionArrow.transform.rotation = Quaternion.Euler(0,0,135);	break;
		case (int)DIRECTION.SOUTH:		spriteDirectionArrow.transform.rotation = Quaternion.Euler(0,0,180);	break;
		case (int)DIRECTION.SOUTHWEST:	spriteDirectionArrow.transform.rotation = Quaternion.Euler(0,0,225);	break;
		case (int)DIRECTION.WEST:		spriteDirectionArrow.transform.rotation = Quaternion.Euler(0,0,270);	break;
		case (int)DIRECTION.NORTHWEST:	spriteDirectionArrow.transform.rotation = Quaternion.Euler(0,0,315);	break;
		}
		// Restarts the arrow's fade each call so it reappears even when the angle is the same.
		spriteDirectionArrow.gameObject.GetComponent<TweenAlpha> ().ResetToBeginning ();
		spriteDirectionArrow.gameObject.GetComponent<TweenAlpha> ().PlayForward ();
	
    }
    
    // 投げアニメーションセット
    public void SetThrow()
    {
        // A throw reuses the attack frames without a lunge offset or sword, and it ends after
        // attackAnimeName.Length frames.
        is_throw = true;
        throw_anime_counter = 0;
        throw_anime_start_time = Time.time;
        hiddenEquipment();
    }
    
	// 投げアニメーション
	private void animeThrow()
	{
        // The counter stays in range here for the same reason as in animeSwing: the end check
        // below runs before the next call.
        if (!playerThrowAnimName.Equals(name_prefix + attackAnimeName[throw_anime_counter])) {
            playerThrowAnimName = name_prefix + attackAnimeName[throw_anime_counter];
            string name = name_prefix + attackAnimeName[throw_anime_counter];

            switch (playerDirection)
            {
                case DIRECTION.NORTH:	name = name.Replace("_BC_", "_TC_");	break;
				case DIRECTION.SOUTH:	break;
				case DIRECTION.WEST:	name = name.Replace("_BC_", "_ML_");	break;
                case DIRECTION.EAST:	name = name.Replace("_BC_", "_MR_");	break;
                case DIRECTION.NORTHWEST:	name = name.Replace("_BC_", "_TL_");	break;
                case DIRECTION.SOUTHWEST:	name = name.Replace("_BC_", "_BL_");	break;
                case DIRECTION.NORTHEAST:	name = name.Replace("_BC_", "_TR_");	break;
                case DIRECTION.SOUTHEAST:	name = name.Replace("_BC_", "_BR_");	break;
            }

            _spritePlayer.spriteName = name;
        }
        
        throw_anime_counter = Mathf.FloorToInt((Time.time - throw_anime_start_time) / anime_duration_time);
        
        
        if (throw_anime_counter >= attackAnimeName.Length) {
            is_throw = false;
            _spritePlayer.spriteName = animName + (animNo + 1);
            animDurationTime = 0.4f;
            showEquipment();
        }
	}

    // スキップアイコンのセットを行います。
    public void SetSkipIcon()
    {
        // Guarded so the per-frame call from Update does nothing while the icon is already on.
        if(!is_skip_icon) {
            is_skip_icon = true;
            spriteSkipIcon.gameObject.SetActive(true);
        }
    }

    // スキップアイコンの解除を行います。
    public void UnsetSkipIcon()
    {
        if(is_skip_icon) {
            is_skip_icon = false;
            spriteSkipIcon.gameObject.SetActive(false);
            // The skip sound is stopped whenever the icon goes away.
            SoundManager.StopSE("skip");
        }
    }
    
	// 死亡中アニメーション
    private void animeDead()
    {
		// Once the second down frame is showing, nothing more changes; before that, the switch
		// waits animDurationTime (0.5 s from SetDead).
		if (_spritePlayer.spriteName.Contains("down_2")) {
			
		} else {
			if (animStartTime + animDurationTime < Time.time) {
				animStartTime = Time.time;
				_spritePlayer.spriteName = "player_down_2";
			}
		}
    }

    // 死亡演出セット
    public void SetDead()
    {
		// Clearing monsterStatus lets the down frames use the player sprite, and companions are
		// hidden for the death.
		monsterStatus = 0;
		_spritePlayer.gameObject.SetActive (true);

		for (int e = 0; e < 3; e++)
		{
			if (_enemyManager[e] != null){
				_enemyManager[e].gameObject.SetActive(false);
			}
		}

        _spritePlayer.spriteName = "player_down_1";
        is_dead = true;
        animDurationTime = 0.5f;
        animStartTime = Time.time;
        hiddenEquipment();
        
        // スキップとか消しましょう
        UnsetSkipIcon();
        UnsetSweat();
		
		// Stops the pinch sound even when UnsetSweat had nothing to do because sweat was off.
		SoundManager.StopSE ("pinch");
    }
    
	// スリップ演出アニメーション
    public void animeSlip()
    {
        // Shows down_1 for 0.2 s, then down_2 until 1 s has passed. Because animStartTime is then
        // over a second old, Update's walk branch puts back a walk frame on the next plain frame.
        if (animStartTime + 1.0f < Time.time) {		// 1秒以上で終了
            is_slip = false;
            showEquipment();
        } else if (animStartTime + 0.2f < Time.time) {
            _spritePlayer.spriteName = "player_down_2";
        }
    }

    // スリップ演出セット
    public void SetSlip()
    {
        is_slip = true;
        _spritePlayer.spriteName = "player_down_1";
        animDurationTime = 0.3f;
        animStartTime = Time.time;
        hiddenEquipment();
       	
    }

    // 死亡演出解除
    public void UnsetDead()
    {	
		// Reactivates companions and returns to the walk frame at the normal 0.4 s pace.
		is_dead = false;
		
		for (int e = 0; e < 3; e++)
		{
			if (_enemyManager[e] != null){
				_enemyManager[e].gameObject.SetActive(true);
			}
		}


        _spritePlayer.spriteName = animName + (animNo + 1);
        animDurationTime = 0.4f;
        showEquipment();
    }
    
    public void SetNanameLock(bool enable)
    {
    	objNanameArrow.SetActive(enable);
    }
    
    // ドラン攻撃モード演出
    // ドラン専用ボタンも制御
    public void SetChangeDirectionMode(bool enable)
    {
    	// Entering the mode shows only the attack button and hides the arrow and auto-move
    	// buttons; leaving it re-evaluates auto-move availability.
    	objChangeDirArrow.SetActive(enable);
    	
    	if (enable) {
			buttonArrowOnDran.SetActive(false);
			buttonAttackOnDran.SetActive(true);
			buttonAutoMove.SetActive(false);
    	} else {
    	
    		// 移動ボタン判定
    		CheckAutoMoveAvailable();
    	}
    }
    
    // ドラン専用ボタン表示アイコン更新
    // 攻撃かスキップのみ
    public void SetDranButton(bool is_attack)
    {
    	// The shared button sprite is switched between the attack and skip icons.
    	GameObject spriteButton = objChangeDirArrow.transform.FindChild("Sprite(Button)").gameObject;
    	
    	if (is_attack) {
			spriteButton.GetComponent<UISprite>().spriteName = "button_attack";
    	} else {
			spriteButton.GetComponent<UISprite>().spriteName = "button_skip";
    	}
    }

    // 自動移動ボタンの表示有無
    public void SetAutoMoveButton(bool enable)
    {
    	buttonAutoMove.SetActive(enable);
    }
    
    // 適合判定をする
    public bool CheckAutoMoveAvailable()
    {
    	// Availability comes from the AisleAutoMoveManager on the button itself, and the button is
    	// shown or hidden to match.
    	bool enable = buttonAutoMove.GetComponent<AisleAutoMoveManager>().CheckMoveAvailable();
		SetAutoMoveButton(enable);
		return enable;
    }
    
    // フォース攻撃モーション
    public void SetActiveMonster()
    {
        // ボタン名の末尾がフォース番号
        string name = UIButton.current.name;
        // The last character of the pressed button's name is read as the slot digit; for example a
        // name ending in "2" gives slot 2. A non-digit makes int.Parse throw.
        int fang_no = int.Parse(name.Substring(name.Length - 1, 1));

        OnActiveSkill(fang_no);
    }
    
    // アクティブスキル
    public void OnActiveSkill(int fang_no)
    {
        PLAYER.FANG[] fangs = PlayerManager.Instance.playerClass.equippedFangs;
        // fang_no is 1-based here, so slot 1 checks equippedFangs[0].
        if (fangs[fang_no - 1] != null) {
            _gameManager.OpenActiveSkillWindow(fang_no);
        }
    }

    // フォース攻撃
    public void SetFangAttack(int fang_no=-1)
    {
        // -1 takes the slot from the game manager; the value is then used directly as an index
        // into _enemyManager.
        if (fang_no == -1) {
            fang_no = _gameManager.useSkillFangNo;
        }

        if (_enemyManager != null && _enemyManager[fang_no] != null) {
            PlayerClass p = RogueLib.PlayerManager.Instance.playerClass;
            _enemyManager[fang_no].SetDirection(p.direction);
            _enemyManager[fang_no].SetAttack(false, 0, true);
        }
    }

    // インビジブル通知
    public void SetInvisible()        
    {
		if (is_invisible == false) {
			is_invisible = true;
			
			// Half alpha marks invisibility; the flag keeps the per-frame calls from Update
			// idempotent.
			_spritePlayer.alpha = 0.5f;
		}
	}

    // インビジブル解除通知
    public void UnsetInvisible()        
    {
	
		if (is_invisible == true) {
			is_invisible = false;
			
			_spritePlayer.alpha = 1.0f;
		}
	}

	public void UpdateStatusIcon(Newtonsoft.Json.Linq.JObject json=null)
	{
		// Passes the JSON status through when given, otherwise lets the icon manager refresh on
		// its own.
		if (iconManager != null) {
			if (json != null) {
				iconManager.UpdateStatusIcon (json);
			} else {
				iconManager.UpdateStatusIcon ();
			}
		}
	}

	public void SetBrave(bool val)
	{
		// The in or out animation plays only on a real change, so repeated calls with the same
		// value do nothing.
		bool prev = isShowSquare;
		isShowSquare = val;

		if (prev != isShowSquare)
		{
			if (isShowSquare)
			{
				spriteSquare.GetComponent<Animation>().Play("Animation(PlayerCursorBraveIn)");
			}
			else
			{
				spriteSquare.GetComponent<Animation>().Play("Animation(PlayerCursorBraveOut)");
			}
		}
	}
	
	public void AttackSquarePlayer()
	{
		// The attack flash on the cursor plays only for the samurai class.
		if (PlayerManager.Instance.isSamurai() == true) {
			spriteSquare.GetComponent<Animation>().Play("Animation(PlayerCursorBraveAttack)");
		}
	}
	
	public void SkillSquarePlayer()
	{
		spriteSquare.GetComponent<Animation>().Play("Animation(PlayerCursorBraveSkill)");
	}
	
	public void ZoneSoulSquarePlayer()
	{
		spriteSquare.GetComponent<Animation>().Play("Animation(PlayerCursorZoneSoul)");
	}

    private void animeSlash()
    {
        // Each of the eight attack frames is held for two 1/30 s counts; for example counter 5
        // gives 5 / 2 = 2, the TL frame. The spin runs TR, TC, TL, ML, BL, BC, BR, MR.
        anime_slash_counter = Mathf.FloorToInt((Time.time - anime_slash_start_time) / anime_duration_time);
        switch (anime_slash_counter / 2)
        {
            case 0: _spritePlayer.spriteName = "player_attack_TR_2"; break;
	        case 1:	_spritePlayer.spriteName = "player_attack_TC_2"; break;
	        case 2:	_spritePlayer.spriteName = "player_attack_TL_2"; break;
	        case 3:	_spritePlayer.spriteName = "player_attack_ML_2"; break;
	        case 4:	_spritePlayer.spriteName = "player_attack_BL_2"; break;
	        case 5:	_spritePlayer.spriteName = "player_attack_BC_2"; break;
	        case 6:	_spritePlayer.spriteName = "player_attack_BR_2"; break;
	        case 7:	_spritePlayer.spriteName = "player_attack_MR_2"; break;
            default:
                break;
        }

        // The sword follows each spin frame by prefix replacement.
        _spriteSword.spriteName = _spritePlayer.spriteName.Replace (name_prefix, sword_name);
        _spriteSword.depth = swordDepth;
        
        // Ends once the counter passes 15, about 0.53 s; later counts fall to the default case and
        // hold MR.
        if (anime_slash_counter > 15) {
            is_slash = false;
            _spritePlayer.spriteName = animName + animNo;
            _spriteSword.spriteName = _spritePlayer.spriteName.Replace(name_prefix, sword_name);
            _spriteSword.depth = swordDepth;
            
            animDurationTime = 0.4f;
        }
    }

    public void SetSlash()
    {
        // Starts on the TR frame, and setting playerDirection to NONE makes Update rebuild the
        // walk name once the spin ends.
        animName = "player_attack_BC_";
        _spritePlayer.spriteName = "player_attack_TR_2";
        _spriteSword.spriteName = _spritePlayer.spriteName.Replace (name_prefix, sword_name);
        _spriteSword.depth = swordDepth;
        is_slash = true;
        anime_slash_counter = 0;
        anime_slash_start_time = Time.time;
        animStartTime = Time.time;
        animDurationTime = 0.03f;
        playerDirection = DIRECTION.NONE;
    }

	// エネミーフォース読み込み
	public void loadFangMonster()
	{
		// Every slot is cleared before loading, so loadMonster's same-enemy check never keeps an
		// old companion here and each equipped fang is instantiated fresh.
		activeFangNo = 1;
		
		for (var i=0; i<3; i++) {
			_enemyManager[i] = null;
			loadMonster(i);
			
			if (_enemyManager[i] != null) {
				_enemyManager[i].gameObject.SetActive(true);
				// Loaded companions are activated but kept transparent.
				_enemyManager[i]._spriteEnemy.alpha = 0f;
			}
		}
	}

    private int anime_warp_counter = 0;
    private int anime_fadein_counter = 0;
    /// <summary>
    /// Set to 1 whenever companions are reloaded.
    /// </summary>
    public int activeFangNo = -1;
    private int anime_read_counter = 0;
    private int anime_drink_counter = 0;
    private int anime_get_counter = 0;
    /// <summary>
    /// Full sprite names for the swing frames, with no prefix added at runtime.
    /// </summary>
    public string[] swingAnimeName = new string[15];
    private string playerSwingAnimName = string.Empty;
    private int anime_swing_counter = 0;
    private float anime_swing_start_time = 0.0f;
    /// <summary>
    /// Full sprite names for the arrow frames, used the same way as the swing list.
    /// </summary>
    public string[] arrowAnimeName = new string[15];
    private string playerArrowAnimName = string.Empty;
    private int anime_arrow_counter = 0;
    private float anime_arrow_start_time = 0;
    private  bool is_damage = false;
    private int anime_damage_counter = 0;
    private float anime_damage_start_time = 0.0f;
    private bool is_warp = false;
    private bool is_sleep = false;
    private bool is_read = false;
    private bool is_drink = false;
    private bool is_get = false;
    private bool is_swing = false;
    private bool is_arrow = false;
    /// <summary>
    /// Starts true, so Update runs the fade-in branch first until it finishes or SetCutIn clears
    /// it.
    /// </summary>
    public bool is_fadein = true;
    private bool is_dead = false;
    private int monsterStatus = 0;
    private bool is_sweat = false;
    private GameObject enemyPrefab;
    private bool is_slash = false;
    private int anime_slash_counter = 0;
    private float anime_slash_start_time = 0.0f;
    public UISprite spriteDirectionArrow;
    public UISprite spriteDirectionCursor;
    public UISprite spriteSkipIcon;
    private bool is_skip_icon = false;		// スキップアイコン
    private bool is_throw = false;
    private int throw_anime_counter = 0;
    private float throw_anime_start_time = 0.0f;
    private string playerThrowAnimName = string.Empty;
    public GameObject _loadEventItem;
    /// <summary>
    /// -1 matches no shield, so the first special shield always loads.
    /// </summary>
    private int loadShieldNo = -1;
    private GameObject loadSpecialShield;
    private bool is_slip = false;
    public GameObject objNanameArrow;
    public GameObject objChangeDirArrow;
    private GameObject buttonAttackOnDran;
    private GameObject buttonArrowOnDran;
    public GameObject buttonAutoMove;
    private StatusIconManager iconManager;
    public GameObject spriteSquare;
    /// <summary>
    /// Body depth saved by SetWarp and restored by EndWarp.
    /// </summary>
    private int saveDisp;

    private int warpBeforeX;
    private int warpBeforeY;
	private bool is_invisible;
	
    private string sword_name = string.Empty;
    /// <summary>
    /// Sword sprite prefixes indexed by the job number from UpdateSword; index 0 is empty.
    /// </summary>
    private string[] sword_name_prop_table = new string[]{string.Empty, "sword01_0n",
        "sword01_1r",
        "sword01_2b",
        "sword01_3g",
        "sword01_4l",
        "sword01_5d"};

    /// <summary>
    /// Spacing between successive burst attacks in 1/30 s frames; Start overwrites it from the
    /// player preference.
    /// </summary>
    public int BurstAttackInterval = 12;

    /// <summary>
    /// Last requested cursor visibility, compared by SetBrave to detect changes.
    /// </summary>
    public bool isShowSquare = true;
}
