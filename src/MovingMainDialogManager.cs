/*
 * Implements the transfer-code main frame. When pushed it sets a grey home background and header,
 * and on activation it updates the home header and guide text and hides the information panel.
 * Publishing asks the web API to create a code; on a "success" result it pushes the publish frame
 * and fills that frame's code and expiry labels from the response, and any other result shows an
 * error dialog with the server message. Using a code only pushes the confirm frame.
 */
using UnityEngine;
using System;
using Newtonsoft.Json.Linq;
using UniRx;

public class MovingMainDialogManager : MonoBehaviour, WindowManager.IFrameWindow
{
    public void OnFrameStart(FrameOption opt)
    {
        opt.Background = "home";
        opt.BackgroundColor = Color.gray;
        opt.HeaderTitle = "引き継ぎコード";
    }

    public void OnFrameActivate()
    {
        // When no HomeManager instance is present, activation skips the header, panel and guide
        // updates.
        var mgr = MonoSingleton<HomeManager>.instance;
        if (mgr == null)
            return;

        mgr.updateHeader("引き継ぎコード");
        mgr.informationManager.gameObject.SetActive(false);
        mgr.labelGuide.text = "引き継ぎコードの発行、使用を行います";
    }

    public void OnFrameDeactivate()
    {
    }

    public void OnFrameFinish()
    {
    }

    public void OnInfoClick()
    {
        MonoSingleton<HomeManager>.instance.OpenWebView(
            "http://portal.example/moving_code",
            "引継ぎコード");
    }

    public void OnPublishClick()
    {
        MonoAutoSingleton<WebApiManager>.Instance.Request(
            "user_moving/create",
            null,
            res =>
            {
                // The result string picks the branch; anything other than "success", including a
                // missing result, goes to the error dialog.
                switch ((string)res["result"])
                {
                    case "success":
                    {
                        WindowManager.PushFrame("MovingPublish").Subscribe(frame =>
                        {
                            Debug.Log("success");
                            var mpldm = frame.GetComponent<MovingPublishDialogManager>();
                            mpldm.MovingCodeLabel.text = (string)res["moving_code"];
                            // expired_at is parsed with DateTime.Parse and shown without zero
                            // padding, so month 3 day 5 appears as 3月5日.
                            DateTime expired_at = DateTime.Parse((string)res["expired_at"]);
                            mpldm.ExpireLabel.text = expired_at.ToString("yyyy年M月d日");
                        }, e =>
                        {
                            Debug.Log(e);
                        });
                        break;
                    }
                    default:
                    {
                        CommonDialog.Instance.Open(StringManager.GetString("System:ERROR"), (string)res["message"], null, "閉じる");
                        break;
                    }
                }
            },
            null);
    }

    public void OnUseClick()
    {
        WindowManager.PushFrame("MovingConfirm");
    }
}
