/*
 * Spawns prefab effects, loaded by name through ResourceCache, under one of three parents taken
 * from the GameManager in Start: a general effect root, a map root and a UI root. Every public
 * creator funnels into the private CreateEffectOnParent, which parents, positions, scales and
 * activates the loaded instance, then hands it to an optional callback. The game-specific Make
 * methods use that callback to finish the effect, such as aiming an arrow, labeling a skill cut-in
 * or scheduling its destruction. Map positions are tile coordinates multiplied by chip_size, with
 * y negated. Start must have run before any creator is called, because the roots and chip_size are
 * set only there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RogueLib;
using PellevoLib.CS;
using UniRx;

using SLua;

[SLua.CustomLuaClass()]
// ゲーム中に動的に作るエフェクト専用
public class GameEffectCreator : MonoSingleton<GameEffectCreator>
{
	public GameManager gameManager;

	private GameObject m_effectRootObject;
	private GameObject m_mapRootObject;
	private GameObject m_UIRootObject;
	private PlayerDispManager m_playerDispManager;

	/// <summary>
	/// Pixel size of one map tile: the GameManager's MC_WIDTH truncated to int. It stays zero until
	/// Start runs.
	/// </summary>
	private int chip_size;

	public Dictionary<string, GameObject> m_srcEffects = new Dictionary<string, GameObject>();

	public GameEffectCreator()
	{
	}

    public static GameEffectCreator GetInstance()
    {
        return GameEffectCreator.instance;
    }

	private void Start()
	{
		// The roots are cached once here, so every creator needs Start to have run first or it
		// passes a null parent into the load callback.
		m_effectRootObject = gameManager._effectRoot;
		m_mapRootObject = gameManager._mapEffectRoot;
		m_UIRootObject = gameManager._UIEffectRoot;
		m_playerDispManager = gameManager._playerManager;
		
		chip_size = (int)gameManager.MC_WIDTH;
	}

	// 指定した親オブジェクトにエフェクトを発生させる
	public void CreateEffectOnParent(string effectname, GameObject parentObject, System.Action<GameObject> callback = null)
	{
		CreateEffectOnParent(effectname, parentObject, Vector3.zero, Vector3.one, callback);
	}

	// 指定した親オブジェクトに倍率指定でエフェクトを発生させる
	public void CreateEffectOnParent(string effectname, GameObject parentObject, Vector3 scale, System.Action<GameObject> callback = null)
	{
		CreateEffectOnParent(effectname, parentObject, Vector3.zero, scale, callback);
	}

	// 指定した親オブジェクトにエフェクトを発生させる
	private void CreateEffectOnParent(string effectname, GameObject parentObject, Vector3 localPos, Vector3 scale, System.Action<GameObject> callback = null)
	{
		// The instance exists only inside the Subscribe handler, so callers must not expect it
		// when this method returns. The callback runs after parenting, local position, scale and
		// activation have all been applied.
		var loader = ResourceCache.Create<GameObject>(effectname);
		loader.Subscribe((GameObject instance) => {
			instance.transform.parent = parentObject.transform;
			instance.transform.localPosition = localPos;
			instance.transform.localScale = scale;
			instance.gameObject.SetActive(true);

			if (callback != null) {
				callback(instance);
			}
		});
	}

	// デフォルトエフェクトルートにエフェクトを発生させる
	public void CreateEffectOnEffectRoot(string effectname, System.Action<GameObject> callback = null)
	{
		CreateEffectOnEffectRoot(effectname, Vector3.one, callback);
	}

	// デフォルトエフェクトルートに倍率指定でエフェクトを発生させる
	public void CreateEffectOnEffectRoot(string effectname, Vector3 scale, System.Action<GameObject> callback = null)
	{
		CreateEffectOnParent(effectname, m_effectRootObject, scale, callback);
	}

	// Mapルートにエフェクトを発生させる
	public void CreateEffectOnMapRoot(string effectname, int from_x, int from_y, System.Action<GameObject> callback = null)
	{
		CreateEffectOnMapRoot(effectname, from_x, from_y, Vector3.one, callback);
	}

	// Mapルートに倍率指定でエフェクトを発生させる
	public void CreateEffectOnMapRoot(string effectname, int from_x, int from_y, Vector3 scale, System.Action<GameObject> callback = null)
	{
		// The base overload first places the instance at zero with unit scale. This delegate then
		// overwrites the position and scale before the caller's callback sees the instance.
		CreateEffectOnParent(effectname, m_mapRootObject,delegate(GameObject instance){
			// Converts a tile to local pixels: tile (3, 2) with a chip_size of 64 gives (192,
			// -128, 0). The y is negated so larger row indices sit lower on screen.
			Vector3 pos = new Vector3(from_x*chip_size,from_y*-chip_size,0);
			instance.transform.localPosition = pos;
			instance.transform.localScale = scale;
			instance.gameObject.SetActive(true);

			if (callback != null) {
				callback(instance);
			}
		});
	}

	// UIルートにエフェクトを発生させる
	public void CreateEffectOnUIRoot(string effectname, System.Action<GameObject> callback = null)
	{
		CreateEffectOnUIRoot(effectname, Vector3.one, callback);
	}

	// UIルートに倍率指定でエフェクトを発生させる
	public void CreateEffectOnUIRoot(string effectname, Vector3 scale, System.Action<GameObject> callback = null)
	{
		// When there is no UI root, nothing is loaded and the callback is never invoked.
		if(m_UIRootObject != null) {
			CreateEffectOnParent(effectname, m_UIRootObject, scale, callback);
		}
	}

	//***************************************
	// 矢 For User
	//***************************************
	public float MakeArrow(bool is_magic,int from_x,int from_y,int to_x,int to_y)
	{
		// The returned 0.2 seconds is fixed and does not track the arrow's flight. Fire receives
		// the player's facing and both endpoints already converted to map pixels.
		float wait = 0.2f; //投げる所はウェイト

		CreateEffectOnMapRoot("EffectArrow", from_x, from_y, delegate(GameObject instance){
			instance.GetComponent<EffectArrowManager>().Fire(m_playerDispManager.GetDirection(),from_x*chip_size,from_y*-chip_size,to_x*chip_size,to_y*-chip_size,is_magic);			
		});

		return wait;
	}
	
	// フロアはじめー
	public void MakeCutinFloorStart(string name, bool is_last_floor = false)
	{
		CreateEffectOnUIRoot("EffectFloorStart", Vector3.one, delegate(GameObject effect){
			effect.GetComponent<FloorStartController>().SetDungeonName(name);
		});
	}
	
	//***************************************
	// アイテム投げる For User
	//***************************************
	public float MakeItemThrow(int item_id,int from_x,int from_y,int to_x,int to_y)
	{
		float wait = 0.3f;

		CreateEffectOnMapRoot("EffectItemThrow", from_x, from_y, delegate(GameObject instance){
			wait = instance.GetComponent<EffectItemThrow>().Throw(m_playerDispManager.GetDirection(), item_id, from_x*chip_size, from_y*-chip_size, to_x*chip_size, to_y*-chip_size);
			
		});

		return wait;
	}

	//***************************************
	// ダンジョンから出る
	//***************************************
	public void MakeDungeonOut()
	{
		SoundManager.PlaySE("jingle_getfang");
		// The jingle starts at once, while warpOut delays the visual part.
		StartCoroutine(warpOut());
	}

	/// <summary>
	/// Timeline: the exit effect appears 5 s after the jingle, and the player is told to warp out
	/// 0.8 s later (5.8 s in total). That last step is skipped if the player manager is gone by
	/// then.
	/// </summary>
	private IEnumerator warpOut()
	{
		yield return new WaitForSeconds(5.0f);
		CreateEffectOnEffectRoot("02_EffectDungeonOut");
		yield return new WaitForSeconds(0.8f);
		if(gameManager._playerManager != null)
		{
			gameManager._playerManager.SetWarpOut();
		}
	}

	//***************************************
	// お金拾った時
	//***************************************
	public void MakePickupGold(GameObject map_floor,int gold_number = 0)
	{
		// The number is parented directly under map_floor at its origin, so it moves with that
		// floor object.
		CreateEffectOnParent("GoldNumber", map_floor, Vector3.zero, Vector3.one, delegate(GameObject effect){
			effect.GetComponent<DispNumber>().SetNumber(gold_number);
		});
	}

	//***************************************
	// フェードかける
	//***************************************
	public void MakeFadeOut()
	{
		CreateEffectOnParent("Sprite(FadeOut)", m_effectRootObject);
	}

	//***************************************
	// 牙スキルカットイン
	//***************************************
	public void MakeSkillCutin(int fang_no)
	{
		MonsterFang fang = UserData.Instance.EquipFangs[fang_no];
		// An empty fang slot shows no cut-in at all.
		if(fang == null) return;
		CreateEffectOnUIRoot("CutinSkill", delegate(GameObject instance){
			string att = string.Empty;
			// Property maps to a background sprite suffix. An unlisted value leaves att empty, so
			// the sprite name becomes just "bg_skill_".
			switch(PellevoLib.CS.Singleton<UserData>.Instance.EquipFangs[fang_no].Property){
				case "NONE"  : att = "none";  break;
				case "FIRE"  : att = "red";   break;
				case "WATER" : att = "blue";  break;
				case "TREE"  : att = "green"; break;
				case "LIGHT" : att = "light"; break;
				case "DARK"  : att = "dark";  break;
			}
			UISprite back = instance.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>();
			back.spriteName = "bg_skill_"+att;
			UISprite mons = instance.transform.FindChild("Sprite(Monster)").gameObject.GetComponent<UISprite>();
			// The monster art comes from the enemy display slot with the same index as the
			// equipped fang slot.
			mons.atlas = m_playerDispManager._enemyManager[fang_no]._spriteEnemy.atlas;
			mons.spriteName = m_playerDispManager._enemyManager[fang_no].GetAttackBottomLeftSpriteName(2);
			UILabel name = instance.transform.FindChild("Label(SkillName)").gameObject.GetComponent<UILabel>();
			name.text = fang.Skill.Name;
			// The cut-in removes itself five seconds after creation.
			Destroy(instance,5.0f);
		});
	}

	//***************************************
	// PVP牙スキルカットイン
	//***************************************
	public void MakeSkillCutinPVP(int enemyNo)
	{
		// Returns without any effect if the enemy cannot be found or carries no fang.
		var enemyClass = RogueLib.PVPEngine.enemyManager.FindEnemy(enemyNo);
		if(enemyClass == null) return;
		var fang = enemyClass.pvpData.fang;

		if(fang == null) return;
		CreateEffectOnUIRoot("CutinSkill", delegate(GameObject instance){
			string att = string.Empty;
			switch(fang.Property){
				case "NONE"  : att = "none";  break;
				case "FIRE"  : att = "red";   break;
				case "WATER" : att = "blue";  break;
				case "TREE"  : att = "green"; break;
				case "LIGHT" : att = "light"; break;
				case "DARK"  : att = "dark";  break;
			}

			// Party 1's cut-in sits 200 units below the UI root's origin, and every other party's
			// sits 200 above it.
			if(enemyClass.pvpData.partyNo == 1)
			{
				instance.transform.localPosition = new Vector3(0,-200,0);
			}else
			{
				instance.transform.localPosition = new Vector3(0,200,0);
			}

			UISprite back = instance.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>();
			back.spriteName = "bg_skill_"+att;
			UISprite mons = instance.transform.FindChild("Sprite(Monster)").gameObject.GetComponent<UISprite>();
			mons.atlas = GameManager.instance.enemyObjectArray[enemyNo].GetComponent<EnemyManager>()._spriteEnemy.atlas;
			mons.spriteName = GameManager.instance.enemyObjectArray[enemyNo].GetComponent<EnemyManager>().GetAttackBottomLeftSpriteName(2);

			UILabel name = instance.transform.FindChild("Label(SkillName)").gameObject.GetComponent<UILabel>();
			name.text = fang.PvpSkill.Name;

			// Outside the 03_Game scene, the skill use is also posted as message E87. The enemy
			// name and skill name go in as JSON fields "0" and "1".
			if(Application.loadedLevelName != "03_Game")
			{
				GameManager.instance.AddMessage(StringManager.EditMessage("E87", "{\"0\":\""+enemyClass.Name+"\",\"1\":\""+fang.PvpSkill.Name+"\"}"));
			}

			Destroy(instance,5.0f);
		});
	}

	//***************************************
	// 時間差で処理したいとき
	//***************************************
	public void Delay(float sec,System.Action callback)
	{
		// Runs callback once after sec seconds of scaled game time. Because it is a coroutine on
		// this component, it stops if the component's object is disabled or destroyed first.
		StartCoroutine(delayCoroutine(sec, callback));
	}
	private IEnumerator delayCoroutine(float sec,System.Action callback)
	{
		yield return new WaitForSeconds(sec);
		callback();
	}

	//***************************************
	// 新しい部屋の演出
	//***************************************
	public float MakeNewRoom(int min_x,int min_y,int max_x,int max_y,int px,int py)
	{
		// 中心ずらし
		float pos_x = (max_x - min_x) / 2.0f + min_x - px;
		// Like pos_x, this is the room centre relative to the player, in tiles. For x: min_x 2,
		// max_x 6 and px 3 give 4 / 2 + 2 - 3 = 1, one tile right of the player.
		float pos_y = (max_y - min_y) / 2.0f + min_y - py;

		// Sizes are inclusive tile counts, so 2 to 6 spans 5 tiles. They scale the Container child
		// directly.
		int width = max_x-min_x + 1;
		int height = max_y-min_y + 1;

		CreateEffectOnEffectRoot("50_EffectNewRoom", Vector3.one, delegate(GameObject instance){
			instance.transform.localPosition = new Vector3(pos_x * chip_size,pos_y * -chip_size,0);
			instance.transform.FindChild("Container").transform.localScale = new Vector3(width,height,1);
			
			// The effect lives for its animation clip length plus half a second. The method itself
			// returns 0.2 without waiting for it.
			float wait = instance.gameObject.GetComponent<Animation>().clip.length;
			Destroy(instance, wait + 0.5f);
		});

		return 0.2f;
	}

	//めんまの魂を落とす演出
	public void MakeDropFang(GameObject enemy, int fang_level = 1, bool isPlusValue = false)
	{
		// The drop uses the enemy's local position as its position under the map root. Its sprite
		// is chosen by fang_level, and the plus mark is shown only when isPlusValue is set.
		CreateEffectOnParent("14_EffectDropFang", m_mapRootObject, enemy.transform.localPosition, Vector3.one, delegate(GameObject ins){
			((ins.transform.FindChild("FangMoverX/Sprite")).gameObject ).GetComponent<UISprite>().spriteName = "mc_item_fang_r" + fang_level;
			((ins.transform.FindChild("FangMoverX/Sprite/PlusMark")).gameObject).SetActive(isPlusValue);
		});
	}


}
