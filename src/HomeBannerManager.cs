/*
 * Builds and runs a looping banner carousel. Start waits for UserData, then UpdateBanners parses
 * the home or gacha banner JSON and starts SetBannerButtons. That coroutine downloads each image
 * in turn and lays three copies of the banner row 640 units apart. Update keeps the view inside
 * the middle copy, snaps it to whole pages, advances after four idle seconds, and re-reads the
 * JSON every three seconds. The arrows set target_no for CalacScroll, and OpenWebView maps a
 * tapped copy back to its banner's link through the index in the object's name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PellevoLib.CS;

public class HomeBannerManager : MonoBehaviour
{
    //呼び出し元から指定
    public int bannerHeight = 100;
    /// <summary>
    /// Each banner texture gets this fixed width, which is narrower than the 640-unit spacing
    /// between pages.
    /// </summary>
    private int bannerWidth = 540;

    public bool isGacha= false;

    // バナー 情報
    List<GameObject> bannerButtons;
    GameObject bannerButtonBase;
    GameObject bannerRootContainer;
    GameObject bannerLeftButton;
    GameObject bannerRightButtonr;
    UIScrollView scrollView = null;

    //バナーダウンロード用
    bool isLoad = false;

    int bannerCount = 0;
    int bannerContainerWidth;

    const float autoScrollWaitTime=4;
    const int screenWidth=640;
    /// <summary>
    /// The middle of the three copies is where Update keeps the view, so there is always a
    /// neighbouring page in both directions.
    /// </summary>
    const int multipleFactor=3;


    float autoScrolltime;

    // バナーJSON
    List<UserData.Banner> banners;
    string bannersJson = null;

    public GameObject objMainBG;

    private List<string> requestUrls;
    // Use this for initialization
    System.Collections.IEnumerator Start()
    {
        isLoad = false;
        // Polls once per frame until UserData exists and reports ready, because the banner JSON
        // comes from it.
        while (Singleton<UserData>.Instance == null || !Singleton<UserData>.Instance.IsReady)
        {
            yield return 0;
        }

        scrollView = transform.FindChild("Scroll View").gameObject.GetComponent<UIScrollView>();
        bannerRootContainer = transform.FindChild("Scroll View/Container").gameObject;
        bannerButtonBase = transform.FindChild("Scroll View/Container/BannerBase").gameObject;

        if(isGacha){
            UpdateBanners(Singleton<UserData>.Instance.GetTimeTableContent("gacha_banners", null));
        }else{
            UpdateBanners(Singleton<UserData>.Instance.GetTimeTableContent("home_banners", null));
        }

        // 自動スクロールの初期値を設定
        autoScrolltime = Time.time;
    }

    System.Collections.IEnumerator SetBannerButtons()
    {
        if (bannerButtons != null)
        {
            foreach (var button in bannerButtons)
            {
                if (button != null)
                {
                    // Old buttons, copies included, are destroyed before a rebuild, so a changed
                    // banner list leaves no stale pages.
                    Destroy(button.gameObject);
                }
            }
        }
        bannerButtons = new List<GameObject>();
        {
            for (var x = 0; x < bannerCount * multipleFactor; x++)
            {
                bannerButtons.Add(null);
            }
        }

        // 無限スクロール用のダミーバナーを加えたサイズ
        bannerContainerWidth = screenWidth * bannerCount * multipleFactor;

        // The height is fixed at 160. The width is one page less than the row, because the last
        // page's left edge is the farthest scroll: with 2 banners the row is 640*2*3 = 3840 and
        // the widget 3200.
        bannerRootContainer.GetComponent<UIWidget>().SetDimensions(bannerContainerWidth - screenWidth, 160);

        var i = 0;
        requestUrls = new List<string>();
        var textures = new List<Texture2D>();

        foreach (var banner in banners)
        {
            var url = banner.ImageUrl;
            requestUrls.Add(banner.Href);
            WWW www =
                new WWW(url);
            // Images download one at a time; isLoad stays false, and Update won't scroll, until
            // every download has finished.
            yield return www;
            if (www.error == null)
            {
                textures.Add(www.texture);
            }
            else
            {
                // A failed download still adds an empty texture, so textures[i] stays aligned with
                // banner i and with the copies below.
                textures.Add(new Texture2D(0, 0));
            }

            bannerButtons[i] = Instantiate(bannerButtonBase) as GameObject;
            // OpenWebView parses the four-digit suffix after the ten-character prefix back into an
            // index into requestUrls.
            bannerButtons[i].name = "BannerBase" + i.ToString("D4");
            bannerButtons[i].SetActive(true);
            bannerButtons[i].transform.parent = bannerRootContainer.transform;
            bannerButtons[i].transform.localPosition = new Vector3(i * screenWidth, 0, 0);
            bannerButtons[i].transform.localScale = Vector3.one;

            var sp = bannerButtons[i].transform.FindChild("SpriteButtonBannerBase").gameObject;
            if (sp != null)
            {
                var texture = sp.GetComponent<UITexture>();
                if (texture != null)
                {
                    texture.width = bannerWidth;
                    texture.height = bannerHeight;

                    texture.mainTexture = textures[i];
                }
            }
            ++i;
        }
        while (i < bannerCount * multipleFactor)
        {
            bannerButtons[i] = Instantiate(bannerButtonBase) as GameObject;
            // Copies reuse the original's index in both name and texture: with 2 banners, button 5
            // becomes BannerBase0001 and shows textures[1].
            bannerButtons[i].name = "BannerBase" + (i % bannerCount).ToString("D4");
            bannerButtons[i].SetActive(true);
            bannerButtons[i].transform.parent = bannerRootContainer.transform;
            bannerButtons[i].transform.localPosition = new Vector3(i * screenWidth, 0, 0);
            bannerButtons[i].transform.localScale = Vector3.one;

            var sp = bannerButtons[i].transform.FindChild("SpriteButtonBannerBase").gameObject;
            if (sp != null)
            {
                var texture = sp.GetComponent<UITexture>();
                if (texture != null)
                {
                    texture.width = bannerWidth;
                    texture.height = bannerHeight;

                    texture.mainTexture = textures[i % bannerCount];
                }
            }
            ++i;
        }

        isLoad = true;

        yield return 0;
    }

    private float checkedAt = 0f;

    // Update is called once per frame
    void Update()
    {
        PellevoLib.CS.Configure.Condition("devtester", () => {
            if (Input.GetKeyDown(KeyCode.U)) {
                // Under the devtester condition this forces a gacha banner reload, but
                // UpdateBanners still ignores unchanged text.
                UpdateBanners(Singleton<UserData>.Instance.GetTimeTableContent("gacha_banners", null));
            }
        });

        // Everything below, including the three-second refresh, pauses while the monster detail
        // dialog is open.
        if (MonoSingleton<HomeManager>.instance.DialogMonsterDetail.activeInHierarchy)
        {
            return;
        }
        if (!isGacha && objMainBG != null && objMainBG.activeInHierarchy == false){
            // Zero scale hides the home banners while the main background is inactive, without
            // disabling this component.
            transform.localScale=Vector3.zero;
            return;
        }
        transform.localScale=Vector3.one;

        // Resetting the timer until banners exist makes the four-second idle count start only
        // after loading.
        if (!isLoad || bannerCount == 0)
        {
            // 自動スクロールの初期値を設定
            autoScrolltime = Time.time;
            return;
        }
        if (isAutoScroll)
        {
            CalacScroll();
            // CalacScroll clears isAutoScroll once it lands, which is the cue to restore the
            // arrows and buttons.
            if (!isAutoScroll)
            {
                AutoScrollFinsh();
            }
        }
        else
        {
            // Elementsによる基準バナーの決定
            if (!scrollView.isDragging)
            {
                // 指定時間内に操作がない場合は、左スクロールを行う
                if (autoScrolltime < Time.time - autoScrollWaitTime)
                {
                    // Idle time counts from the last drag, landing or load; after four seconds the
                    // carousel advances one page.
                    OnPushLeft();
                    return;
                }
                else
                {
                    float scroll_value = -scrollView.transform.localPosition.x;
                    int scroll_point = Mathf.FloorToInt(scroll_value);

                    // スクロール値がコンテナ先頭とその次の要素の間に入った場合は
                    // コンテナ内の初期位置にスクロール値を戻す
                    // Elementsから即時反映される表示位置を定義するため、大雑把に中央に修正する
                    if(scroll_point<screenWidth*bannerCount-320
                        || scroll_point>=screenWidth*bannerCount*2-320)
                    {
                        // The allowed range is the middle copy shifted half a page left, [960,
                        // 2240) with 2 banners. A point of 3000 wraps to 3000 % 1280 + 1280 =
                        // 1720, drag amount 1720/3200, which shows the same banner.
                        scroll_point=(scroll_point%(screenWidth*bannerCount))+screenWidth*bannerCount;
                        scrollView.SetDragAmount((float)scroll_point/(float)(bannerContainerWidth-screenWidth), 0, false);
                        return;
                    }
                    //切り捨てを行い荷重の影響をなくす
                    else if (scroll_point % screenWidth != 0)
                    {
                        // Adding half a page rounds to the nearest page (1000 + 320 = 1320, /640
                        // gives page 2). One easing step runs per frame until aligned, and buttons
                        // stay enabled meanwhile.
                        target_no = (int)((scroll_value + 320) / screenWidth);
                        CalacScroll();
                    }
                }
            }
            else
            {
                // 操作ある場合は、自動スクロールの遅延時間を更新
                autoScrolltime = Time.time;
            }
        }

        // バナー更新間隔
        checkedAt += Time.deltaTime;
        // Re-reading every three seconds lets banners follow time-table changes.
        if (checkedAt >= 3f) {
            checkedAt = 0;
            if(isGacha){
                UpdateBanners(Singleton<UserData>.Instance.GetTimeTableContent("gacha_banners", null));
            }else{
                UpdateBanners(Singleton<UserData>.Instance.GetTimeTableContent("home_banners", null));
            }
        }
    }

    void UpdateBanners(string banners_json)
    {
        if (bannersJson == banners_json)
        {
            return;
        }
        // The text is cached before parsing, so JSON that fails to parse is logged once instead of
        // on every poll.
        bannersJson = banners_json;
        try
        {
            banners = JsonUtil.Deserialize<List<UserData.Banner>>(banners_json);
        }
        catch (System.Exception ex)
        {
            Debug.LogWarning(
                "error in HomeBannerManager.UpdateBanner(), json=" + banners_json + " ex=" + ex
            );
        }
        if (banners == null)
        {
            return;
        }
        bannerCount = banners.Count;
        StartCoroutine(SetBannerButtons());
    }

    void CalacScroll()
    {
        // The panel's negated x is the view's offset into the container.
        float scroll_value = -scrollView.transform.localPosition.x;
        // Page k's drag amount is k*640/(width-640), which reduces to k/(count*3-1); with 6
        // buttons, page 3 is 0.6.
        float target_value = (float)target_no/ (float)(bannerCount * multipleFactor-1);
        // Within four units of the target, the view snaps exactly and auto-scroll ends.
        if (Mathf.Abs(target_value- (scroll_value / (bannerContainerWidth - screenWidth)))
                 <= (float)4/ (float)(bannerContainerWidth-screenWidth))
        {
            scrollView.SetDragAmount(target_value, 0, false);
            isAutoScroll = false;
        }

        // sec is the remaining distance divided by 5120, so the Lerp fraction deltaTime/sec moves
        // a constant 5120 units per second. From 640 away, sec is 0.125 and a 0.016 s frame moves
        // 0.128 of the gap, about 82 units. The 1e-8 floor avoids dividing by zero on target.
        var sec = Mathf.Max(Mathf.Abs((target_value - (scroll_value / (bannerContainerWidth - screenWidth)))
                 * ((float)bannerContainerWidth - screenWidth) / 5120),1e-8f);

        scrollView.SetDragAmount(Mathf.Lerp(scroll_value / (bannerContainerWidth - screenWidth)
                  , target_value, Mathf.Min(Time.deltaTime / sec, 1)), 0, false);


    }

    void AutoScrollFinsh()
    {
        // Restarting the idle timer makes the next auto-advance wait a full four seconds after
        // landing.
        autoScrolltime = Time.time;
        isAutoScroll = false;

        var items = Util.FindNames(bannerRootContainer, "Sprite(Right)");
        foreach (var item in items)
        {
            item.SetActive(true);
        }
        var items2 = Util.FindNames(bannerRootContainer, "Sprite(Left)");
        foreach (var item in items2)
        {
            item.SetActive(true);
        }

        Util.SetComponentsEnable<UIButton>(bannerRootContainer, true);
    }

    //ボタンから呼び出すので public にしておく
    public void OnPushLeft()
    {
        float scroll_value = -scrollView.transform.localPosition.x;
        // Rounds to the nearest page: 1000/640 + 0.5 = 2.06, so page 2, and the left arrow then
        // targets page 3.
        now_no = (int)(scroll_value / screenWidth + 0.5f);

        //次の要素を指定
        target_no = now_no + 1;

        AutoScroll();
    }

    public void OnPushRight()
    {
        float scroll_value = -scrollView.transform.localPosition.x;
        now_no = (int)(scroll_value / screenWidth + 0.5f);

        //前の要素を指定
        target_no = now_no - 1;

        AutoScroll();

    }

    int target_no;//目標とするバナー番号
    int now_no;//最も近いバナー番号
    bool isAutoScroll;

    void AutoScroll()
    {
        // While moving, the arrow sprites are hidden and the container's UIButtons disabled, so
        // taps can't start another scroll or open a link mid-animation.
        isAutoScroll = true;
        var items =
            Util.FindNames(bannerRootContainer, "Sprite(Right)");
        foreach (var item in items)
        {
            item.SetActive(false);
        }
        var items2 =      Util.FindNames(bannerRootContainer, "Sprite(Left)");
        foreach (var item in items2)
        {
            item.SetActive(false);
        }

        Util.SetComponentsEnable<UIButton>(bannerRootContainer, false);
    }

    public void OpenWebView()
    {
      SoundManager.PlaySE("button_on");
        // The parent's name holds the banner index after its ten-character prefix: BannerBase0003
        // gives 3, so every copy opens its original banner's Href.
        MonoSingleton<HomeManager>.instance.OpenWebView(requestUrls[int.Parse((UIButton.current.transform.parent).name.Substring(10))], "お知らせ");
    }
}
