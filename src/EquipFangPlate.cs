/*
 * Shows one equipped fang's stats in a row of NGUI labels and passes the same fang to a
 * FangButtonManager for its icon. Update calls Redraw every frame, and Redraw does its work only
 * while the dirty flag is set; assigning a different fang through the property sets that flag.
 */
using UnityEngine;


public class EquipFangPlate : MonoBehaviour {
  public FangButtonManager fangButton;
  public UILabel nameLabel;
  public UILabel costLabel;
  public UILabel levelLabel;
  public UILabel braveLabel;
  public UILabel hpLabel;
  public UILabel attackLabel;
  public UILabel defenseLabel;
  public int index;
  
  private MonsterFang _fang;
  private bool dirty = true;
  
  public MonsterFang fang {
    get { return this._fang;}
    set {
      // Reassigning the same instance leaves dirty untouched; a new fang or null flags the plate
      // for a redraw.
      if (this._fang != value) {
        this.dirty = true;
        this._fang = value;
      }
    }
  }
  
  void Update() {
    this.Redraw ();	
  }
  
  private void Redraw() {
    if (!this.dirty) return;
    
    this.fangButton.fang = this.fang;
    
    if (this.fang != null) {
      this.nameLabel.text = this.fang.Name;
      this.costLabel.text = "" + this.fang.Cost;
      this.levelLabel.text = "" + this.fang.Level;
      this.braveLabel.text = "" + this.fang.BraveGuage;
      this.hpLabel.text = "" + this.fang.Hp;
      this.attackLabel.text = "" + this.fang.Attack;
      this.defenseLabel.text = "" + this.fang.Defense;
    } else {
      // A null fang blanks every label instead of keeping the previous fang's values.
      this.nameLabel.text = string.Empty;
      this.costLabel.text = string.Empty;
      this.levelLabel.text = string.Empty;
      this.braveLabel.text = string.Empty;
      this.hpLabel.text = string.Empty;
      this.attackLabel.text = string.Empty;
      this.defenseLabel.text = string.Empty;
    }
  }
}
