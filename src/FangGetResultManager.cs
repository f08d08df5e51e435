/*
 * Lays out gacha results as a grid of icons under a scroll view and then reveals them one at a
 * time. MakeResultFangSprite and MakeResultStackItemSprite each clone the prefab into slot
 * make_no, record the clone and its fang in parallel arrays, and set fang_open_max to that slot,
 * so slots are expected to be filled from 0 upward. StartOpenFang starts Update's timed loop,
 * which calls openFang on the next slot each duration and pauses to show the detail dialog for a
 * newly discovered fang. Once the last slot has been checked, isFinish is set, and only then does
 * CloseDialog tear the grid down.
 */
using UnityEngine;

public class FangGetResultManager : MonoBehaviour {
  [SerializeField]
  private GameObject spriteFangPrefab;
  public  GameObject scrollView;
  public	GameObject fangDetail;
  public GameObject objectFang11th;
  //最大5行増やす
  private int column=2;
  private int row=5;
  /// <summary>
  /// Slots are indexed by make_no, so callers stay below 100 items; fangs holds null for rewards
  /// that are not fangs.
  /// </summary>
  private GameObject[] objFang = new GameObject[100];
  private MonsterFang[] fangs = new MonsterFang[100];
  /// <summary>
  /// fang_open_counter is the next slot to reveal; fang_open_max is the last filled slot and stays
  /// -1 until one is made.
  /// </summary>
  private int fang_open_counter=0;
  private int fang_open_max=-1;
  private bool is_open=false;
  private float fang_open_starttime=0;
  private float fang_open_durationtime = 0.6f;
  [SerializeField]
  private float spriteFangMakeDuration=0.6f;
  public bool isFinish=false;

  // Use this for initialization
  void Start () {
  }
  
  public bool IsFangOpenAnimation(){
    return (fang_open_counter <= fang_open_max && isFinish);
  }

  // Update is called once per frame
  void Update () {
    if(is_open){
      //ダイアログが出ていたら放置
      if(fangDetail.activeInHierarchy){
        // While the detail dialog is up, the timer is held half a duration behind. After the
        // dialog closes, the next reveal comes half a duration later (0.3 s with 0.6) instead of
        // at once.
        fang_open_starttime=Time.time - (fang_open_durationtime/2f); 
      } else {
        // The loop runs up to max+1 so the last revealed slot still gets its discovery check
        // before finishing.
        if(fang_open_counter <= fang_open_max+1 && fang_open_starttime + fang_open_durationtime < Time.time) {
          //パカッと言う音を出したい
          if(fang_open_counter > 0){
            // This checks the slot revealed on the previous step. A new fang has Discovery cleared
            // so it is shown only once, opens the detail at page 4, and plays a sound by rarity
            // band: rarity 5 gives (5+1)/2 = 3 and rarity 4 gives 2. Returning without advancing
            // lets the active dialog hold the timer.
            if(fangs[fang_open_counter-1] != null && fangs[fang_open_counter-1].Discovery){
              fangs[fang_open_counter-1].Discovery = false;
              fangDetail.GetComponent<MonsterDetailManager>().Open(fangs[fang_open_counter-1],4);
              SoundManager.PlaySE("gachaRarity" + (((fangs[fang_open_counter-1].Rarity+1)/2)));
              fangDetail.GetComponent<Animation>().Play();
              return;
            }else{
              // isFinish is set only after every slot is revealed and the last one needed no
              // dialog.
              if(fang_open_counter == (fang_open_max+1)){
                isFinish=true;
              }
            }
          }
          if(fang_open_counter <= fang_open_max) {
            openFang(fang_open_counter);
            fang_open_counter++;
            fang_open_starttime = Time.time;
          }
        }
      }
    }
  }
  
  public void StartOpenFang()
  {
    // Does nothing until at least one slot has been made.
    if(fang_open_max > -1){
      isFinish=false;
      is_open = true;
      fang_open_starttime = Time.time;
    }
  }

  public void MakeResultFangSprite(int make_no,MonsterFang mf,bool disp_top=false,bool disp_one=false){
    // Each page holds ten slots in two rows of five, 120 apart, and each page sits 640 further
    // right. For example, make_no 13 gives x=3, y=1 and the position (1140, 65), and make_no 7
    // gives (380, -55).
    int x = make_no%10;
    int y = make_no/10;
    var position = new Vector3(((x%5)*120)+140+(y*640),((x/5) * -120)+65,0);

    GameObject objFangClone = (GameObject)GameObject.Instantiate(spriteFangPrefab,position,Quaternion.identity);

    // disp_top and disp_one replace the grid spot with a fixed position. The clone was
    // instantiated at the grid spot but moves here when its localPosition is set below.
    if(disp_top){
      position=new Vector3(380f,200,0);
    }else if(disp_one){
      position=new Vector3(380f,0,0);
    }
    if(objFangClone != null){
      //レアリティに合わせてエフェクトを変えよう
      GameObject objFang=Util.FindName(objFangClone,"Sprite(Fang)");
      //Plus表示
      if(objFang != null){
        UISprite usp=objFang.GetComponent<UISprite>();
        if(usp != null){
          // Rarity 5 and up, and rarity 3 to 4, each get their own frame sprite; lower rarities
          // keep the prefab's sprite.
          if(mf.Rarity >= 5){
            usp.spriteName="mc_item_fang_r3";
          }else if(mf.Rarity >= 3){
            usp.spriteName="mc_item_fang_r2";
          }
        }
        
        if(mf.PlusHp+mf.PlusAttack+mf.PlusDefense >0){
          GameObject objPlusLvBase=objFang.transform.FindChild("Sprite(Plus)").gameObject;
          objPlusLvBase.SetActive(true);
          
          GameObject objPlusLabel = objFangClone.transform.FindChild("Sprite(FangResult)/Sprite(PlusBase)/Label(Plus)").gameObject;
          objPlusLabel.GetComponent<UILabel>().text="+"+(mf.PlusHp+mf.PlusAttack+mf.PlusDefense);
          objPlusLabel.transform.parent.gameObject.SetActive(true);
        }
      }
    }

    objFangClone.transform.parent = scrollView.transform;
    objFangClone.transform.localPosition = position;
    objFangClone.transform.localScale = spriteFangPrefab.transform.localScale;
    //Positon、
    TweenPosition tp=objFangClone.GetComponent<TweenPosition>();
    // Both ends of the tween are the final position, so it does not move the icon. Its delay grows
    // with the column: x=3 with a 0.6 s duration waits 1.8 s. Only the first page plays it, and
    // later pages disable it.
    tp.delay=x * spriteFangMakeDuration;
    tp.duration=spriteFangMakeDuration;
    tp.to=position;
    tp.from=position;
    if(y==0){
      tp.PlayForward();
      tp.ResetToBeginning();
    }else{
      tp.PlayReverse();
      tp.ResetToBeginning();
      tp.enabled=false;
    }


    GameObject objResultSprite = objFangClone.transform.FindChild("Sprite(FangResult)").gameObject;
    string spriteName = "fang_icon_" + mf.CardId;
    UIAtlas atlas = FangIconManager.Instance.GetAtlas(spriteName);
    if(atlas != null){
      objResultSprite.GetComponent<UISprite>().atlas = atlas;
      objResultSprite.GetComponent<UISprite>().spriteName = spriteName;
    }
    objResultSprite.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = FangIconManager.Instance.GetFangBackSpriteName(mf.Property,mf.Rarity);
    objFang[make_no] = objFangClone;
    fangs[make_no]=mf;
    // Raising fang_open_max to this slot is what lets Update reveal it; a lower make_no passed
    // later would shorten the sequence.
    fang_open_max = make_no;

    GameObject objFangSprite = objFangClone.transform.FindChild("Sprite(Fang)").gameObject;
    GameObject objLightSprite = objFangClone.transform.FindChild("Sprite(Light)").gameObject;
    
    TweenAlpha tAlphaResultSprite = objResultSprite.GetComponent<TweenAlpha>();
    TweenAlpha tAlphaFangSprite = objFangSprite.GetComponent<TweenAlpha>();
    TweenScale tScaleLightSprite = objLightSprite.GetComponent<TweenScale>();
    // The fade and light tweens are reset to their start so the icon waits for openFang to play
    // them forward.
    tAlphaResultSprite.delay=0.5f;
    tAlphaFangSprite.delay=0.5f;
    tScaleLightSprite.delay =0;
    tAlphaResultSprite.ResetToBeginning();
    tAlphaFangSprite.ResetToBeginning();
    tScaleLightSprite.ResetToBeginning();
  }

  public void MakeResultStackItemSprite(int make_no,bool disp_one,UserData.PresentStackItem psi,int gold=0,string mcname=""){
    int x = make_no%10;
    int y = make_no/10;
    var position = new Vector3(((x%5)*120)+140+(y*640),((x/5) * -120)+65,0);

    if(disp_one){
      position=new Vector3(380f,0,0);
    }
    GameObject objIconClone = (GameObject)GameObject.Instantiate(spriteFangPrefab,position,Quaternion.identity);
    if(objIconClone != null){
      //レアリティに合わせてエフェクトを変えよう
      GameObject objFang=Util.FindName(objIconClone,"Sprite(Fang)");
      if(objFang != null){
        UISprite usp=objFang.GetComponent<UISprite>();
        if(usp != null){
          usp.spriteName="mc_treasure";
        }
      }
    }

    objIconClone.transform.parent = scrollView.transform;
    objIconClone.transform.localPosition = position;
    objIconClone.transform.localScale = spriteFangPrefab.transform.localScale;
    //Positon
    TweenPosition tp=objIconClone.GetComponent<TweenPosition>();
    tp.delay=x * spriteFangMakeDuration;
    tp.duration=spriteFangMakeDuration;
    tp.to=position;
    tp.from=position;
    if(y==0){
      tp.PlayForward();
      tp.ResetToBeginning();
    }else{
      tp.PlayReverse();
      tp.ResetToBeginning();
      tp.enabled=false;
    }


    GameObject objResultSprite = objIconClone.transform.FindChild("Sprite(FangResult)").gameObject;
    // The icon name falls back from the stack item id, to mcname, to the gold sprite; when psi and
    // mcname are both given, the stack item wins.
    string spriteName = "mc_item_gold";    
    if (!string.IsNullOrEmpty(mcname)) {
      spriteName = mcname;
    }
    if(psi != null){
      spriteName = "mc_stack_item" + psi.Id;
    }
    UIAtlas atlas = MapChipsIconManager.Instance.GetAtlas(spriteName);
    if(atlas != null){
      objResultSprite.GetComponent<UISprite>().atlas = atlas;
      objResultSprite.GetComponent<UISprite>().spriteName = spriteName;
    }
    objResultSprite.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = "fang_icon_empty";
    objFang[make_no] = objIconClone;
    // A null fang means Update and openFang never treat this slot as a discovery.
    fangs[make_no]=null;
    fang_open_max = make_no;
    
    GameObject objFangSprite = objIconClone.transform.FindChild("Sprite(Fang)").gameObject;
    GameObject objLightSprite = objIconClone.transform.FindChild("Sprite(Light)").gameObject;
    
    TweenAlpha tAlphaResultSprite = objResultSprite.GetComponent<TweenAlpha>();
    TweenAlpha tAlphaFangSprite = objFangSprite.GetComponent<TweenAlpha>();
    TweenScale tScaleLightSprite = objLightSprite.GetComponent<TweenScale>();
    tAlphaResultSprite.delay=0.5f;
    tAlphaFangSprite.delay=0.5f;
    tScaleLightSprite.delay =0;
    tAlphaResultSprite.ResetToBeginning();
    tAlphaFangSprite.ResetToBeginning();
    tScaleLightSprite.ResetToBeginning();
  }

  /// <summary>
  /// Plays the tweens prepared at creation and shows the New mark while the fang's Discovery flag
  /// is still set; Update clears that flag one step later.
  /// </summary>
  private void openFang(int no){
    GameObject objIconClone = objFang[no];
    GameObject objResultSprite = objIconClone.transform.FindChild("Sprite(FangResult)").gameObject;
    GameObject objFangSprite = objIconClone.transform.FindChild("Sprite(Fang)").gameObject;
    GameObject objLightSprite = objIconClone.transform.FindChild("Sprite(Light)").gameObject;
    
    TweenAlpha tAlphaResultSprite = objResultSprite.GetComponent<TweenAlpha>();
    TweenAlpha tAlphaFangSprite = objFangSprite.GetComponent<TweenAlpha>();
    TweenScale tScaleLightSprite = objLightSprite.GetComponent<TweenScale>();
    tAlphaResultSprite.PlayForward();
    tAlphaFangSprite.PlayForward();
    tScaleLightSprite.PlayForward();
    if(fangs[no] != null && fangs[no].Discovery){
      GameObject objNewFang = objResultSprite.transform.FindChild("Sprite(New)").gameObject;
      objNewFang.SetActive(true);
    }
    SoundManager.PlaySE("appearDungeon");
    
  }

  public void CloseDialog(){
    if(isFinish){
      SoundManager.PlayBGM("bgm_home");
      this.gameObject.SetActive(false);
      
      // Destroys every clone from slot 0 to fang_open_max and empties both arrays before the next
      // gacha.
      for(int i=0; i<=fang_open_max; i++){
        Destroy (objFang[i]);
        objFang[i] = null;
        fangs[i] = null;
      }
      this.fang_open_counter=0;
      this.fang_open_max=0;
      this.is_open = false;


      HomeManager.Instance.UpdateUserAllForce();
      //スペシャルカットイン再生
      HomeManager.Instance.StartCheckSpecialCutin();
    }
  }

  public void SetActiveFang11thObject(bool active) {
    if (this.objectFang11th != null) this.objectFang11th.SetActive(active);
  }
}
