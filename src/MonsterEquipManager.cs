/*
 * Shows and edits one numbered set of equipped fangs, stored in UserData.EquipFangSets[equipNo],
 * with one slot UI per objectData entry. updateIcon redraws every slot from that list, caches each
 * slot's stats in FangSet, then sums them into the total labels. A slot tap goes to OpenSubMenu,
 * which parses the slot number and then opens the detail view, starts a change, or shows the
 * sub-menu. A change hides the belt and hands control to _monsterManager with a cost limit; the
 * result comes back through DecideEquipMonsterByUID or BackEquipMonster. AutoChangeFang searches
 * the owned fangs for the best trio that fits CostMax.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using PellevoLib.CS;

public class MonsterEquipManager : MonoBehaviour {
	/// <summary>
	/// Index into UserData.EquipFangSets for the set being edited, changed through SetEquipNo.
	/// </summary>
	public int equipNo;

	// 親
	public MonsterManager _monsterManager;

	// 武器選択ダイアログのボタン
	public GameObject panelBelt;

	// 各モンスターのUI
	public MonsterEquipManagerFang[] objectData;

	// 合計コスト表示ラベル
	public UILabel
		labelCost,
		labelBrave,
		labelAdjustHP,
		labelAdjustAttack,
		labelAdjustDefense;

	public GameObject objectStatus;

	/// <summary>
	/// Per-slot stat cache addressed by 1-based slot number. Its total properties are only current
	/// after CalcTotal.
	/// </summary>
	private class FangSet {
		struct Value {
			public int cost;
			public int brave;
			public int maxhp;
			public int attack;
			public int defense;
		}

		Value[] fangs;

		public FangSet(int num) {
			fangs=new Value[num];
			ClearTotal();
		}

		public int totalCost { get; private set; }
		public int totalBrave { get; private set; }
		public int adjustMaxHP { get; private set; }
		public int adjustAttack { get; private set; }
		public int adjustDefense { get; private set; }

		public void ClearTotal() {
			totalCost=0;
			totalBrave=0;
			adjustMaxHP=0;
			adjustAttack=0;
			adjustDefense=0;
		}

		public void Set(int no,int cost,int brave,int maxhp,int attack,int defense) {
			// Slot numbers outside 1..Length are ignored silently, and the no-- turns the slot
			// number into an array index.
			if(no<1 || fangs.Length<no) return;

			no--;
			fangs[no].cost=cost;
			fangs[no].brave=brave;
			fangs[no].maxhp=maxhp;
			fangs[no].attack=attack;
			fangs[no].defense=defense;
		}

		public void Clear(int no) {
			Set(no,0,0,0,0,0);
		}

		/// <summary>
		/// Totals are zeroed first, so repeated calls rebuild them rather than adding onto old
		/// sums.
		/// </summary>
		public void CalcTotal() {
			ClearTotal();
			for(int i=0;i<fangs.Length;i++) {
				totalCost+=fangs[i].cost;
				totalBrave+=fangs[i].brave;
				adjustMaxHP+=fangs[i].maxhp;
				adjustAttack+=fangs[i].attack;
				adjustDefense+=fangs[i].defense;
			}
		}

		/// <summary>
		/// Out-of-range slots report cost 0, the same value the callers here read as an empty slot.
		/// </summary>
		public int Cost(int no) {
			if(no<1 || fangs.Length<no) return 0;
			return fangs[no-1].cost;
		}
	}

	private FangSet fangSet;

	// ダイアログ表示モードかどうか
	private bool is_dialog_mode;

	public GameObject buttonStart;

	// はずすモードかどうか
	private bool is_unequip_mode;

	public GameObject buttonUnequip;
	public GameObject labelGuideUnequip;

	public GameObject dialogSubMenu;

	/// <summary>
	/// Read once when the component is created. targetEquipNo below is the 1-based slot being
	/// edited and is set by OpenSubMenu.
	/// </summary>
	UserData user = Singleton<UserData>.Instance;
	// どこの守護獣を編集してるかを保持する変数
	int targetEquipNo=1;

	public UILabel labelSetNo;

	void Awake() {
		// Sized from objectData, so slot numbers 1..Count line up with the UI entries.
		fangSet=new FangSet(objectData.Count());
	}

	void OnEnable() {
		updateIcon();
	}

	/// <summary>
	/// In dialog mode, slot taps open the detail view, and GoFangSelect and CloseSubMenu do
	/// nothing.
	/// </summary>
	public void SetDialogMode() {
		is_dialog_mode=true;
		objectStatus.SetActive(false);
	}
	public void SetEquipMode() {
		is_dialog_mode=false;
		objectStatus.SetActive(true);
	}

	/// <summary>
	/// In unequip mode, a tap on an equipped slot removes that fang and leaves the mode. A tap on
	/// an empty slot leaves the mode on.
	/// </summary>
	public void GoFangSelect()
	{
		if(is_dialog_mode) return;

		if(is_unequip_mode) {
			if(fangSet.Cost(targetEquipNo)>0) {
				is_unequip_mode=false;
				labelGuideUnequip.SetActive(false);
				UnequipMonster();
			}
			return;
		}

		SoundManager.PlaySE("button_on");// ボタン音

		// 親を切り替え
		_monsterManager.limit_cost=user.CostMax-(fangSet.totalCost-fangSet.Cost(targetEquipNo));
		_monsterManager.SetEquipMode();

		// 自前のオブジェクトを非表示
		panelBelt.SetActive(false);
	}

	// 選択した守護獣を対象モンスターにセットする関数
	public void DecideEquipMonsterByUID(long uid)
	{
		// 装備音
		SoundManager.PlaySE("equipItem");

		// 自前のオブジェクトの表示とアルファ値を整える
		panelBelt.SetActive(true);
		// Restores the panel's alpha, since the belt may come back faded out.
		panelBelt.GetComponent<UIPanel>().alpha=1f;

		// 装備モンスターの変更
		UserData _userData=Singleton<UserData>.Instance;
		MonsterFang monster=_userData.FindFangById(uid);
		// targetEquipNo is 1-based, hence the -1 to get the list index.
		_userData.EquipFangSets[equipNo][targetEquipNo-1]=monster;

		// リスト更新
		updateIcon();
	}

	// キャンセル戻り関数
	public void BackEquipMonster()
	{
		// 自前のオブジェクトを表示して、アイコンの状態をセット
		panelBelt.SetActive(true);
		updateIcon();
	}

	// モンスターをはずす関数
	public void UnequipMonster()
	{
		// ボタン音
		SoundManager.PlaySE("button_on");

		// 自前のオブジェクトを表示
		panelBelt.SetActive(true);

		// モンスターNo.0(＝nullで登録)
		PellevoLib.CS.Singleton<UserData>.Instance.EquipFangSets[equipNo][targetEquipNo-1]=null;

		// 再設定
		updateIcon();
	}

	// はずすモードに移行する関数
	public void SetUnequipMode()
	{
		// ボタン音
		SoundManager.PlaySE("button_on");

		// はずすモードに移行
		is_unequip_mode=true;
		// Hides the button and shows the guide until GoFangSelect removes a fang.
		buttonUnequip.SetActive(false);
		labelGuideUnequip.SetActive(true);
	}

	// ここからView(モンスターアイコン表示)担当処理
	private void updateIcon() {
		// フェードアウトした状態で帰ってくるので、もとに戻しておいてやる
		panelBelt.GetComponent<UIPanel>().alpha=1f;
		// Each slot is cleared first and then filled from the stored list. This list must hold at
		// least objectData.Count entries for equipNo.
		List<List<MonsterFang>> EquipFangSets=PellevoLib.CS.Singleton<UserData>.Instance.EquipFangSets;

		for(int i=0;i<objectData.Count();i++) {
			objectData[i].spriteMonster.spriteName=string.Empty;
			// spriteName was emptied on the line before, so this always blanks the button's normal
			// sprite.
			objectData[i].spriteMonster.transform.parent.gameObject.GetComponent<UIButton>().normalSprite=objectData[i].spriteMonster.spriteName;
			MonsterFang fang=EquipFangSets[equipNo][i];
			if(fang!=null) {
				objectData[i].spriteMonster.transform.localScale=Vector3.one;
				string atlas_name="fang_icon_"+fang.CardId;
				UIAtlas atlas=FangIconManager.Instance.GetAtlas(atlas_name);
				// If no atlas is found, the icon keeps its old atlas, but its sprite name stays
				// empty from the reset above.
				if(atlas!=null) {
					objectData[i].spriteMonster.atlas=atlas;
					objectData[i].spriteMonster.spriteName=atlas_name;
				}

				objectData[i].spriteMonster.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName=FangIconManager.Instance.GetFangBackSpriteName(fang.Property,fang.Rarity);

				// The skill icon copies the monster icon's atlas and sprite.
				objectData[i].spriteFangSkill.atlas=objectData[i].spriteMonster.atlas;
				objectData[i].spriteFangSkill.spriteName=objectData[i].spriteMonster.spriteName;
				objectData[i].spriteFangSkill.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName=FangIconManager.Instance.GetFangBackSpriteName(fang.Property,fang.Rarity);

				// 属性ごとのフレーム
				objectData[i].spriteFang.spriteName=getFangKindName(fang.Property);

				// パラメータ設定
				setMonsterParam(i+1);

				// ボタン押したときのために守護獣をセット
				objectData[i].spriteMonster.transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(fang);
			} else {
				// An empty slot is hidden by zero scale rather than by deactivating it.
				objectData[i].spriteMonster.transform.localScale=Vector3.zero;
				// スキル枠もアイコンに合わせて空にする
				objectData[i].spriteFangSkill.spriteName=objectData[i].spriteMonster.spriteName;
				objectData[i].spriteFang.spriteName=string.Empty;
				objectData[i].spriteFangSkill.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName=string.Empty;

				// ステータス表示を消す
				unsetMonsterParam(i+1);

				// ボタン押したときのために守護獣消す
				objectData[i].spriteMonster.transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(null);
			}
		}

		// 合計を算出
		calcTotalCost();
	}

	/// <summary>
	/// Maps a property string to a frame sprite. Any unlisted value gives an empty sprite name.
	/// </summary>
	internal static string getFangKindName(string property) {
		switch(property) {
		case "NONE": return "fang_base_none";
		case "FIRE": return "fang_base_red";
		case "WATER": return "fang_base_blue";
		case "TREE": return "fang_base_green";
		case "LIGHT": return "fang_base_light";
		case "DARK": return "fang_base_dark";
		default: return string.Empty;
		}
	}

	// モンスターのパラメータをセットする
	private void setMonsterParam(int fang_no) {
		int fang_index=fang_no-1;
		MonsterFang fang=PellevoLib.CS.Singleton<UserData>.Instance.EquipFangSets[equipNo][fang_index];

		// updateIcon only calls this for non-null slots, so this check only matters for other
		// callers.
		if(fang!=null) {
			// 合計計算に必要な情報を登録
			fangSet.Set(fang_no,fang.Cost,fang.BraveGuage,fang.Hp,fang.Attack,fang.Defense);

			// 表示
			objectData[fang_index].fangObject.SetActive(true);

			objectData[fang_index].labelMonsterName.text=fang.Name;
			objectData[fang_index].labelMonsterLevel.text=fang.Level.ToString();

			objectData[fang_index].labelMonsterHP.text=fang.Hp.ToString();
			objectData[fang_index].labelMonsterAttack.text=fang.Attack.ToString();
			objectData[fang_index].labelMonsterDefense.text=fang.Defense.ToString();
			objectData[fang_index].labelMonsterCost.text=fang.Cost.ToString();
			objectData[fang_index].labelMonsterBrave.text=fang.BraveGuage.ToString();
		}
	}

	/// <summary>
	/// Zeroes the slot's FangSet entry so that an empty slot adds nothing to the totals.
	/// </summary>
	private void unsetMonsterParam(int fang_no) {
		// 合計計算に必要な情報を登録
		fangSet.Clear(fang_no);

		int fang_index=fang_no-1;

		// 表示
		objectData[fang_index].fangObject.SetActive(false);

		objectData[fang_index].labelMonsterName.text=string.Empty;
		objectData[fang_index].labelMonsterLevel.text=string.Empty;
		objectData[fang_index].labelMonsterHP.text=string.Empty;
		objectData[fang_index].labelMonsterAttack.text=string.Empty;
		objectData[fang_index].labelMonsterDefense.text=string.Empty;
		objectData[fang_index].labelMonsterCost.text=string.Empty;
		objectData[fang_index].labelMonsterBrave.text=string.Empty;
	}

	private void calcTotalCost() {
		fangSet.CalcTotal();

		// Produces, for example, "25/30". When IsRyujinFesta is true, an NGUI colour tag [FFFF00]
		// comes before the maximum.
		labelCost.text=string.Empty+fangSet.totalCost+"/"+(!user.IsRyujinFesta() ? string.Empty : "[FFFF00]")+user.CostMax;
		labelBrave.text=string.Empty+fangSet.totalBrave;
		labelAdjustHP.text=string.Empty+fangSet.adjustMaxHP;
		labelAdjustAttack.text=string.Empty+fangSet.adjustAttack;
		labelAdjustDefense.text=string.Empty+fangSet.adjustDefense;
	}
	// ここまでView(モンスターアイコン表示)担当処理

	public void OpenSubMenu()
	{
		string name=UIButton.current.name;
		// The button name must end in two digits, so "Slot03" gives slot 3. Any other ending makes
		// int.Parse throw.
		targetEquipNo=int.Parse(name.Substring(name.Length-2,2));

		if(is_dialog_mode) {
			OpenDetail();
			return;
		}

		// 未装備なら、いらないやりとりしなくていいので、ここで交換開始
		if(fangSet.Cost(targetEquipNo)==0) {
			ChangeFang();
			return;
		}

		SoundManager.PlaySE("button_on");
		dialogSubMenu.SetActive(true);
		// Lets the back key call CloseSubMenu. CloseSubMenu, ChangeFang and UnequipFang each Pop
		// this entry.
		AndroidBackKeyManager.Push(gameObject,"CloseSubMenu");
	}
	public void CloseSubMenu()
	{
		if(is_dialog_mode) return;

		SoundManager.PlaySE("button_on");
		dialogSubMenu.SetActive(false);
		AndroidBackKeyManager.Pop();
	}

	public void AutoChangeFang()
	{
		SoundManager.PlaySE("button_on");

		panelBelt.SetActive(true);
		// The result always holds three entries, and they overwrite slots 0 to 2.
		var equip_fangs=CalcAutoChangeFang();
		PellevoLib.CS.Singleton<UserData>.Instance.EquipFangSets[equipNo][0]=equip_fangs[0];
		PellevoLib.CS.Singleton<UserData>.Instance.EquipFangSets[equipNo][1]=equip_fangs[1];
		PellevoLib.CS.Singleton<UserData>.Instance.EquipFangSets[equipNo][2]=equip_fangs[2];
		updateIcon();
	}
	private class FangParam {
		public int value;
		public int cost;
	}
	/// <summary>
	/// Scores each fang as Hp+Attack+Defense. It then tries every combination against CostMax and
	/// keeps the highest-scoring one.
	/// </summary>
	private List<MonsterFang> CalcAutoChangeFang() {
		int num_fang=PellevoLib.CS.Singleton<UserData>.Instance.Fangs.Count;
		List<FangParam> fangs=new List<FangParam>();
		foreach(MonsterFang f in PellevoLib.CS.Singleton<UserData>.Instance.Fangs) {
			FangParam fp=new FangParam();
			fp.cost=f.Cost;
			// 守護獣の値
			fp.value=f.Hp+f.Attack+f.Defense;

			fangs.Add(fp);
		}

		// 空き枠用のダミー(コスト0・値0)
		FangParam fp1=new FangParam();
		fp1.cost=0;
		fp1.value=0;
		// ダミーを2つ追加し、ダミーが選ばれた枠は空きとして扱う
		fangs.Add(fp1);
		// Two zero entries sit at indices num_fang and num_fang+1, so a combination can use fewer
		// than three real fangs.
		fangs.Add(fp1);

		int max_value=0;
		int max_index1=-1;
		int max_index2=-1;
		int max_index3=-1;

		// 3重ループですべての組み合わせを調べ、コスト上限に収まるもののうち値が最大のものを記憶
		int num_fang_fang=num_fang+1;
		int max_cost=user.CostMax;
		for(int i=0;i<num_fang;i++) {
			for(int j=i+1;j<num_fang_fang;j++) {
				for(int k=j+1;k<num_fang_fang+1;k++) {
					if(max_cost >= (fangs[i].cost+fangs[j].cost+fangs[k].cost)) {
						int _value=fangs[i].value+fangs[j].value+fangs[k].value;
						// The comparison is strict, so the first combination found wins a tie. If
						// no combination scores above 0, every index stays -1.
						if(_value>max_value) {
							max_value=_value;
							max_index1=i;
							max_index2=j;
							max_index3=k;
						}
					}
				}
			}
		}

		List<MonsterFang> ret=new List<MonsterFang>();

		// i never points at a dummy, so only the -1 case needs checking here.
		if(max_index1>=0) {
			ret.Add(PellevoLib.CS.Singleton<UserData>.Instance.Fangs[max_index1]);
		} else {
			ret.Add(null);
		}
		// Indices at num_fang or above are dummies and become empty slots.
		if(max_index2>=0 && max_index2<num_fang) {
			ret.Add(PellevoLib.CS.Singleton<UserData>.Instance.Fangs[max_index2]);
		} else {
			ret.Add(null);
		}
		if(max_index3>=0 && max_index3<num_fang) {
			ret.Add(PellevoLib.CS.Singleton<UserData>.Instance.Fangs[max_index3]);
		} else {
			ret.Add(null);
		}

		// 左から詰めて返す
		ret.Sort((MonsterFang a,MonsterFang b)=>{
			// nullは右詰めになるようにする
			int value_a=a==null ? 10000000 : a.Cost;
			int value_b=b==null ? 10000000 : b.Cost;
			return value_a-value_b;
		});

		return ret;
	}

	// 守護獣を変えるための関数
	public void ChangeFang()
	{
		// ボタン音
		SoundManager.PlaySE("button_on");

		// When reached directly from OpenSubMenu for an empty slot, no sub-menu is open and no
		// back-key entry is popped.
		if(dialogSubMenu.activeSelf) {
			dialogSubMenu.SetActive(false);
			AndroidBackKeyManager.Pop();
		}

		// The limit is the budget left once the current slot is ignored. With CostMax 30, a total
		// of 25 and a slot cost of 10, it gives 30-(25-10)=15.
		_monsterManager.limit_cost=user.CostMax-(fangSet.totalCost-fangSet.Cost(targetEquipNo));
		_monsterManager.SetEquipMode();

		// モンスター一覧を非表示に
		panelBelt.SetActive(false);
	}

	/// <summary>
	/// Sub-menu action. It removes the fang only if the slot is occupied, then closes the menu and
	/// its back-key entry.
	/// </summary>
	public void UnequipFang()
	{
		if(fangSet.Cost(targetEquipNo)>0) {
			UnequipMonster();
		}
		SoundManager.PlaySE("button_on");

		dialogSubMenu.SetActive(false);
		AndroidBackKeyManager.Pop();
	}

	public void OpenDetail()
	{
		// Does nothing for an empty slot.
		MonsterFang fang=PellevoLib.CS.Singleton<UserData>.Instance.EquipFangSets[equipNo][targetEquipNo-1];
		if(fang!=null) {
			_monsterManager._detailManager.Open(fang,3);
		}
	}

	public void SetEquipNo(int no) {
		equipNo=no;
		// The label shows the set number 1-based, so no=0 displays "No.1".
		labelSetNo.text="No."+(no+1);
	}
}
