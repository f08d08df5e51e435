/*
 * Keeps the UI panels matched to screen orientation. Start picks a mode from the current width and
 * height, and Update switches only when the orientation disagrees with the stored mode. Each
 * switch notifies the UI controller and rescales the assigned panels, skipping any that are
 * unassigned. Landscape sets every panel to unit scale. Portrait gives the dialog, game over,
 * status and message window portraitUIScale, and the fairy and fang list panels
 * portraitFairyScale.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour {

  public GameObject gamePanel;
  public GameObject dialogPanel;
  public GameObject gameOverPanel;
  public GameObject fairyPanel;
  public GameObject fangListPanel;
  public GameObject statusObject;
  public GameObject messageWindow;
  public GameObject itemDialog;
  public UIController uiController;
  public GameObject labelArrow;

  /// <summary>
  /// 0 means landscape and 1 means portrait; it reads 0 until Start runs.
  /// </summary>
  private int screenMode;
  public float ls_scale = 1.35f;
  public float pr_scale = 1.35f;
  /// <summary>
  /// Neither portrait scale is reassigned in this class, so both stay at Vector3.one.
  /// </summary>
  private Vector3 portraitUIScale = Vector3.one;
  private Vector3 portraitFairyScale = Vector3.one;

  // Use this for initialization
  void Start () {
    if (Screen.width < Screen.height)
    {
      setPortraitMode();
    }
    else
    {
      setLandscapeMode();
    }
  }

  // Update is called once per frame
  void Update () {

    // A square screen (width equal to height) fails both comparisons, so it keeps whichever mode
    // is current.
    if (screenMode == 0)
    {
      if (Screen.width < Screen.height)
      {
        setPortraitMode();
      }
    }
    else
    {
      if (Screen.width > Screen.height)
      {
        setLandscapeMode();
      }
    }
  }

  void setLandscapeMode() {
    screenMode = 0;
    // These checks let the manager run in scenes where some references are left empty in the
    // inspector.
    if (uiController)
    {
      uiController.SetLandscapeMode();
    }

    if (dialogPanel)
    {
      dialogPanel.transform.localScale = Vector3.one;
    }

    if (gameOverPanel)
    {
      gameOverPanel.transform.localScale = Vector3.one;
    }

    if (fairyPanel)
    {
      fairyPanel.transform.localScale = Vector3.one;
    }

    if (fangListPanel)
    {
      fangListPanel.transform.localScale = Vector3.one;
    }

    if (statusObject)
    {
      statusObject.transform.localScale = Vector3.one;
    }

    if (messageWindow)
    {
      messageWindow.transform.localScale = Vector3.one;
    }

  }

  void setPortraitMode()
  {
    screenMode = 1;
    if (uiController)
    {
      uiController.SetPortraitMode();
    }

    if (dialogPanel)
    {
      dialogPanel.transform.localScale = portraitUIScale;
    }

    if (gameOverPanel)
    {
      gameOverPanel.transform.localScale = portraitUIScale;
    }

    if (fairyPanel)
    {
      fairyPanel.transform.localScale = portraitFairyScale;
    }

    if (fangListPanel)
    {
      fangListPanel.transform.localScale = portraitFairyScale;
    }

    if (statusObject)
    {
      statusObject.transform.localScale = portraitUIScale;
    }

    if (messageWindow)
    {
      messageWindow.transform.localScale = portraitUIScale;
    }

  }

}
