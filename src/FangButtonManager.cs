/*
 * Draws a fang as a tappable NGUI icon and turns a held press into a long-tap event. Each frame,
 * Update first checks the press timer and then redraws, but only if the fang changed since the
 * last draw: the fang setter raises the dirty flag and Refresh clears it at the end. A long tap
 * opens the home screen's monster detail for the fang and pushes this manager to subscribers of
 * onLongTap.
 */
using UnityEngine;
using UniRx;


public class FangButtonManager : MonoBehaviour {
  public UISprite iconSprite;
  public UISprite backSprite;
  public UISprite fangSprite;
  public UISprite attributeSprite;
  public UILabel labelPlus;
  public UILabel labelLevel;
  public int index;
  public bool othersFang;
  
	private MonsterFang _fang;
  /// <summary>
  /// Backs onLongTap and emits this manager once per long press.
  /// </summary>
  private Subject<FangButtonManager> longTapSubject = new Subject<FangButtonManager>();
	private bool dirty = true;
  private UIButton button;
  private float pressTime;
  public bool isOpenDetail = true;
  
	public IObservable<FangButtonManager> onLongTap {
		get { return this.longTapSubject;}
	}
	
	public MonsterFang fang {
		get { return this._fang;}
		
		set {
			if (value != this._fang) {
				this.dirty = true;
				this._fang = value;
			}
		}
	}

  void Awake() {
    // Both DetectLongTap and Refresh use this button, so the GameObject must carry a UIButton.
    this.button = this.gameObject.GetComponent<UIButton>();
  }
	
	void Update() {
    this.DetectLongTap();
		this.Refresh();
	}
  
  void DetectLongTap() {
    if (TutorialController.isTutorial)
    {
      return;
    }
    // pressTime grows by frame time while the button is held. Once it passes 0.36 s the detail
    // opens and the event fires. Setting it to -1000 stops the same press from firing again, and
    // releasing the button resets it to 0.
    if (this.button.state == UIButtonColor.State.Pressed) {
      this.pressTime += Time.deltaTime;
      if (this.pressTime > 0.36f) {
        if (this.isOpenDetail && this.fang != null) {
          // Detail page 5 is used for the player's own fang and page 6 when othersFang is set.
          int page = 5;
          if (othersFang)
          {
            page = 6;
          }
          HomeManager.instance._monsterManager._detailManager.Open(this.fang, page);
        }
        this.longTapSubject.OnNext(this);
        this.pressTime = -1000;
      }
    } else {
      this.pressTime = 0;
    }
  }
  
	private void Refresh() {
		if (!this.dirty) return;
		
		// 所持animalがない.
		if (this.fang == null) {
			this.iconSprite.spriteName = string.Empty;
			this.backSprite.spriteName = string.Empty;
      if (this.labelLevel != null) {
        this.labelLevel.text = string.Empty;
        this.labelLevel.gameObject.SetActive(false);
      }

      if (this.labelPlus != null) {
        this.labelPlus.transform.parent.gameObject.SetActive(false);
      }
      if (this.attributeSprite != null) {
        this.attributeSprite.gameObject.SetActive(false);
      }
		} else {
      if (FangIconManager.Instance != null) {
  			string spriteName = "fang_icon_" + this.fang.CardId;
  			UIAtlas atlas = FangIconManager.Instance.GetAtlas(spriteName);
  			this.iconSprite.atlas = atlas;
  			this.iconSprite.spriteName = spriteName;
  			this.backSprite.spriteName = DfangUtil.GetFangBackSpriteName(this.fang);
      }

      if (this.labelLevel != null) {
        this.labelLevel.gameObject.SetActive(true);
        // At max level the text is wrapped in NGUI colour tags, for example
        // "[FFE600]Lv.50[FFFFFF]"; below max it is plain, as in "Lv.12".
        if (this.fang.Level == this.fang.MaxLevel) {
          this.labelLevel.text = "[FFE600]Lv." + this.fang.Level + "[FFFFFF]";
        } else {
          this.labelLevel.text = "Lv." + this.fang.Level;
        }
      }
      
      if (this.labelPlus != null) {
        // The badge shows the sum of the three plus stats, so 2 + 1 + 0 gives "+3"; a zero sum
        // hides the badge's parent.
        int plus = this.fang.PlusHp + this.fang.PlusAttack + this.fang.PlusDefense;
        if (plus > 0) {
          this.labelPlus.text = "+" + plus;
          this.labelPlus.transform.parent.gameObject.SetActive(true);
        } else {
          this.labelPlus.transform.parent.gameObject.SetActive(false);
        }
      }
      
      if (this.attributeSprite != null) {
        // The sprite is hidden first, so it stays off unless an attribute Id contains "type"; only
        // the first match is drawn.
        this.attributeSprite.gameObject.SetActive(false);
        if (this.fang.PvpAttributes != null) {
          foreach (var pvpAttribute in this.fang.PvpAttributes) {
            if (pvpAttribute.Id.Contains ("type")) {
              string spriteName = "fang_icon2_" + pvpAttribute.Id;
              this.attributeSprite.atlas = FangIconManager.Instance.GetAtlas (spriteName);
              this.attributeSprite.spriteName = spriteName;
              this.attributeSprite.MakePixelPerfect ();
              this.attributeSprite.gameObject.SetActive (true);
              break;
            }
          }
        }
      }
    }
    
    // The button's normal and pressed sprites follow the icon so NGUI state changes keep showing
    // this fang (or nothing when there is no fang).
    this.button.normalSprite = this.iconSprite.spriteName;
    this.button.pressedSprite = this.iconSprite.spriteName;
    
    if (this.fangSprite != null) {
      if (this.fang == null) {
        this.fangSprite.spriteName = string.Empty;
      } else {
        this.fangSprite.spriteName = DfangUtil.GetFangSpriteNameByProperty(this.fang.Property);
      }
    }
		
		this.dirty = false;
	}
}
