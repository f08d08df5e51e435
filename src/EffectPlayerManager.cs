using UnityEngine;
using RogueLib;

public class EffectPlayerManager : MonoBehaviour {
	/// <summary>
	/// シーンモデルアクセス
	/// </summary>
	public GameManager _gameManeger;
	/// <summary>
	/// プレイヤーモデルアクセス
	/// </summary>
	public PlayerDispManager _playerManager;
	/// <summary>
	/// マップのルートノード
	/// </summary>
	public GameObject _mapRoot;
	/// <summary>
	/// ダミーのエネミー
	/// </summary>
	public GameObject dummyEnemy;

    /// <summary>
    /// The preview toggles confusion and dragon form, so these flags record which state is shown
    /// now.
    /// </summary>
    private bool isConfuse;
    private bool isDragon;

	/// <summary>
	/// エネミーのPrefab
	/// </summary>
	private GameObject _enemyPrefab;

	/// <summary>
	/// オブジェクトのページ
	/// </summary>
	public GameObject[] pageObject = new GameObject[2];

	void Start () {
	}

	void Update () {
	}

	/// <summary>
	/// ページ１を開く
	/// </summary>
	public void OpenPage1() {
		pageObject[0].SetActive(true);
		pageObject[1].SetActive(false);
	}

	/// <summary>
	/// ページ２を開く
	/// </summary>
	public void OpenPage2() {
		pageObject[0].SetActive(false);
		pageObject[1].SetActive(true);
	}

	/// <summary>
	/// ページを閉じる
	/// </summary>
	public void Close() {
		gameObject.SetActive(false);
	}

	/// <summary>
	/// A critical hit differs from a normal one only in the crit flag passed to SetHit.
	/// </summary>
	private void makeEffectAttack(bool crit) {
    	PlayerClass player = RogueLib.PlayerManager.Instance.playerClass;
		
		//ダミーのエネミーをまず作る
		if (dummyEnemy == null) {
			// Made only once; it is moved to the tile in front of the player on each attack.
			makeDummyEnemyObject(player.position.x, player.position.y, 5);
		}

		//プレイヤーの移動先
		float x = player.position.x;
		float y = player.position.y;

		// The dummy is put one tile ahead in the player's facing and turned to face back, so the
		// swing meets it.
		switch (this._playerManager.GetDirection())
        {
            case DIRECTION.NORTH:
                y -= 1;
		        dummyEnemy.GetComponent<EnemyManager>().SetDirection(DIRECTION.SOUTH, false);
               break;
            case DIRECTION.SOUTH:
                y += 1;
		        dummyEnemy.GetComponent<EnemyManager>().SetDirection(DIRECTION.NORTH, false);
                break;
            case DIRECTION.WEST:
                x -= 1;
		        dummyEnemy.GetComponent<EnemyManager>().SetDirection(DIRECTION.EAST, false);
                break;
            case DIRECTION.EAST:
                x += 1;
		        dummyEnemy.GetComponent<EnemyManager>().SetDirection(DIRECTION.WEST, false);
                break;
            case DIRECTION.NORTHWEST:
                x -= 1;
                y -= 1;
		        dummyEnemy.GetComponent<EnemyManager>().SetDirection(DIRECTION.SOUTHEAST, false);
                break;
            case DIRECTION.SOUTHWEST:
                x -= 1;
                y += 1;
		        dummyEnemy.GetComponent<EnemyManager>().SetDirection(DIRECTION.NORTHEAST, false);
                break;
            case DIRECTION.NORTHEAST:
                x += 1;
                y -= 1;
		        dummyEnemy.GetComponent<EnemyManager>().SetDirection(DIRECTION.SOUTHWEST, false);
                break;
            case DIRECTION.SOUTHEAST:
                x += 1;
                y += 1;
		        dummyEnemy.GetComponent<EnemyManager>().SetDirection(DIRECTION.NORTHWEST, false);
                break;
        }
		//エネミーの表示する座標
		dummyEnemy.transform.localPosition = new Vector3(x * 88f, y * -88f, 0);

		//エネミーにTweenを仕込む
		dummyEnemy.GetComponent<TweenPosition>().to.x = dummyEnemy.transform.localPosition.x;
		// Tween target is set to the new spot so any later tween ends there, not at the old place.
		dummyEnemy.GetComponent<TweenPosition>().to.y = dummyEnemy.transform.localPosition.y;

		//アタック＆エネミーダメージのアクションを付ける
		_playerManager.SetEquip((int)EQUIP_PARTS.WEAPON, -1);
		_playerManager.SetAttack(true, false, 0);
		dummyEnemy.GetComponent<EnemyManager>().SetHit(10, crit, 0);
		//SE
		SoundManager.PlaySE("playerAttackWeapon");
		SoundManager.PlaySE("monsterDamage");
	}

	/// <summary>
	/// Make the Effect [01Attack].
	/// 通常攻撃
	/// </summary>
	public void MakeEffect01Attack() {
		makeEffectAttack(false);
	}

	/// <summary>
	/// Make the Effect [02Wand].
	/// 杖を振る
	/// </summary>
	public void MakeEffect02Wand() {
		_playerManager.SetSwing();
	}

	/// <summary>
	/// Makes the Effect [03Thunder].
	/// 雷ワンド
	/// </summary>
	public void MakeEffect03Thunder() {
		SoundManager.PlaySE("thunder");
	}

    /// <summary>
    /// Make the Effect [04Confuse].
    /// 混乱
    /// </summary>
    public void MakeEffect04Confuse() {
        // Every second call undoes the first, on both the display and the player's confusion
        // count.
        if (!isConfuse) {
            _playerManager.SetConfuse();
            isConfuse = true;
            RogueLib.PlayerManager.Instance.playerClass.UpdateConfuse (10);
        } else {
            _playerManager.UnsetConfuse();
            isConfuse = false;
            RogueLib.PlayerManager.Instance.playerClass.ClearConfuse();
        }
    }

	/// <summary>
	/// Make the Effect [05FireBreath].
	/// </summary>
	public void MakeEffect05FireBreath() {
	}
	
	/// <summary>
	/// Make the Effect [06FireBall].
	/// </summary>
	public void MakeEffect06FireBall() {
	}

	/// <summary>
	/// Make the Effect [07Arrow].
	/// 矢
	/// </summary>
	public void MakeEffect07Arrow() {
		_playerManager.SetArrow();
	}

	/// <summary>
	/// Make the Effect [08MagicArrow].
	/// 魔法矢
	/// </summary>
	public void MakeEffect08MagicArrow() {
		_playerManager.SetArrow();
	}

	/// <summary>
	/// Make the Effect [09Enchant].
	/// </summary>
	public void MakeEffect09Enchant() {
	}

	/// <summary>
	/// Make the Effect [10TrapGas].
	/// </summary>
	public void MakeEffect10TrapGas() {
	}

	/// <summary>
	/// Make the Effect [11TrapMine].
	/// </summary>
	public void MakeEffect11TrapMine() {
	}

	/// <summary>
	/// Make the Effect [12Acid].
	/// </summary>
	public void MakeEffect12Acid() {
	}

	/// <summary>
	/// Make the Effect [13Poison].
	/// </summary>
	public void MakeEffect13Poison() {
	}
		
	/// <summary>
	/// Make the Effect [14DungeonStart].
	/// </summary>
	public void MakeEffect14DungeonStart() {
	}

	/// <summary>
	/// Make the Effect [15LevelUp].
	/// </summary>
	public void MakeEffect15LevelUp() {
	}

	/// <summary>
	/// Make the Effect [16Critical].
	/// </summary>
	public void MakeEffect16Critical() {
		makeEffectAttack(true);
	}

	/// <summary>
	/// Make the Effect [17Sword].
	/// </summary>
	public void MakeEffect17Sword() {
		_playerManager.SetSwordAura();
	}

	/// <summary>
	/// ドラゴン変身
	/// </summary>
	public void MakeEffect18Dragon() {
    	// Every second call turns the player back into a human.
    	if (!isDragon) {
			_playerManager.SetDragon();
            isDragon = true;
        } else {
			_playerManager.SetHuman();
            isDragon = false;
        }
	}

  /// <summary>
  /// ダミーのモンスターオブジェクトを作成する
  /// </summary>
  /// <param name="x">X.</param>
  /// <param name="y">y.</param>
  /// <param name="kind">Kind.</param>
  public void makeDummyEnemyObject(int x, int y, int kind) {
		// マップオブジェクトの座標を作成
		Vector3 pos = new Vector3(x*88, y*-88, 0);

		if (this._enemyPrefab == null) {
			//エネミーのPrefabを一回だけ取る
			this._enemyPrefab = Resources.Load( "Enemy/Enemy" + (kind < 10 ? "0" : "" ) + kind ) as GameObject;
		}

		// エネミーオブジェクトを作成
		GameObject obj = Instantiate(this._enemyPrefab, pos, Quaternion.identity) as GameObject;

		// エネミーオブジェクトをMAPの子オブジェクトにする
		obj.transform.parent = this._mapRoot.transform;

		// エネミーオブジェクトの座標を決める
		obj.transform.localPosition = pos;
		obj.transform.localScale = new Vector3(1, 1, 1);

		//エネミーにTweenを仕込む
		obj.GetComponent<TweenPosition>().to.x = pos.x;
		obj.GetComponent<TweenPosition>().to.y = pos.y;

		// Replaces the reference; any dummy made earlier is not destroyed here.
		this.dummyEnemy = obj;
	}
}
