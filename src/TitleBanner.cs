/*
 * Shows a banner through NoahHandler at most once while connected, unless AppPass is set or a
 * scene change is flagged. HideBanner only asks NoahHandler to hide the banner when ShowBanner has
 * already shown it.
 */
using UnityEngine;

public class TitleBanner : MonoBehaviour
{
    public GameObject bannerArea = null;
    
    public bool IsDispBanner { get; set; }
    
    public bool ChangeSceneFlag { get; set; }
                                 
    private void Awake()
    {
        IsDispBanner = false;
        ChangeSceneFlag = false;
    }

    public void ShowBanner()
    {
        if ( Configure.GetBool("AppPass", false) ) {
            return;
        }
        if ( NoahHandler.Instance.isConnected && !IsDispBanner && !ChangeSceneFlag )
        {
            IsDispBanner = true;
            NoahHandler.ShowBanner();
            bannerArea.SetActive(true);
        }
    }

    public void HideBanner()
    {
        if ( IsDispBanner )
        {
            NoahHandler.HideBanner();
        }        
    }

    public void OnTouchInvalidArea()
    {
    }
}
