/*
 * Drives the home screen's footer tabs: it highlights the chosen tab, switches to its screen, and
 * shows an alert on the dungeon tab. A press, or OnChangeButton during the tutorial, finds the tab
 * by name, lights and animates it, and asks checkMoveMode whether a switch is needed. If so, it
 * closes the current dialog and runs changeNextMode, which locks the screen and opens the target
 * after a short wait. OnEnable starts a coroutine that waits for user and stage data before
 * deciding the dungeon alert.
 */
using UnityEngine;
using System.Collections;
using PellevoLib.CS;

public class FooterButtonManager : MonoSingleton<FooterButtonManager> {
  public GameObject[] footerButton = new GameObject[6];
  public WindowBackManager backManager;
  private bool is_wait_next = false;
  private bool is_footer_disable;
  public GameObject objAlertDungeon;

  private HomeManager homeManager
  {
    get { return HomeManager.instance; }
  }

	// Use this for initialization
	void Start () {
    Vector3 pos = footerButton[0].transform.localPosition;
    // Keeps the first button's x but sets its local y and z to 0.
    footerButton[0].transform.localPosition = new Vector3(pos.x,0,0);
	}
	
	// Update is called once per frame
	void Update () {
	}

  void OnEnable() {
    StartCoroutine(this.OnCheckNewDungeon());
  }
  
  IEnumerator OnCheckNewDungeon() {

    // Polls once a frame until both singletons exist and report their data ready.
    while (
      UserData.Instance == null || 
      ! UserData.Instance.IsReady || 
      StageDataManager.Instance == null ||
      ! StageDataManager.Instance.isBinded
    ) {
      yield return 0;
    }
    
    bool is_disp_alert = false;
    var current_area_no = UserData.Instance.AreaNo;
    
    // Leaves the alert hidden when the current area is beyond the unlocked maximum or has no stage
    // data.
    if (int.Parse(UserData.Instance.Settings.MaxAreaNo) < current_area_no || StageDataManager.Instance.areas.Count <= current_area_no) {
      // 最大エリアに未到達. アラートは存在しない.
      this.objAlertDungeon.SetActive(false);
      yield break;
    }
    
    var areaData = StageDataManager.Instance.areas[current_area_no];
    
    var areaId = areaData.areaId;
    var dungeons = StageDataManager.Instance.areaDataDict[areaId].dungeons;
    
    // 攻略状況がわかるダンジョンデータ.
    int latest_dungeon_no = UserData.Instance.DungeonNo;
    
    // The alert shows if any dungeon from 0 to the player's latest dungeon in this area has a
    // stored status below 2; a missing key reads as 0.
    for (int no = 0; no <= latest_dungeon_no; no++) {
      var dungeonId = dungeons[no].id;
      // PlayerPrefから現在の攻略状況を取得.
      if (PellevoLib.CS.PlayerPrefs.GetInt("dungeon_info_" + dungeonId, 0) < 2/* 2: クリア済み */) {
        is_disp_alert = true;
      }
    }
    this.objAlertDungeon.SetActive(is_disp_alert);
    
    yield break;
  }
  
  public void OnPushButton() {
    //ボタン無効中
    if(is_footer_disable){
      return;
    }
    //デモ中
    if (this.backManager.IsDemo()) return;
    //待ち中
    if (this.is_wait_next) return;
    
    SoundManager.PlaySE("button_home");

    string name = UIButton.current.name;
    // Tabs match by GameObject name. The pressed tab gets its On sprite and a 3 fps animation, and
    // every other tab is switched off and frozen at 0 fps.
    for(int i=0;i<footerButton.Length;i++){
      if(name.Equals(footerButton[i].name)){
        footerButton[i].transform.parent.FindChild("Sprite(On)").gameObject.SetActive(true);
        footerButton[i].GetComponent<UISpriteAnimation>().framesPerSecond=3;
        //次の画面に切り替える
        if(checkMoveMode(i)){
          // Only the home tab, index 0, passes true to CloseDialog; opening the dungeon tab also
          // hides its alert.
          homeManager.CloseDialog(i == 0 ? true : false);
          StartCoroutine(changeNextMode(i));
          if (i == 1)
            this.objAlertDungeon.SetActive(false);
        }
      }else{
        footerButton[i].transform.parent.FindChild("Sprite(On)").gameObject.SetActive(false);
        footerButton[i].GetComponent<UISpriteAnimation>().framesPerSecond=0;
      }
    }
  }
  /**
   *チュートリアル用
   *このボタンを押したのと同じ挙動になる
   */
  public void OnChangeButton(string target_name) {

    // Behaves like OnPushButton but picks the tab by name and skips the disabled, demo and waiting
    // checks.
    SoundManager.PlaySE("button_home");
    for(int i=0;i<footerButton.Length;i++){
      if(target_name.Equals(footerButton[i].name)){
        footerButton[i].transform.parent.FindChild("Sprite(On)").gameObject.SetActive(true);
        footerButton[i].GetComponent<UISpriteAnimation>().framesPerSecond=3;
        //次の画面に切り替える
        if(checkMoveMode(i)){
          homeManager.CloseDialog(i == 0 ? true : false);
          StartCoroutine(changeNextMode(i));
          if (i == 1)
            this.objAlertDungeon.SetActive(false);
        }
      }else{
        footerButton[i].transform.parent.FindChild("Sprite(On)").gameObject.SetActive(false);
        footerButton[i].GetComponent<UISpriteAnimation>().framesPerSecond=0;
      }
    }    
  }

  /**
   *チュートリアル用
   *切り替わるボタンを光らせるだけ
   */
  public void OnSelectingButton(string target_name) {
    // Only the highlight changes; no screen switch happens.
    for(int i=0;i<footerButton.Length;i++){
      if(target_name.Equals(footerButton[i].name)){
        footerButton[i].transform.parent.FindChild("Sprite(On)").gameObject.SetActive(true);
        footerButton[i].GetComponent<UISpriteAnimation>().framesPerSecond=3;
      }else{
        footerButton[i].transform.parent.FindChild("Sprite(On)").gameObject.SetActive(false);
        footerButton[i].GetComponent<UISpriteAnimation>().framesPerSecond=0;
      }
    }
  }

  /// <summary>
  /// Runs the same switch as changeNextMode, but at once, with no screen lock or wait.
  /// </summary>
  private void changeNextModeNow(int mode) {
    homeManager.PlayBgm("bgm_home");
    
    switch(mode) {
      case 0: //HOME
        break;
      case 1: //DUNGEON
        homeManager.OpenAreaSelect();
        break;
      case 2: //FANG
        homeManager.OpenMonsterMenu();
        break;
      case 3: //SHOP
        homeManager.OpenShop();
        break;
      case 4: //GASHA
        homeManager.OpenGacha();
        break;
      case 5: //OPTION
        homeManager.OpenOption();
        break;
      case 6://PVP
        homeManager.OpenPvp();
        break;
    }
  }
  
  private IEnumerator changeNextMode(int mode){
    // The screen stays locked, and is_wait_next blocks further presses, for the 0.3 s wait.
    // Unlocking waits one more frame after the target screen opens. Case 0 opens nothing here.
    WindowManager.LockScreen();

    homeManager.PlayBgm("bgm_home");

    is_wait_next = true;
    yield return new WaitForSeconds(0.3f);

    switch(mode){
      case 0: //HOME
        break;
      case 1: //DUNGEON
        homeManager.OpenAreaSelect();
        break;
      case 2: //FANG
        homeManager.OpenMonsterMenu();
        break;
      case 3: //SHOP
        homeManager.OpenShop();
        break;
      case 4: //GASHA
        homeManager.OpenGacha();
        break;
      case 5: //OPTION
        homeManager.OpenOption();
        break;
      case 6://PVP
        homeManager.OpenPvp();
        break;
    }

    is_wait_next = false;

    yield return 0;
    WindowManager.UnlockScreen();
  }

  private bool checkMoveMode(int mode){
    // Returns false when the target screen is already showing, so nothing reopens. Instead, the
    // fang tab (only when no window frame is open) and the shop tab reset their screen to its top
    // menu. For PVP, any open frame blocks the switch.
    switch(mode){
      case 0: //HOME
        break;
      case 1: //DUNGEON
        if(homeManager.panelDungeonSelect.activeSelf){
          return false;
        }
        break;
      case 2: //FANG
        if(homeManager.panelMonsterMenu.activeSelf){
          if(!WindowManager.HasFrame()){
            homeManager.panelBeltDialog.GetComponent<PanelBeltDialog>().UpdateFangSet();
            homeManager._monsterManager.SetTopMenuMode();
            return false;
          }
        }
        break;
      case 3: //SHOP
        if(homeManager.panelShop.activeSelf){
          homeManager._shopManager.SetTopMenuMode();
          return false;
        }
        break;
      case 4: //GASHA
        if(homeManager.panelGacha.activeSelf){
          return false;
        }
        break;
      case 5: //OPTION
        if(homeManager.panelOption.activeSelf){
          return false;
        }
        break;
      case 6://PVP
        if(WindowManager.HasFrame()){
          return false;
        }
        break;
    }
    return true;
  }

  /// <summary>
  /// Also sets is_footer_disable so OnPushButton ignores clicks.
  /// </summary>
  public void SetFooterDisable(){
    this.is_footer_disable=true;
    for(int i=0;i<footerButton.Length;i++){
      footerButton[i].GetComponent<UIButton>().isEnabled = false;
    }
  }
  public void SetFooterEnable(){
    this.is_footer_disable=false;
    for(int i=0;i<footerButton.Length;i++){
      footerButton[i].GetComponent<UIButton>().isEnabled = true;
    }
  }

  void OnApplicationPause(bool pauseStatus){
    // Only on resume, each button's sprite animation is rewound; missing buttons or animations are
    // skipped.
    if(pauseStatus) return;
    for (int i=0; i<this.footerButton.Length; i++) {
      if (this.footerButton[i] == null) continue;
      var ani = this.footerButton[i].GetComponent<UISpriteAnimation>();
      if (ani == null) continue;
      ani.ResetToBeginning();
    }
  }
}
