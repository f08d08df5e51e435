/*
 * Gives simple dialogs their shared open, close and toggle handling. Opening and closing play the
 * button sound, switch the object on or off, and keep the Android back-key stack in step;
 * per-dialog extras are keyed on the object's name. OnCheckNameOpen gates the nearby-friend
 * feature. When DeferInitLocation is set, it asks for location consent once, then startLocation
 * checks the player name, the first equipped fang and the user's location setting, in that order.
 * Only when all three pass does it start location updates and open the friend screen.
 */
using UnityEngine;

public class GeneralDialogManager : MonoBehaviour
{
    public bool IsEnableBackKey = false;

    bool is_accept_location = false;
    // Update is called once per frame
    void Update()
    {

    }

    public void OnClose(){
      SoundManager.PlaySE("button_on");
      gameObject.SetActive(false);
      // This pops the entry pushed by OnOpen or OnEnable. The tutorial check runs only after the
      // dialog is already hidden and popped.
      AndroidBackKeyManager.Pop();                    // Android BackKey Pop

      if(name=="TutorialConfirmDialog")
      {
          // チュートリアル開始０
          MonoSingleton<HomeManager>.Instance.StartTutorial0();
          return;
      }
    }

    public void OnOpen(){
      SoundManager.PlaySE("button_on");
      gameObject.SetActive(true);
      AndroidBackKeyManager.Push(gameObject, "OnClose");            // Android BackKey Push
    }

    /// <summary>
    /// Toggles visibility without touching the back-key stack, unlike OnOpen and OnClose.
    /// </summary>
    public void OnSwitch(){
      SoundManager.PlaySE("button_on");
      if(gameObject.activeSelf)
      {
          gameObject.SetActive(false);
      }
      else
      {
          gameObject.SetActive(true);
      }
    }

    public void OnSwitchDebug(){
      PellevoLib.CS.Configure.Condition("Dev", () => {
          SoundManager.PlaySE("button_on");
          if(gameObject.activeSelf)
          {
              gameObject.SetActive(false);
          }
          else
          {
              gameObject.SetActive(true);
          }
      });
    }

    public void OnCheckAndClose()
    {
        // The active check stops an already hidden dialog from popping a back-key entry again.
        if(gameObject.activeSelf)
        {
            gameObject.SetActive(false);
            AndroidBackKeyManager.Pop();                    // Android BackKey Pop
        }
    }

    void startLocation()
    {
        var equip_fang = PellevoLib.CS.Singleton<UserData>.Instance.EquipFangs[0];
        if (string.IsNullOrEmpty(PellevoLib.CS.Singleton<UserData>.Instance.Name))
        {
            OptionManager.ShowInitName();
        }
        else if (equip_fang == null)
        {
            CommonDialog.Instance.Open2(
                "ファングエラー",
                "ファングが装着されていません。\n\nこの機能を使うには何かファングを装着する必要があります。\nファングを装着して頂き、\n再度お試し下さい。",
                (int n) => {
                    // The help link opens only when the callback receives 0; any other value does
                    // nothing here.
                    if (n == 0)
                    {
                        MonoSingleton<HomeManager>.Instance.OpenUrl(PellevoLib.CS.Configure.Get<string>("Gacha.FriendGachaHelpFang", null));
                    }
                },
                "ヘルプ",
                "閉じる"
            );
        }
        else if (!LocationWrapper.IsEnableByUser)
        {
            CommonDialog.Instance.Open2(
                "位置情報機能オフ",
                "位置情報が取得出来ませんでした\n\nこの機能を使うには位置情報の機能をオンにする必要があります。\n設定を変更して頂き、\n再度お試し下さい。",
                (int n) => {
                    if (n == 0)
                    {
                        MonoSingleton<HomeManager>.Instance.OpenUrl(PellevoLib.CS.Configure.Get<string>("Gacha.FriendGachaHelp", null));
                    }
                },
                "ヘルプ",
                "閉じる"
            );
        }
        else
        {
            LocationWrapper.Start ();
            MonoSingleton<HomeManager>.Instance.StartOpenFriendTop();
        }
    }

    public void OnCheckNameOpen()
    {
        SoundManager.PlaySE("button_on");

        // Consent is kept only in this component's field, so it lasts as long as this instance and
        // is asked again for a new one.
        if (is_accept_location)
        {
            startLocation();
            return;
        }

        if (PellevoLib.CS.Configure.GetBool("DeferInitLocation", false))
        {
            CommonDialog.Instance.Open2(
                "位置情報送信確認",
                "\n近くの友達を探すため、\n位置情報を取得します。\n\n位置情報を取得して\n送信してもよろしいですか？",
                (int n) => {
                    if (n == 0)
                    {
                        is_accept_location = true;
                        startLocation();
                    }
                },
                "はい",
                "いいえ"
            );
        }
        else
        {
            startLocation();
        }
    }

    void OnEnable()
    {
        // 強制的に戻る表示をする
        if(name=="TutorialOverDialog"){
            // The forced push runs each time the tutorial-over dialog becomes active, so OnClose
            // is bound to the back key even though OnOpen was never called.
            AndroidBackKeyManager.PushForce(gameObject, "OnClose");            // Android BackKey PushForce
        }
    }
}
