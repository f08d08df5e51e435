/*
 * Drives the detail window for a single monster card (a MonsterFang). Open fills labels, sprites,
 * the rarity aura, the skill-scope grid and the PvP panels from the card, and loads the enemy
 * model asynchronously. It also registers CloseWindow with the back-key stack, and CloseWindow
 * tears everything down according to the view mode and reports protect/open changes through the
 * web API. Update turns the loaded model to a random direction every few seconds while
 * auto-direction is on, and keeps the plate collider sized to its sprite. The isLoading and
 * isOpening flags stop Open, CloseWindow and OnEnemyAttack from running while a load or fill is
 * still in progress.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using PellevoLib.CS;
using RogueLib;
using UniRx;

/// <summary>
/// SLua attribute that marks the class for Lua binding generation.
/// </summary>
[SLua.CustomLuaClass]
public class MonsterDetailManager : MonoBehaviour
{
	/// <summary>
	/// Rectangular grid with no walls that implements IScopePathFinder, so SpecialScope can compute
	/// skill targets outside a dungeon. Every in-bounds cell counts as room, flyable and anywhere,
	/// and no cell is an aisle.
	/// </summary>
	public class ScopeMap : IScopePathFinder
	{
		public ScopeMap(int width, int height)
		{
			Width = width;
			Height = height;
			PathFinder = new PathFinder();
		}

		public int Width { get; private set; }

		public int Height { get; private set; }

		public RogueLib.PathFinder PathFinder { get; private set; }

		public bool Available(POINT p)
		{
			// Valid cells run from 0 to Width-1 and from 0 to Height-1; on a 9×9 map, (8,8) is
			// inside and (9,0) is not.
			return 0 <= p.x && p.x < Width && 0 <= p.y && p.y < Height;
		}

		public PathFinder.Stepable StepThrowableNow()
		{
			// The previous point is ignored. Stepping onto an in-bounds cell costs 1 and onto an
			// off-grid cell costs 9999, so paths leaving the grid are heavily penalised rather
			// than forbidden.
			return (POINT _, POINT p) => { return Available(p) ? 1 : 9999; };
		}

		public PathFinder.Stepable StepThrowable()
		{
			// Throwing and flying share the same cost rule on this open grid.
			return StepThrowableNow();
		}
		
		public PathFinder.Stepable StepFlyable()
		{
			return StepThrowableNow();
		}
		
		public bool FloorIsAisle(POINT p)
		{
			return false;
		}
		
		public bool FloorIsFlyable(POINT p)
		{
			return Available(p);
		}
		
		public bool FloorIsAnywhere(POINT p)
		{
			return Available(p);
		}

		public bool FloorIsRoom(POINT p)
		{
			return Available(p);
		}

		public PathFinder GetPathFinder()
		{
			return PathFinder;
		}
	}

	/// <summary>
	/// Applied to x and y of the loaded enemy model, with z left at 1.
	/// </summary>
	private const float monster_scale = 1.76f;
	/// <summary>
	/// Stack item id whose count OnJewelChangeButton checks before allowing a jewel change.
	/// </summary>
	private const int JewelChangeItemId = 1012;
	public UILabel labelName;
	public UILabel labelHP;
	public UILabel labelAttack;
	public UILabel labelDefense;
	public UILabel labelPlusHP;
	public UILabel labelPlusAttack;
	public UILabel labelPlusDefense;
	public UILabel labelLevel;
	public UILabel labelCost;
	public UILabel labelExp;
	public UILabel labelExpNext;
	public UILabel labelFangSkill;
	public UILabel labelFangSkillTurn;
	public UILabel labelFangSkillLevel;
	public UILabel labelFangSkillDscrpt;
	public UILabel labelFangSkillDscrpt2;
	public UILabel labelMonsSkill;
	public UILabel labelMonsSkillDscrpt;
	public UILabel labelMonsSkillDscrpt2;
	public UILabel labelSerif;
	public UILabel labelSpecialText;
	public UIProgressBar barExpNext;
	public UIProgressBar barSkillExp;
	public ParticleSystem effectAura;
	/// <summary>
	/// Seconds between random direction changes in Update.
	/// </summary>
	private float animeDurationTime = 3.0f;
	/// <summary>
	/// One background per view mode: Open activates only the entry whose index equals viewMode, so
	/// a mode at or beyond the array length shows none.
	/// </summary>
	public UISprite[] bgObject = new UISprite[4];
	/// <summary>
	/// Open reads the first two entries, so at least two must be assigned.
	/// </summary>
	public UISprite[] customSoulSprite;
	public UILabel labelBrave;

	// 対戦用パネル
	public GameObject plateDuel;
	public UILabel labelDSkill;
	public UILabel labelDSkillTurn;
	public UILabel labelDSkillDscrpt;
	public UILabel labelDSkillDscrpt2;
	public UILabel labelDSoul;
	public UILabel labelDSoulDscrpt;
	public UILabel labelDSoulDscrpt2;
	/// <summary>
	/// Flipped by OnPVPInfo and forced false for modes 1 and 4; for other modes it carries over
	/// from the previous open.
	/// </summary>
	private bool is_pvp_info = false;
	public GameObject spriteArrow;
	public UIButton buttonPVP;
	public GameObject dialogAttribute;
	public GameObject fangSkillHeader;
	public UILabel labelMVP;
	public UISprite spriteIcon;
	/// <summary>
	/// Protect flag captured at open; CloseWindow sends a request only when the final value differs
	/// from it.
	/// </summary>
	private bool is_protect_init = false;
	public UISprite spriteButtonProtect;
	/// <summary>
	/// Set in the LoadAsync callback and destroyed in CloseWindow.
	/// </summary>
	private GameObject enemyObject;
	public GameObject generalWindow;
	public MonsterManager _monsterManager;
	private long unique_id;
	private MonsterFang fang;
	public UISprite spriteGachaRarity;
	public ParticleSystem[] effectAuraObjects = new ParticleSystem[3];
	/// <summary>
	/// Sound played when the model's special attack succeeds; an empty string plays nothing.
	/// </summary>
	private string skill_se_name = string.Empty;
	/// <summary>
	/// Selects the burst descriptions and burst parameters instead of the normal ones.
	/// </summary>
	public bool is_burst = false;

	public GameObject labelLoading;
	/// <summary>
	/// Mode passed to Open. Mode 2 shows no model, aura or backgrounds, modes 1 and 4 switch
	/// auto-direction off, mode 0 is the owned list, mode 6 hides the protect button, and
	/// OnJewelChangeButton sets 7.
	/// </summary>
	private int viewMode;
	/// <summary>
	/// True from the LoadAsync call until its callback runs; while set, Open, CloseWindow and
	/// OnEnemyAttack return early.
	/// </summary>
	private bool isLoading;
	private bool isOpening;

	/// <summary>
	/// Attribute buttons cloned in each Open and destroyed in CloseWindow, so they never stack
	/// across opens.
	/// </summary>
	private List<GameObject> buttonAttr = new List<GameObject>();

	// 自動方向
	private GameObject plateStatus;
	private bool is_active_animation = false;
	/// <summary>
	/// Time of the last direction change, compared with animeDurationTime in Update.
	/// </summary>
	private float animeStartTime;

	// Skill Scope
	public SkillScopeGridManager scopeGrid;
	public UISprite spriteButtonAutoDir;

	private UISprite spritePlateStatus;
	private BoxCollider colButtonPlate;

	public GameObject buttonAttrBase;

	public GameObject widgetJewel;

	// Use this for initialization
	void Start ()
	{
		// ResetDetailStatus repeats this lazy lookup, so the plate is found whichever of Start and
		// Open runs first.
		if (plateStatus == null) { plateStatus = this.transform.FindChild("Container(Bottom)/Sprite(03_StatusPlate)").gameObject; }
		spritePlateStatus = plateStatus.GetComponent<UISprite>();
		colButtonPlate = plateStatus.transform.FindChild("ButtonPlate").gameObject.GetComponent<BoxCollider>();
	}

	// Update is called once per frame
	void Update ()
	{
		// 敵キャラの方向制御
		if(enemyObject != null && viewMode != 2) {
			// Once the interval has elapsed, a random index 0–7 into dir8 turns the model, the
			// direction button arrow is updated, and the timer restarts.
			if(is_active_animation == true && animeStartTime + animeDurationTime < Time.time) {
                int n = UnityEngine.Random.Range(0, 8);
                RogueLib.DIRECTION dir = RogueLib.DirectionHelper.dir8[n];

				enemyObject.GetComponent<EnemyManager>().SetDirection(dir, false);
				this.update_autodir_button(dir);
				animeStartTime = Time.time;
			}
		}

		// コライダーの大きさを調整
		if (colButtonPlate != null && spritePlateStatus != null)
		{
			// Keeps the tap area over the plate as its animation changes its height; a 480-high
			// plate gives a centre at y 240.
			colButtonPlate.center = new Vector3(0, spritePlateStatus.height / 2);
			colButtonPlate.size = new Vector3(spritePlateStatus.width, spritePlateStatus.height);
		}
	}

	// モンスター詳細ウィンドウを開く
	public void Open(MonsterFang _fang, int mode = 0)
    {
        // Blocks a second Open while a model load or the current fill is unfinished.
        if(isLoading || isOpening)
        {
			return;
		}

        isOpening = true;
		if(labelLoading != null) labelLoading.gameObject.SetActive(true);

		// Mode 1 opens without the button sound.
		if (mode != 1) { SoundManager.PlaySE("button_on"); }

		viewMode = mode;
		this.fang = _fang;
		// Snapshot taken before any toggling so CloseWindow can detect a net change.
		is_protect_init = fang.Protected;
		this.update_protect_button();
		
		unique_id = fang.Id;
		skill_se_name = string.Empty;
		if (_monsterManager != null)
		{
			_monsterManager.SetDetailUID(unique_id);
		}


		this.labelName.text = fang.Name;
		// At max level the label shows a coloured max marker and the bar is filled; otherwise the
		// bar uses ExpRate.
		if(fang.Level >= fang.MaxLevel)
		{
			this.labelLevel.text = "[FFE600]最大[FFFFFF]/" + fang.MaxLevel;
			this.barExpNext.value = 1;
		}
		else
		{
			this.labelLevel.text = "" + fang.Level + "/" + fang.MaxLevel;
			this.barExpNext.value = fang.ExpRate;
		}

		// With limit breaks the level label moves from x 206 to 180 to make room for the icon. The
		// count is shown only for 1 or 2, and 3 or more hides the icon.
		if(fang.LimitBreakCount > 0)
		{
			this.labelLevel.transform.localPosition = new Vector3(180f, 29f, 0f);
			if(fang.LimitBreakCount <= 2)
			{
				labelLevel.transform.FindChild("Sprite(ToppaIcon)/Label").gameObject.GetComponent<UILabel>().text = "" + fang.LimitBreakCount;
				labelLevel.transform.FindChild("Sprite(ToppaIcon)").gameObject.SetActive(true);
			}
			else
			{
				labelLevel.transform.FindChild("Sprite(ToppaIcon)").gameObject.SetActive(false);
			}
		}
		else
		{
			this.labelLevel.transform.localPosition = new Vector3(206f, 29f, 0f);
			labelLevel.transform.FindChild("Sprite(ToppaIcon)").gameObject.SetActive(false);
		}

		// Two soul slots; slot i is hidden when the card has fewer souls. The id is zero-padded,
		// so soul 7 becomes icon_jewel_0007.
		for(int i = 0; i < 2; i++)
		{
			UISprite soulSprite = customSoulSprite[i];
			if(i >= fang.CustomSouls.Count())
			{
				soulSprite.gameObject.SetActive(false);
			}
			else
			{
				PassiveSkill soul = fang.CustomSouls[i];
				string spriteName = string.Format("icon_jewel_{0:0000}", soul.Id);
				soulSprite.atlas = FangIconManager.Instance.GetAtlas(spriteName);
				soulSprite.spriteName = spriteName;
				soulSprite.gameObject.SetActive(true);
			}
		}

		this.labelCost.text = "" + fang.Cost;
		this.labelExp.text = "" + fang.Exp;
		// Remaining experience to the next level; blank at max level.
		if(fang.Level < fang.MaxLevel)
		{
			this.labelExpNext.text = "" + (fang.ExpNextLevel - fang.Exp);
		}
		else
		{
			this.labelExpNext.text = string.Empty;
		}

		this.labelHP.text = "" + fang.Hp;
		this.labelAttack.text = "" + fang.Attack;
		this.labelDefense.text = "" + fang.Defense;
		// Bonus stats appear as "(+n)" only when positive.
		this.labelPlusHP.text = fang.PlusHp <= 0 ? string.Empty : "(+" + fang.PlusHp + ")";
		this.labelPlusAttack.text = fang.PlusAttack <= 0 ? string.Empty :"(+" + fang.PlusAttack + ")";
		this.labelPlusDefense.text = fang.PlusDefense <= 0 ? string.Empty : "(+" + fang.PlusDefense + ")";
		if (labelBrave != null) { this.labelBrave.text = "" + fang.BraveGuage; }

		JapaneseHyphenation japaneseHyphenation = new JapaneseHyphenation();
		labelSerif.text = japaneseHyphenation.Convert(fang.Serif, 18, 0);

		// When special text exists, its panel is shown and the serif frame sprite is hidden;
		// otherwise the reverse.
		if(labelSpecialText != null) {
			if(string.IsNullOrEmpty(fang.SpecialText)) {
				labelSpecialText.transform.parent.gameObject.SetActive(false);
				labelSerif.transform.parent.gameObject.GetComponent<UISprite>().enabled = true;
			} else {
				labelSpecialText.transform.parent.gameObject.SetActive(true);
				labelSpecialText.text = fang.SpecialText;
				labelSerif.transform.parent.gameObject.GetComponent<UISprite>().enabled = false;
			}
		}

		string sprite_name = "fang_icon_" + fang.CardId;
		var atlas = FangIconManager.Instance.GetAtlas(sprite_name);
		// The icon is replaced only when an atlas is found; otherwise the sprite from the previous
		// open stays.
		if( atlas != null ) {
			this.spriteIcon.atlas = atlas;
			this.spriteIcon.spriteName = sprite_name;
		}
		this.spriteIcon.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = FangIconManager.Instance.GetFangBackSpriteName(fang.Property, fang.Rarity);

		// Collapses the status plate if it was left expanded.
		this.ResetDetailStatus();

		if(mode != 2) {
			// 敵キャラ表示
			isLoading = true;
			// The callback may run after Open returns. isOpening is already cleared by then, so
			// isLoading is what keeps input blocked until the model is ready.
			EnemyManager.LoadAsync(fang.EnemyNo, (GameObject eo) => {
				if (eo != null) {
					enemyObject = eo;
					// Setting tween from and to to the same point keeps TweenPosition from moving
					// the model.
					Vector3 tmp_pos = new Vector3(0f, 80, 0);
					enemyObject.transform.parent = generalWindow.transform;
					enemyObject.transform.position = tmp_pos;
					enemyObject.transform.localPosition = tmp_pos;
					enemyObject.transform.localScale = new Vector3(monster_scale, monster_scale, 1.0f);
					enemyObject.GetComponent<TweenPosition>().from = tmp_pos;
					enemyObject.GetComponent<TweenPosition>().to = tmp_pos;
					enemyObject.GetComponent<EnemyManager>().SetHomeMode();
					enemyObject.GetComponent<EnemyManager>().SetPriority(75);
					enemyObject.GetComponent<EnemyManager>().SetDirection(RogueLib.DIRECTION.SOUTHWEST, false);

					animeStartTime = Time.time;
				}

				if(labelLoading != null) labelLoading.gameObject.SetActive(false);

				// Modes 1 and 4 start with auto-direction off and hide its button and the plate
				// button.
				this.is_active_animation = ! (mode == 1 || mode == 4);
				if (spriteButtonAutoDir != null)
				{
					spriteButtonAutoDir.transform.parent.gameObject.SetActive(this.is_active_animation);
					if ( this.is_active_animation )
					{
						update_autodir_button();
						generalWindow.transform.FindChild("ButtonPlate").gameObject.SetActive(true);
					}
					else
					{
						generalWindow.transform.FindChild("ButtonPlate").gameObject.SetActive(false);
					}
				}

				isLoading = false;
			});
			// All three auras are hidden before one is chosen.
			effectAuraObjects[0].gameObject.SetActive(false);
			effectAuraObjects[1].gameObject.SetActive(false);
			effectAuraObjects[2].gameObject.SetActive(false);
			// Rarity 1–2 gives index 0, 3–4 gives 1 and 5–6 gives 2; rarity 0 also gives 0 through
			// truncating division. Rarity 7 or more gives 3, which fails the check, so effectAura
			// keeps its previous object.
			int auraIndex = (fang.Rarity - 1) / 2;
			if(auraIndex < effectAuraObjects.Length)
			{
				effectAura = effectAuraObjects[auraIndex];
			}
			// Alpha is 0x80 for the particles; an unknown property leaves the previous colour in
			// place.
			switch(fang.Property)
			{
			case "FIRE":
				effectAura.startColor = new Color( 0xC8/255f, 0x3C/255f, 0x00/255f, 0x80/255f);
				break;
			case "WATER":
				effectAura.startColor = new Color( 0x00/255f, 0x64/255f, 0xFF/255f, 0x80/255f);
				break;
			case "TREE":
				effectAura.startColor = new Color( 0x28/255f, 0x96/255f, 0x00/255f, 0x80/255f);
				break;
			case "NONE":
				effectAura.startColor = new Color( 0x80/255f, 0x80/255f, 0x80/255f, 0x80/255f);
				break;
			case "LIGHT":
				effectAura.startColor = new Color( 0x64/255f, 0x64/255f, 0x00/255f, 0x80/255f);
				break;
			case "DARK":
				effectAura.startColor = new Color( 0x3C/255f, 0x00/255f, 0xE6/255f, 0x80/255f);
				break;
			}
			effectAura.gameObject.SetActive(true);
			
			Transform magicCircle = effectAura.gameObject.transform.FindChild("Container(MagicCircle)");
			if(magicCircle != null)
			{
				// Starts as all-zero (transparent) colour, which is used for an unknown property;
				// the rings use the aura hues at full alpha.
				Color magicColor = new Color();;
				switch(fang.Property)
				{
				case "FIRE":
					magicColor = new Color( 0xC8/255f, 0x3C/255f, 0x00/255f, 0xFF/255f);
					break;
				case "WATER":
					magicColor = new Color( 0x00/255f, 0x64/255f, 0xFF/255f, 0xFF/255f);
					break;
				case "TREE":
					magicColor = new Color( 0x28/255f, 0x96/255f, 0x00/255f, 0xFF/255f);
					break;
				case "NONE":
					magicColor = new Color( 0x80/255f, 0x80/255f, 0x80/255f, 0xFF/255f);
					break;
				case "LIGHT":
					magicColor = new Color( 0x64/255f, 0x64/255f, 0x00/255f, 0xFF/255f);
					break;
				case "DARK":
					magicColor = new Color( 0x3C/255f, 0x00/255f, 0xE6/255f, 0xFF/255f);
					break;
				}
				magicCircle.FindChild("MagicRing(Inner)").gameObject.GetComponent<UISprite>().color = magicColor;
				magicCircle.FindChild("MagicRing(Outer)").gameObject.GetComponent<UISprite>().color = magicColor;
			}
		}
		// ファンスキル表示
		var skill = fang.Skill;

		// The skill exp bar stays hidden unless the skill is below its max level.
		this.barSkillExp.alpha = 0;
		if(skill != null) {
			var param_str = string.Empty;
			skill_se_name = "monsterSkillAttack";
			this.labelFangSkill.text = skill.Name;

			if(fang.SkillLevel >= skill.LevelMax) {
				this.labelFangSkillLevel.text = "[FFE600]最大[FFFFFF]";
			} else {
				this.barSkillExp.alpha = 1;
				this.labelFangSkillLevel.text = "" + fang.SkillLevel;
			}
			this.labelFangSkillTurn.text = "" + (fang.Skill.GetTurn(fang.SkillLevel));

			if(is_burst) {
				this.labelFangSkillDscrpt.text = skill.BurstDesc;
				this.labelFangSkillDscrpt2.text = "[431C00]" + skill.BurstDesc2;
				param_str = skill.BurstParam;
			} else {
				this.labelFangSkillDscrpt.text = skill.Desc;
				this.labelFangSkillDscrpt2.text = "[431C00]" + skill.Desc2;
				param_str = skill.Param;
			}
			// Multiplying by 1f forces float division; 30 exp of a 120 maximum gives 0.25.
			barSkillExp.value = 1f * fang.SkillExp / fang.Skill.GetExpMax(fang.SkillLevel);

			if (scopeGrid != null)
			{
				// The skill parameters are JSON. A scope_image entry selects a fixed picture;
				// otherwise the target cells are computed.
				var data = JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject>(param_str);

				if (data["scope_image"] != null)
				{
					string image_name = (string)data["scope_image"];
					scopeGrid.SetSkillScopeImage(image_name);
				}
				else
				{
					var element = "NONE";
					if (data["element"] != null) { element = (string)data["element"]; }

					// The caster sits at the centre (4,4) of a 9×9 map facing north. Each
					// in-bounds target becomes an offset with y flipped, so (4,3) maps to (0,1)
					// and (5,6) to (1,-2).
					ScopeMap map = new ScopeMap(9, 9);
					var specialScope = new SpecialScope(map, JToken.Parse(param_str), SpecialScope.TargetType.BOTH);
					specialScope.FindTargets(new POINT(4, 4), DIRECTION.NORTH);
					List<POINT> positions = specialScope.Path.Where(p => map.Available(p)).Select(p => new POINT(p.x - 4, -p.y + 4)).ToList();
					scopeGrid.SetSkillScopeGrid(positions, element);
				}
				// A skill_sound entry overrides the default special-attack sound.
				if (data["skill_sound"] != null) { this.skill_se_name = (string)data["skill_sound"]; }
			}
		} else {
			this.labelFangSkill.text = string.Empty;
			this.labelFangSkillDscrpt.text = string.Empty;
			this.labelFangSkillDscrpt2.text = string.Empty;
			this.labelFangSkillLevel.text = string.Empty;
			this.labelFangSkillTurn.text = string.Empty;

			if (scopeGrid != null) { this.scopeGrid.ClearSkillScopeGrid(); }
			this.skill_se_name = string.Empty;
		}

		// モンススキル表示
		var mskill = fang.PSkill;
		if(mskill != null) {
			this.labelMonsSkill.text = mskill.Name;
			if(is_burst) {
				this.labelMonsSkillDscrpt.text = mskill.BurstDesc;
				this.labelMonsSkillDscrpt2.text = "[431C00]" + mskill.BurstDesc2;
			} else {
				this.labelMonsSkillDscrpt.text = mskill.Desc;
				this.labelMonsSkillDscrpt2.text = "[431C00]" + mskill.Desc2;
			}
		} else {
			this.labelMonsSkill.text = string.Empty;
			this.labelMonsSkillDscrpt.text = string.Empty;
			this.labelMonsSkillDscrpt2.text = string.Empty;
		}

		var dskill = fang.PvpSkill;
		if (labelDSkill != null && labelDSkillDscrpt != null)
		{
			if (dskill != null)
			{
				this.labelDSkill.text = dskill.Name;
				this.labelDSkillDscrpt.text = dskill.Desc;
				this.labelDSkillDscrpt2.text = "[431C00]" + dskill.Desc2;
				this.labelDSkillTurn.text = "" + dskill.ChargeTurn;
			}
			else
			{
				labelDSkill.text = string.Empty;
				this.labelDSkillDscrpt.text = string.Empty;
				this.labelDSkillDscrpt2.text = string.Empty;
				this.labelDSkillTurn.text = string.Empty;
			}
		}

		// Only the first PvP soul is displayed.
		var dsoul = fang.PvpSouls[0];
		if (labelDSoul != null && labelDSoulDscrpt != null)
		{
			if (dsoul != null)
			{
				this.labelDSoul.text = dsoul.Name;
				this.labelDSoulDscrpt.text = dsoul.Desc;
				this.labelDSoulDscrpt2.text = "[431C00]" + dsoul.Desc2;
			}
			else
			{
				labelDSoul.text = string.Empty;
				this.labelDSoulDscrpt.text = string.Empty;
				this.labelDSoulDscrpt2.text = string.Empty;
			}
		}

		// モンスター属性
		var pvp_attrs = fang.PvpAttributes;
		var ix = 0;

		// Each attribute clones the template, spaced 48 units from x = -110 (the third lands at
		// -14). The clone is named with the attribute id so OnPVPAttributeInfo can match the
		// clicked button. The ".png" suffix is stripped to get the sprite name.
		if (buttonAttrBase != null) {
			foreach( PvpAttribute attr in pvp_attrs) {
				GameObject attrObj = Instantiate(buttonAttrBase) as GameObject;
				attrObj.transform.parent = this.buttonAttrBase.transform.parent;
				attrObj.transform.localPosition = new Vector3(-110 + 48 * ix, 0);
				attrObj.transform.localScale = Vector3.one;
				attrObj.name = attr.Id;
				attrObj.SetActive(true);

				string imageName = attr.Image.Replace(".png", string.Empty);
				UISprite sprite = attrObj.GetComponent<UISprite>();
				sprite.atlas = FangIconManager.Instance.GetAtlas(imageName);
				sprite.spriteName = imageName;

				buttonAttr.Add(attrObj);
				ix++;
			}
		}

		if(spriteGachaRarity != null) {
			spriteGachaRarity.spriteName = "text_rarelity_" + fang.Rarity;
			spriteGachaRarity.MakePixelPerfect();
		}

		// The window and its parent are activated only after all content is filled.
		this.transform.parent.gameObject.SetActive(true);
		this.gameObject.SetActive(true);

		if(mode != 2) {
			for(int i = 0; i < bgObject.Length; i++) {
				bgObject[i].gameObject.SetActive(false);
			}
			for(int i = 0; i < bgObject.Length; i++) {
				if(i == viewMode) bgObject[i].gameObject.SetActive(true);
			}
		}

		// Mode 4 replays the white fade from the start; onFinishTweenAlpha hides the panel and
		// restores its alpha.
		if(mode == 4) {
			// フェード開始
			var tween = this.transform.FindChild("Sprite(00_WhiteFade)").gameObject.GetComponent<TweenAlpha>();
			tween.ResetToBeginning();
			tween.PlayForward();
		}

		if(mode == 1 || mode == 4) {
			this.is_pvp_info = false;
		}

		// Applies the current PvP toggle state to the panels.
		this.updatePvpInfo();
		isOpening = false;
		// Registers CloseWindow for the back key; CloseWindow pops it.
		AndroidBackKeyManager.Push(gameObject, "CloseWindow");
	}

	// モンスター詳細ウィンドウを閉じる
	public void CloseWindow() {
		// Ignored while loading; when a model is shown it is also ignored while this object's
		// animation plays.
		if(isLoading) return;
		if(viewMode != 2) {
			if(this.gameObject.GetComponent<Animation>().isPlaying)  {
				return;
			}
		}

		SoundManager.PlaySE("cancel");
		if (enemyObject != null) {
			Destroy(enemyObject);
			enemyObject = null;
		}
		// Runs after the model is destroyed so its assets can be released.
		Resources.UnloadUnusedAssets ();

		if(buttonAttr.Count > 0)
		{
			foreach(GameObject obj in buttonAttr)
			{
				Destroy(obj);
			}
			buttonAttr.Clear();
		}

		// Teardown depends on the mode the window was opened with.
		switch(viewMode) {
		case 0: // 所持モンスター一覧
			this.transform.parent.gameObject.SetActive(false);
			this.gameObject.SetActive(false);
			_monsterManager.SetListMode(true);
			// An unopened card with a positive id is reported as opened, marked opened in UserData
			// at once without waiting for the response, and the lists are refreshed.
			if(fang.Unopen && fang.Id > 0)
			{
				Newtonsoft.Json.Linq.JObject jobj = new Newtonsoft.Json.Linq.JObject();
				jobj["id"] = fang.Id;
				MonoAutoSingleton<WebApiManager>.
					Instance.Request("/fangs/open", jobj, (Newtonsoft.Json.Linq.JToken res) => {});
				Singleton<UserData>.Instance.FindFangById(fang.Id).Unopen = false;
				_monsterManager.UpdateMonsterList(false);
				_monsterManager.UpdateEquipedMonster(true);
			}
			break;
		// Gacha mode restores the header. Unless a friend gacha is playing, it starts the special
		// cut-in check outside the tutorial and returns to the home BGM.
		case 1: // ガチャ
			this.transform.parent.gameObject.SetActive(false);
			MonoSingleton<HomeManager>.instance.updateHeader("召喚");
			if (MonoSingleton<HomeManager>.instance.now_friend_gacha_play) {
			} else {
				if (!TutorialController.isTutorial) {
					MonoSingleton<HomeManager>.instance.StartCheckSpecialCutin();
				}
				SoundManager.PlayBGM("bgm_home");
			}
			break;
		case 2:
			// Mode 2 hides only this object and leaves the parent active.
			this.transform.gameObject.SetActive(false);
			break;
		case 3:
			this.transform.parent.gameObject.SetActive(false);
			break;
		case 4:
			this.transform.parent.gameObject.SetActive(false);
			break;
		case 5:
			this.transform.parent.gameObject.SetActive(false);
			break;
		case 6:
			this.transform.parent.gameObject.SetActive(false);
			break;
		case 7:
			this.transform.parent.gameObject.SetActive(false);
			break;
		}

		// Toggling protect twice during one view sends nothing.
		if(this.is_protect_init != fang.Protected) {
			Newtonsoft.Json.Linq.JObject jobj = new Newtonsoft.Json.Linq.JObject();
			jobj["id"] = fang.Id;
			jobj["value"] = fang.Protected;
			MonoAutoSingleton<WebApiManager>.
				Instance.Request("/fangs/protect", jobj, (Newtonsoft.Json.Linq.JToken res) => {});

			if (_monsterManager != null)
			{
				_monsterManager.RecoverySetMode(fang.Id, fang.Protected);
			}

			// Mode 4 also writes the value into the UserData entry with the same id.
			if (viewMode == 4)
			{
				// ユーザデータのfangも更新しておく
				MonsterFang userFangData = Singleton<UserData>.Instance.FindFangById(fang.Id);
				userFangData.Protected = fang.Protected;
			}
		}

		if (dialogAttribute != null) { dialogAttribute.SetActive(false); }
		if (widgetJewel != null) { widgetJewel.SetActive(false); }
		AndroidBackKeyManager.Pop();
	}

	// ホワイトフェード後処理
	public void onFinishTweenAlpha() {
		this.transform.parent.gameObject.SetActive(false);
		this.transform.parent.gameObject.GetComponent<UIPanel>().alpha = 1f;
	}

	/// <summary>
	/// モンスター保護設定
	/// </summary>
	public void ProtectMonster()
	{
		SoundManager.PlaySE("button_on");
		// The change is local until CloseWindow sends it to the server.
		fang.Protected = !fang.Protected;
		this.update_protect_button();
	}

	private void update_protect_button()
	{
		// Mode 6 hides the button. Copying spriteName to normalSprite keeps the button from
		// reverting to its old sprite on hover or release.
		if (viewMode == 6) { spriteButtonProtect.gameObject.SetActive(false); }
		else
		{
			spriteButtonProtect.gameObject.SetActive(true);
			if (fang.Protected)
			{
				spriteButtonProtect.spriteName = "btn_monster_locked";
			}
			else
			{
				spriteButtonProtect.spriteName = "btn_monster_unlocked";
			}
		}
		spriteButtonProtect.transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteButtonProtect.spriteName;
	}

	/// <summary>
	/// キャラステータス詳細を開く
	/// </summary>
	public void OnOpenDetailStatus()
	{
		SoundManager.PlaySE(Configure.Get("Home.OpenDetailStatusSound", "button_on"));

		var anim = plateStatus.transform.parent.gameObject.GetComponent<Animation>();
		// A plate shorter than 480 is treated as collapsed and plays open at double speed.
		// Otherwise the clip runs backwards from its end to collapse it.
		if(plateStatus.GetComponent<UISprite>().height < 480) {
			anim["AnimationMonsterDetailStatusOpen"].time = 0f;
			anim["AnimationMonsterDetailStatusOpen"].speed = 2f;
		} else {
			anim["AnimationMonsterDetailStatusOpen"].time = anim["AnimationMonsterDetailStatusOpen"].length;
			anim["AnimationMonsterDetailStatusOpen"].speed = -2f;
		}
		anim.Play();
	}

	/// <summary>
	/// キャラステータス詳細をリセットする
	/// </summary>
	private void ResetDetailStatus()
	{
		if (plateStatus == null) { plateStatus = this.transform.FindChild("Container(Bottom)/Sprite(03_StatusPlate)").gameObject; }
		var anim = plateStatus.transform.parent.gameObject.GetComponent<Animation>();
		// Acts only when the plate is at or above the 480 height treated as expanded.
		if(plateStatus.GetComponent<UISprite>().height >= 480) {
			anim["AnimationMonsterDetailStatusOpen"].time = 0f;
			anim["AnimationMonsterDetailStatusOpen"].speed = -2f;
			anim.Play();
		}
	}

	/// <summary>
	/// エネミー攻撃アニメーション再生
	/// </summary>
	public void OnEnemyAttack() {
		if(isLoading || isOpening) {
			return;
		}

		// Needs the model, so mode 2 is skipped, and nothing happens during a demo. A roll of 0–9
		// tries the special attack, 10–29 plays a hit reaction and 30–99 plays a normal attack.
		if (viewMode != 2 && !enemyObject.GetComponent<EnemyManager>().IsDemo())
		{
			int r = UnityEngine.Random.Range(0, 100);
			if (r < 10)
			{
				// If the special cannot be played, it falls back to a normal attack with its
				// sound.
				if (enemyObject.GetComponent<EnemyManager>().SetSpecial())
				{
					if (!string.IsNullOrEmpty(this.skill_se_name))
					{
						SoundManager.PlaySE(this.skill_se_name);
					}
				}
				else
				{
					enemyObject.GetComponent<EnemyManager>().SetAttack(false, 0, false);
					SoundManager.PlaySE("damage1");
				}
			}
			else if(r < 30)
			{
				enemyObject.GetComponent<EnemyManager>().SetHit(0, false, 0);
				SoundManager.PlaySE("playerAttackWeapon");
			}
			else
			{
				enemyObject.GetComponent<EnemyManager>().SetAttack(false, 0, false);
				SoundManager.PlaySE("damage1");
			}
		}
    }

	// 方向の自動変更on/off
	public void SetAutoDir()
	{
		SoundManager.PlaySE("button_on");
		this.is_active_animation = !this.is_active_animation;

		var dir = RogueLib.DIRECTION.SOUTHWEST;
		// The arrow follows the model's current facing, or southwest when no model is loaded.
		if (enemyObject != null) { dir = enemyObject.GetComponent<EnemyManager>().GetDirection(); }
		this.update_autodir_button(dir);
	}

	private void update_autodir_button(RogueLib.DIRECTION _dir = RogueLib.DIRECTION.SOUTHWEST)
	{
		// The arrow turns counter-clockwise in 45° steps from north at 0°: west 90, south 180,
		// east 270. When off, it dims to half alpha and shows the lock label.
		if ( this.is_active_animation )
		{
			this.spriteButtonAutoDir.color = new Color(1f, 1f, 1f, 1f);
			switch(_dir) {
			case RogueLib.DIRECTION.NORTH:
				this.spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0, 0, 0);
				break;
			case RogueLib.DIRECTION.SOUTH:
				this.spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0, 0, 180);
				break;
			case RogueLib.DIRECTION.WEST:
				this.spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0, 0, 90);
				break;
			case RogueLib.DIRECTION.EAST:
				this.spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0, 0, 270);
				break;
			case RogueLib.DIRECTION.NORTHWEST:
				this.spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0, 0, 45);
				break;
			case RogueLib.DIRECTION.SOUTHWEST:
				this.spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0, 0, 135);
				break;
			case RogueLib.DIRECTION.NORTHEAST:
				this.spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0, 0, 315);
				break;
			case RogueLib.DIRECTION.SOUTHEAST:
				this.spriteButtonAutoDir.transform.localRotation = Quaternion.Euler(0, 0, 225);
				break;
			}
			this.spriteButtonAutoDir.transform.parent.FindChild("Label(Lock)").gameObject.SetActive(false);
		}
		else
		{
			this.spriteButtonAutoDir.color = new Color(1f, 1f, 1f, 0.5f);

			this.spriteButtonAutoDir.transform.parent.FindChild("Label(Lock)").gameObject.SetActive(true);
		}
		// Copied so the button's default tint matches the on/off state.
		this.spriteButtonAutoDir.transform.parent.gameObject.GetComponent<UIButton>().defaultColor = this.spriteButtonAutoDir.color;
	}

	/// <summary>
	/// 対戦時の情報を開く
	/// </summary>
	public void OnPVPInfo()
	{
		bool is_active = true;

        // Does nothing unless all three PvP widgets exist, or while the plate animation is
        // playing.
        if(buttonPVP == null || plateDuel == null || spriteArrow == null) { return; }

        var anim = plateStatus.transform.parent.gameObject.GetComponent<Animation>();
        if (anim.isPlaying) { return; }
		SoundManager.PlaySE("button_on");

        // 詳細情報が開いている時はトグル処理
        this.is_pvp_info ^= is_active;
		this.updatePvpInfo();
	}

	private void updatePvpInfo()
	{
		if (plateDuel != null && labelMVP != null)
		{
			if (this.is_pvp_info)
			{
				// The duel plate replaces the skill header. The scope grid is hidden only while
				// the plate is expanded to 480 or more.
				plateDuel.SetActive(true);
				this.fangSkillHeader.SetActive(false);
				if( this.plateStatus.GetComponent<UISprite>().height >= 480) { this.scopeGrid.gameObject.SetActive(false); }

				this.buttonPVP.defaultColor = new Color(1f, 1f, 1f, 1f);

				this.spriteButtonAutoDir.transform.parent.localPosition = new Vector3(-250, 180);
				// The MVP badge moves right as the count gets more digits: 5 → -60, 42 → -45, 150
				// → -30. The direction button sits at y 180 with a badge and 110 without.
				if (fang.MvpCount > 0)
				{
					this.spriteButtonAutoDir.transform.parent.localPosition = new Vector3(-250, 180);
					this.labelMVP.gameObject.transform.parent.parent.gameObject.SetActive(true);
					this.labelMVP.text = "" + fang.MvpCount;
					if (fang.MvpCount < 10)
					{
						this.labelMVP.gameObject.transform.parent.localPosition = new Vector3(-60, 0, 0);
					}
					else
					if (fang.MvpCount < 100)
					{
						this.labelMVP.gameObject.transform.parent.localPosition = new Vector3(-45, 0, 0);
					}
					else
					{
						this.labelMVP.gameObject.transform.parent.localPosition = new Vector3(-30, 0, 0);
					}
				}
				else
				{
					this.spriteButtonAutoDir.transform.parent.localPosition = new Vector3(-250, 110);
					this.labelMVP.gameObject.transform.parent.parent.gameObject.SetActive(false);
					this.labelMVP.text = string.Empty;
				}
			}
			else
			{
				plateDuel.SetActive(false);
				this.fangSkillHeader.SetActive(true);
				if( this.plateStatus.GetComponent<UISprite>().height >= 480) { this.scopeGrid.gameObject.SetActive(true); }

				this.buttonPVP.defaultColor = new Color(1f, 1f, 1f, 0.627451f);

				this.labelMVP.transform.parent.parent.gameObject.SetActive(false);
				this.spriteButtonAutoDir.transform.parent.localPosition = new Vector3(-250, 110);
			}
		}
	}

	/// <summary>
	/// 属性説明を開く
	/// </summary>
	public void OnPVPAttributeInfo()
	{
		if (dialogAttribute == null) { return; }

		SoundManager.PlaySE("button_on");

		// 属性の情報を取得
		string attrName = string.Empty;
		string attrDesc = string.Empty;
		var pvp_attrs = fang.PvpAttributes;

		foreach(var attr in pvp_attrs) {
			// Matches the clicked button's name, which Open set to the attribute id. A later match
			// overwrites an earlier one, and no match leaves both strings empty.
			if (attr.Id == UIButton.current.name) {
				attrName = attr.Name;
				attrDesc = attr.Desc;
			}
		}
		dialogAttribute.transform.FindChild("Sprite(AttrInfoIconBase)").gameObject.GetComponent<UISprite>().spriteName = UIButton.current.GetComponent<UISprite>().spriteName;
		dialogAttribute.transform.FindChild("Sprite(AttrInfoIconBase)/Label(AttrName)").gameObject.GetComponent<UILabel>().text = attrName;
		dialogAttribute.transform.FindChild("Sprite(AttrInfoIconBase)/Label(AttrDesc)").gameObject.GetComponent<UILabel>().text = attrDesc;

		dialogAttribute.SetActive(true);
	}

	/// <summary>
	/// 証の宝玉情報を開く
	/// </summary>
	public void OnJewelInfoButton()
	{
		if(widgetJewel != null && fang.CustomSouls.Count() > 0) {
			// 一旦ウィジェットを非表示
			for(int i = 0; i < 2; i++) {
				Transform t = widgetJewel.transform.FindChild("Sprite(JewelInfo)/Sprite(PlateJewel"+i+")");
				if(t != null) {
					t.gameObject.SetActive(false);
				}
			}

			int baseIndex = 0;
			foreach(int custom_jewel_no in fang.CustomSoulIds) {
				FangTemplate soulFang = MasterDataManager.Instance.GetFangDataBySoul(custom_jewel_no);
				// Missing plates are cloned from the base at y = 60 - 120 × index: 0 → 60, 1 →
				// -60, 2 → -180.
				Transform jewelInfoPlate = widgetJewel.transform.FindChild("Sprite(JewelInfo)/Sprite(PlateJewel"+baseIndex+")");
				if(jewelInfoPlate == null) {
					Transform baseTransform = widgetJewel.transform.FindChild("Sprite(JewelInfo)/Sprite(PlateJewel)Base");
					GameObject copyJewelInfoPlate = Instantiate(baseTransform.gameObject) as GameObject;
					copyJewelInfoPlate.transform.parent = baseTransform.parent;
					copyJewelInfoPlate.transform.localScale = Vector3.one;
					copyJewelInfoPlate.transform.localPosition = new Vector3(0 ,60 + (-120 * baseIndex), 0);
					copyJewelInfoPlate.name = "Sprite(PlateJewel"+baseIndex+")";
					jewelInfoPlate = copyJewelInfoPlate.transform;
				}
				var jewelObj = jewelInfoPlate.gameObject;
				jewelObj.transform.FindChild("Label(01_Name)").GetComponent<UILabel>().text = soulFang.Name;
				PassiveSkill skill;
				PassiveSkill.Dict.TryGetValue(soulFang.PskillId, out skill);
				jewelObj.transform.FindChild("Label(02_Dscrpt)").GetComponent<UILabel>().text = skill.Desc;
				UISprite sprite = jewelObj.transform.FindChild("Sprite(Icon)").GetComponent<UISprite>();
				string imageName = "fang_icon_" + soulFang.Id;
				var atlas = FangIconManager.Instance.GetAtlas(imageName);
				if( atlas != null ) {
					sprite.atlas = atlas;
					sprite.spriteName = imageName;
				}
				sprite.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = FangIconManager.Instance.GetFangBackSpriteName(soulFang.Property, soulFang.Rarity);

				// Changing jewels is offered only in the owned-list mode; other modes show the
				// warning instead.
				jewelObj.transform.FindChild("Button(Change)").gameObject.SetActive(viewMode == 0);
				jewelObj.SetActive(true);
				baseIndex++;
			}

			widgetJewel.transform.FindChild("Sprite(JewelInfo)/Label(Warning)").gameObject.SetActive(viewMode != 0);

			widgetJewel.GetComponent<GeneralDialogManager>().OnOpen();
		}
	}

	public void OnJewelChangeButton()
	{
		UserData userdata = Singleton<UserData>.Instance;
		UserData.StackItem stackItem = userdata.FindStackItemById(JewelChangeItemId);
		if(stackItem.Num > 0)
		{
			string baseObjectName = UIButton.current.transform.parent.gameObject.name;
			// Takes the character before the closing bracket of the plate name, so
			// "Sprite(PlateJewel1)" gives 1.
			this._monsterManager.ChangeJewelNo = int.Parse(baseObjectName.Substring(baseObjectName.Length - 2, 1));
			// Mode 7 makes CloseWindow only hide the parent before the merge screen takes over.
			this.viewMode = 7;
			this._monsterManager.SetMergeFeedChangeJewelMode();
			this.CloseWindow();
		}
		else
		{
			// Without the item a warning dialog opens: choice 0 does nothing, and choice 1 closes
			// the window and goes to the shop.
			ResourceCache.CreateAsComponent<GenericDialog>("Home/DialogWarningNoChangeJeweltem").Subscribe(dialog => {
				dialog.Open().Subscribe(n => {
					switch (n) {
					case 0: break;
					case 1:
						this.CloseWindow();
						MonoSingleton<HomeManager>.Instance.GachaToShop();
						break;
					}
				});
			});
		}
	}
}
