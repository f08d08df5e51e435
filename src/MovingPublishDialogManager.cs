/*
 * Frame shown after a transfer code is issued: MovingMainDialogManager fills its two public labels
 * with the code and expiry after pushing it, and its start sets a grey home background with an
 * empty header description.
 */
using UnityEngine;

public class MovingPublishDialogManager : MonoBehaviour, WindowManager.IFrameWindow
{
    public UILabel MovingCodeLabel;
    public UILabel ExpireLabel;

    public void OnFrameStart(FrameOption opt)
    {
        opt.Background = "home";
        opt.BackgroundColor = Color.gray;
        opt.HeaderTitle = "コード発行";
        opt.HeaderDesc = string.Empty;
    }

    public void OnFrameActivate()
    {
    }

    public void OnFrameDeactivate()
    {
    }

    public void OnFrameFinish()
    {
    }
}
