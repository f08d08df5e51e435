/*
 * Runs a tutorial as a chain of steps: the TutorialBehavior components on this object, built from
 * a JSON string or taken from the object as it stands. When Unity starts this object, its Start
 * coroutine enables each live step in turn and waits for that step to disable itself. Around each
 * step it raises a shared screen barrier, whose earlier states are kept in a static stack. Static
 * helpers let steps darken the screen except for a rectangle around a target widget, then point a
 * cursor and a text balloon at that rectangle. When the chain ends, the game goes back to home,
 * the barrier is destroyed and this object destroys itself.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Collections.Generic;
using System;

using UniRx;

//---------------------------------------------------------------------------
// チュートリアル制御クラス
//---------------------------------------------------------------------------

[ExecuteInEditMode]
public class TutorialController : MonoBehaviour
{
    /// <summary>
    /// Side of the highlighted rectangle where the cursor or balloon is placed; None hides that
    /// element.
    /// </summary>
    public enum ShowCursorPosition
    {
        None = 0,
        Left,
        Right,
        Top,
        Bottom,
    }

    static string loadTutorialName_ = null;
    static bool isTutorial_ = false;
    public static bool tutorialEvent = false;
    public string json = null;
    /// <summary>
    /// One dictionary per step object from the last parsed JSON, each mapping a property name to a
    /// string or a string array.
    /// </summary>
    public List<Dictionary<string, object>> jsonDic = new List<Dictionary<string, object>>();
    /// <summary>
    /// Cached on first successful lookup by gameTapAreaButton; stays null and is searched again
    /// while no such object exists.
    /// </summary>
    static UIButton gameTapAreaButton_ = null;

    public static bool isTutorial
    {
        get
        {
            return isTutorial_;
        }
    }
    public static string loadTutorialName
    {
        get
        {
            return loadTutorialName_;
        }
    }
    /// <summary>
    /// Step components in the order GetComponents returns them; Start runs them in this order and
    /// indexes into it with tutolialCount.
    /// </summary>
    private TutorialBehavior[] tutorialBehaviors;
    /// <summary>
    /// Hidden template for the barrier; Start clones it into the UI, and the template itself never
    /// becomes active.
    /// </summary>
    GameObject screenBarrierOrigin;
    static GameObject screenFilter_ = null;
    /// <summary>
    /// These filter sprites are looked up once inside screenFilter and then reused by every
    /// SetScreenFilterRect call.
    /// </summary>
    static GameObject spriteLeft = null;
    static GameObject spriteRight = null;
    static GameObject spriteTop = null;
    static GameObject spriteBottm = null;
    static GameObject spriteCircle = null;
    static bool isTutorialGame_ = false;

    /// <summary>
    /// UI anchors whose UIButton components OnDestroy turns back on when the tutorial object goes
    /// away.
    /// </summary>
    static string[] enableButton = new string[]{
        "Anchor(01_Top)" ,
        "Anchor(02_Center)" ,
        "Anchor(03_Bottom)" ,
    };

    public static int tutorialNo
    {
        get { return tutorialNo_; }
        set
        {
            tutorialNo_ = value;
        }
    }
    static int tutorialNo_ = 0;

    static bool isShowCircle_ = false;
    public static bool isShowCircle
    {
        get
        {
            return isShowCircle_;
        }
        set
        {
            isShowCircle_ = value;
        }
    }
    public static GameObject selectObject = null;

    //妖精ダイアログ.
    public static FairyDialogManager fairyDialog
    {
        get
        {
            return FairyDialogManager.instance;
        }
    }

    //チップダイアログ.
    public static TipsDialogManager tipsDialog
    {
        get
        {
            return TipsDialogManager.instance;
        }
    }

    public static UIButton gameTapAreaButton
    {
        get
        {
            // The lookup is retried on every access until it succeeds, then the found button is
            // reused.
            if (gameTapAreaButton_ == null)
            {
                GameObject obj = Util.UIFindName("SpriteButton(TapArea)");
                if (obj != null)
                {
                    gameTapAreaButton_ = obj.GetComponent<UIButton>();
                }
            }
            return gameTapAreaButton_;
        }
    }

    static public GameObject screenFilter
    {
        get
        {
            if (screenFilter_ == null)
            {

                screenFilter_ = Util.UIFindName("FilterTutorial");
            }
            return screenFilter_;
        }
    }

    /// <summary>
    /// Highlights obj by measuring its bounds, mapping them into the filter's local space, padding
    /// them and passing the result to SetScreenFilterRect with no balloon offset.
    /// </summary>
    public static void ShowScreenFilter(GameObject obj, bool hierarchySize, float sizeOffset, ShowCursorPosition showCursor, ShowCursorPosition showBalloon, float balloonWidth, string balloonString, bool showCircle = false, bool touchWait = false)
    {
        Transform t = obj.transform;

        Bounds b = new Bounds();
        // Bounds come from the whole widget hierarchy, else the object's own widget, else its
        // BoxCollider; if none apply, the bounds stay empty at the local origin.
        if (hierarchySize)
        {
            b = NGUIMath.CalculateRelativeWidgetBounds(t, false);
        }
        else
        {
            UIWidget w = obj.GetComponent<UIWidget>();
            if (w != null)
            {
                b = w.CalculateBounds();
            }
            else
            {
                BoxCollider d = obj.collider as BoxCollider;
                if (d != null)
                {
                    b = new Bounds(d.center, d.size);
                }
            }
        }

        // バウンディングボックスの Min と Max を対象のオブジェクトのローカル空間からワールド空間へ変換する
        var min = t.localToWorldMatrix.MultiplyPoint(b.min);
        var max = t.localToWorldMatrix.MultiplyPoint(b.max);

        if (screenFilter != null)
        {
            Transform parentTransform = screenFilter.transform;

            // Going through world space lets the target sit anywhere in the hierarchy while the
            // rectangle is expressed in the same space as the filter's sprites.
            var parentLocalMin = parentTransform.worldToLocalMatrix.MultiplyPoint(min);
            var parentLocalMax = parentTransform.worldToLocalMatrix.MultiplyPoint(max);

            // sizeOffset pads every side, so a 100 by 40 box with offset 10 becomes 120 by 60
            // around the same center.
            SetScreenFilterRect(new Rect()
            {
                min = new Vector2(parentLocalMin.x - sizeOffset, parentLocalMin.y - sizeOffset),
                max = new Vector2(parentLocalMax.x + sizeOffset, parentLocalMax.y + sizeOffset)
            },
                Vector2.zero, showCursor, showBalloon, balloonWidth, balloonString, showCircle, touchWait);
        }

    }

    /// <summary>
    /// Opens the filter and lays out its sprites around r, which is in the filter's local space,
    /// then places the cursor on side cp and the balloon on side bp. If the filter is missing,
    /// nothing happens.
    /// </summary>
    public static void SetScreenFilterRect(Rect r, Vector2 ballonOffset, ShowCursorPosition cp, ShowCursorPosition bp, float stringWidth, string bString, bool sc, bool tw)
    {
        GameObject screenFilter = TutorialController.screenFilter;
        Configure.Condition("Dev", () =>
        {
        });
        if (screenFilter == null)
        {
            Configure.Condition("Dev", () =>
            {
            });
            return;
        }

        screenFilter.SetActive(true);

        // Positions are rounded to whole units; for r from (-50,-20) to (50,20) this gives cx 0,
        // cy 0, w 50, h 20.
        int cx = Mathf.RoundToInt(r.center.x);
        int cy = Mathf.RoundToInt(r.center.y);
        int w = Mathf.RoundToInt(r.size.x / 2);
        int h = Mathf.RoundToInt(r.size.y / 2);

        //左
        if (spriteLeft == null)
        {
            spriteLeft = Util.FindName(screenFilter, "Sprite(0_Left)");
        }
        if (spriteLeft != null)
        {
            // Left and right sprites move only along x, at cx-w and cx+w, so with the example
            // above they sit at -50 and 50.
            spriteLeft.transform.localPosition = new Vector3(cx - w, 0, 0);
        }

        //右
        if (spriteRight == null)
        {
            spriteRight = Util.FindName(screenFilter, "Sprite(1_Right)");
        }
        if (spriteRight != null)
        {
            spriteRight.transform.localPosition = new Vector3(cx + w, 0, 0);
        }

        //上
        if (spriteTop == null)
        {
            spriteTop = Util.FindName(screenFilter, "Sprite(2_Top)");
        }
        if (spriteTop != null)
        {
            // Top and bottom sprites span the rectangle's full width (w*2, 100 in the example) and
            // their colliders follow the new size.
            spriteTop.transform.localPosition = new Vector3(cx, cy + h, 0);
            UISprite spriteTopSprite = spriteTop.GetComponent<UISprite>();
            if (spriteTopSprite != null)
            {
                spriteTopSprite.width = w * 2;
                spriteTopSprite.ResizeCollider();
            }
        }

        //下
        if (spriteBottm == null)
        {
            spriteBottm = Util.FindName(screenFilter, "Sprite(3_Bottm)");
        }
        if (spriteBottm != null)
        {
            spriteBottm.transform.localPosition = new Vector3(cx, cy - h, 0);
            UISprite spriteBottmSprite = spriteBottm.GetComponent<UISprite>();
            if (spriteBottmSprite != null)
            {
                spriteBottmSprite.width = w * 2;
                spriteBottmSprite.ResizeCollider();
            }
        }

        if (spriteCircle == null)
        {
            spriteCircle = Util.FindName(screenFilter, "Sprite(Circle)");
        }
        if (spriteCircle != null)
        {
            // The circle is shown only when sc is true, and each call restarts its alpha tween
            // from zero so it fades in again.
            spriteCircle.SetActive(sc);

            UISprite spriteCircleSprite = spriteCircle.GetComponent<UISprite>();
            if (spriteCircleSprite != null)
            {
                spriteCircleSprite.alpha = 0f;
                spriteCircleSprite.UpdateAnchors();
            }

            TweenAlpha tweenAlpha = spriteCircle.GetComponent<TweenAlpha>();
            if (tweenAlpha != null)
            {
                tweenAlpha.ResetToBeginning();
                tweenAlpha.PlayForward();
            }
        }

        //カーソル
        GameObject spriteObj = Util.FindName(screenFilter, "Sprite");
        if (spriteObj != null)
        {
            Transform spriteTransform = spriteObj.transform;
            // The cursor sits on the midpoint of the chosen edge and is rotated by 0, 180, 90 or
            // 270 degrees for Top, Bottom, Left and Right; with the example rectangle, Top puts it
            // at (0,20).
            switch (cp)
            {
                case ShowCursorPosition.None:
                    spriteObj.SetActive(false);
                    break;
                case ShowCursorPosition.Top:
                    spriteObj.SetActive(true);
                    spriteObj.transform.localPosition = new Vector3(
                        r.center.x,
                        r.center.y + r.size.y / 2);
                    spriteTransform.localEulerAngles = new Vector3(0, 0, (0));
                    break;
                case ShowCursorPosition.Bottom:
                    spriteObj.SetActive(true);
                    spriteObj.transform.localPosition = new Vector3(
                        r.center.x,
                        r.center.y - r.size.y / 2);
                    spriteTransform.localEulerAngles = new Vector3(0, 0, (180));
                    break;
                case ShowCursorPosition.Left:
                    spriteObj.SetActive(true);
                    spriteObj.transform.localPosition = new Vector3(
                        r.center.x - r.size.x / 2,
                        r.center.y);
                    spriteTransform.localEulerAngles = new Vector3(0, 0, (90));
                    break;
                case ShowCursorPosition.Right:
                    spriteObj.SetActive(true);
                    spriteObj.transform.localPosition = new Vector3(
                        r.center.x + r.size.x / 2,
                        r.center.y);
                    spriteTransform.localEulerAngles = new Vector3(0, 0, (270));
                    break;
            }
        }


        //吹き出し
        GameObject ballonObj = Util.FindName(screenFilter, "Sprite(Balloon)");
        // Gap kept between the rectangle edge and the balloon, so a Top balloon for the example
        // rectangle sits at y 25 plus the offset.
        float d = 5.0f;
        if (ballonObj != null)
        {
            Transform spriteTransform = ballonObj.transform;
            switch (bp)
            {
                case ShowCursorPosition.None:
                    ballonObj.SetActive(false);
                    break;
                case ShowCursorPosition.Top:
                    ballonObj.SetActive(true);
                    ballonObj.transform.localPosition = new Vector3(
                        r.center.x + ballonOffset.x,
                        r.center.y + ballonOffset.y + r.size.y / 2 + d);
                    spriteTransform.localEulerAngles = new Vector3(0, 0, (0));
                    break;
                case ShowCursorPosition.Bottom:
                    ballonObj.SetActive(true);
                    ballonObj.transform.localPosition = new Vector3(
                        r.center.x + ballonOffset.x,
                        r.center.y + ballonOffset.y - r.size.y / 2 - d);
                    spriteTransform.localEulerAngles = new Vector3(0, 0, (180));
                    break;
                case ShowCursorPosition.Left:
                    ballonObj.SetActive(true);
                    ballonObj.transform.localPosition = new Vector3(
                        r.center.x + ballonOffset.x - r.size.x / 2 - d,
                        r.center.y + ballonOffset.y);
                    spriteTransform.localEulerAngles = new Vector3(0, 0, (90));
                    break;
                case ShowCursorPosition.Right:
                    ballonObj.SetActive(true);
                    ballonObj.transform.localPosition = new Vector3(
                        r.center.x + ballonOffset.x + r.size.x / 2 + d,
                        r.center.y + ballonOffset.y);
                    spriteTransform.localEulerAngles = new Vector3(0, 0, (270));
                    break;
            }

            // The balloon's text and size are updated only when it is shown, and only if its
            // Sprite, Container and Label children with their components are all found.
            if (bp != ShowCursorPosition.None)
            {
                GameObject ballonSpriteObj = Util.FindName(ballonObj, "Sprite");
                GameObject ballonContainerObj = Util.FindName(ballonObj, "Container");
                GameObject ballonLabelObj = Util.FindName(ballonObj, "Label");
                if (ballonLabelObj != null && ballonSpriteObj != null && ballonContainerObj != null)
                {
                    UISprite ballonSpriteSprite = ballonSpriteObj.GetComponent<UISprite>();
                    UIWidget ballonContainerWidget = ballonContainerObj.GetComponent<UIWidget>();
                    UILabel ballonLabelLabel = ballonLabelObj.GetComponent<UILabel>();
                    if (ballonSpriteSprite != null && ballonLabelLabel != null && ballonContainerWidget != null)
                    {
                        //※横書きに見えるが、上下左右の縦向き文字で処理することにした
                        ballonLabelLabel.width = (int)stringWidth;
                        ballonLabelLabel.height = 100000;

                        Util.SetJPText(ballonLabelLabel, bString);

                        Vector2 labelBounds;
                        // The balloon itself is rotated for Left and Right, so the label's width
                        // and height are swapped to express the size along the balloon's own axes.
                        if (bp == ShowCursorPosition.Top || bp == ShowCursorPosition.Bottom)
                        {
                            labelBounds = new Vector2(ballonLabelLabel.width, ballonLabelLabel.height);
                        }
                        else
                        {
                            labelBounds = new Vector2(ballonLabelLabel.height, ballonLabelLabel.width);
                        }
                        // The sprite keeps the same margin over the content that it had over the
                        // container: with sprite 240, container 200 and label 300 wide, the new
                        // width is 340.
                        float dw = labelBounds.x + ballonSpriteSprite.width - ballonContainerWidget.width;
                        float dh = labelBounds.y + ballonSpriteSprite.height - ballonContainerWidget.height;

                        ballonSpriteSprite.width = (int)dw;
                        ballonSpriteSprite.height = (int)dh;
                    }

                    // After the parent is rotated, the label is reset to no world rotation and
                    // centered, so its text stays upright.
                    ballonLabelObj.transform.rotation = Quaternion.identity;
                    ballonLabelObj.transform.localPosition = new Vector3(0, 0, 0);
                }

                GameObject ballonButtonObj = Util.FindName(ballonObj, "Container(WaitButton)");
                if (ballonButtonObj != null)
                {
                    // The tap-to-continue button inside the balloon is shown only when tw is true.
                    ballonButtonObj.SetActive(tw);
                }
            }
        }


    }

    public static bool isTutorialGame
    {
        get
        {
            return isTutorialGame_;
        }
        set
        {
            if (value)
            {
            }
        }
    }
    public void TouchBarrier()
    {
    }

    // ScreenBarrier
    static GameObject screenBarrier_ = null;
    public static GameObject screenBarrier
    {
        get { return screenBarrier_; }
    }

    //チュートリアルデータ通りに処理が動くが、
    //中途半端な箇所でチュートリアル終了したときに、元の状態にスタックバッファで戻すための処理
    static Stack<bool> screenBarrierLIFO;
    /// <summary>
    /// Saves the barrier's current active state before setting it, so each call must be matched by
    /// one PopScreenBarrierActive.
    /// </summary>
    public static void PushScreenBarrierActive(bool flag = true)
    {
        if (screenBarrier != null)
        {
            screenBarrierLIFO.Push(screenBarrier.activeSelf);
            screenBarrier.SetActive(flag);
        }
    }
    /// <summary>
    /// Restores the most recent saved state. Nested pairs unwind in reverse: barrier off, Push in
    /// Start gives [false], Push in a step gives [false,true], and two Pops give true then false.
    /// An empty stack turns the barrier off.
    /// </summary>
    public static void PopScreenBarrierActive()
    {
        if (screenBarrier != null)
        {
            if (screenBarrierLIFO.Count > 0)
            {
                screenBarrier.SetActive(screenBarrierLIFO.Pop());
            }
            else
            {
                screenBarrier.SetActive(false);
            }
        }
        else
        {
            // With no barrier, the stack is replaced by a new empty one and any saved states are
            // dropped.
            screenBarrierLIFO = new Stack<bool>();
        }
    }

    GameObject dialogImageOrigin;
    static GameObject dialogImage_ = null;
    public static GameObject dialogImage
    {
        get { return dialogImage_; }
    }

    /// <summary>
    /// Resets the barrier stack, keeps this object across scene loads and records its name as
    /// loadTutorialName. It also disables every step so none runs before Start's sequencing, and
    /// hides the barrier and dialog-image templates.
    /// </summary>
    void Awake()
    {
        screenBarrierLIFO = new Stack<bool>();
        DontDestroyOnLoad(gameObject);
        loadTutorialName_ = gameObject.name;

        tutorialBehaviors = gameObject.GetComponents<TutorialBehavior>();
        foreach (TutorialBehavior tb in tutorialBehaviors)
        {
            tb.enabled = false;
        }

        Transform screenBarrierTransform = transform.FindChild("ScreenBarrier");
        if (screenBarrierTransform != null)
        {
            screenBarrierOrigin = screenBarrierTransform.gameObject;
            screenBarrierOrigin.SetActive(false);
        }

        Transform dialogImageTransform = transform.FindChild("DialogImage");
        if (dialogImageTransform != null)
        {
            dialogImageOrigin = dialogImageTransform.gameObject;
            dialogImageOrigin.SetActive(false);
        }

    }

    /// <summary>
    /// Returns false and leaves the current steps alone when the string table has no text for
    /// messageCode; otherwise the old steps are removed before the new JSON is applied.
    /// </summary>
    public bool LoadJsonFromStringData(string messageCode)
    {
        string loadText = StringManager.GetString(messageCode);
        if (string.IsNullOrEmpty(loadText)) return false;

        ClearTutorial();
        json = loadText;
        DeserializeJson();

        return true;
    }

    /// <summary>
    /// Rebuilds json by hand from each step's own Serialize text inside a tutorialBehaviors array.
    /// </summary>
    public void SerializeJson()
    {
        tutorialBehaviors = gameObject.GetComponents<TutorialBehavior>();

        json = "{\"tutorialBehaviors\" : [\n";
        int n = tutorialBehaviors.Length;
        foreach (TutorialBehavior tb in tutorialBehaviors)
        {
            // n counts down, so every entry except the last gets a comma; with three steps, the
            // first two get one.
            string sss = "{\n" + tb.Serialize() + "}" + (n > 1 ? "," : string.Empty) + "\n";
            json += sss;
            n--;
        }
        json += "]}\n";
    }


    /// <summary>
    /// Each object with a "type" entry becomes a component added by type name, in array order; that
    /// order is also the order Start will run the steps. The jsonDic list is cleared first, so
    /// only the current json's entries are added.
    /// </summary>
    public void DeserializeJson()
    {
        JToken jsonData = JToken.Parse(json);

        jsonDic.Clear();

        writeJObject(jsonData);

        foreach (Dictionary<string, object> dic in jsonDic)
        {
            if (dic.ContainsKey("type"))
            {
                TutorialBehavior tb = gameObject.AddComponent(dic["type"] as string) as TutorialBehavior;
                tb.Deserialize(dic);
            }
        }

    }

    public void ClearTutorial()
    {
        tutorialBehaviors = gameObject.GetComponents<TutorialBehavior>();

        foreach (TutorialBehavior tb in tutorialBehaviors)
        {
            // DestroyImmediate with the asset flag lets this remove components in edit mode as
            // well as in play mode.
            DestroyImmediate(tb, true);
        }
    }

    public int tutolialCount;
    /// <summary>
    /// Keeps only scalar array elements, as strings; nested objects or arrays inside the array are
    /// dropped.
    /// </summary>
    private object[] writeJArraySub(JArray ar)
    {
        List<object> arr = new List<object>();
        foreach (JToken item in ar)
        {
            if (item is JValue)
            {
                JValue jv = item as JValue;
                arr.Add(jv.Value.ToString());
            }
        }
        return arr.ToArray();
    }

    /// <summary>
    /// Flattens one step object into a dictionary and appends it to jsonDic. Array values become
    /// string arrays and all other values, objects included, become their string form.
    /// </summary>
    private void writeJObjectSub(JToken jo)
    {
        Dictionary<string, object> arr = new Dictionary<string, object>();
        foreach (JToken item in jo)
        {
            if (item is JArray)
            {
                JProperty jp01 = item as JProperty;
                JArray ja = item as JArray;
                arr.Add(jp01.Name, writeJArraySub(ja));
            }
            else if (item is JProperty)
            {
                JProperty jp = item as JProperty;
                if (jp.Value.Type == JTokenType.Array)
                {
                    JArray ja = jp.Value as JArray;
                    arr.Add(jp.Name, writeJArraySub(ja));
                }
                else
                {
                    arr.Add(jp.Name, jp.Value.ToString());
                }
            }
        }
        jsonDic.Add(arr);
    }

    /// <summary>
    /// Walks only the top level of the parsed JSON; each element of a top-level array, or of an
    /// array-valued property, becomes one jsonDic entry.
    /// </summary>
    private void writeJObject(JToken jo)
    {
        foreach (JToken item in jo)
        {
            if (item is JArray)
            {
                JArray jt = item as JArray;
                foreach (JToken it in jt)
                {
                    writeJObjectSub(it);
                }
            }
            else if (item is JProperty)
            {
                JProperty jp = item as JProperty;
                if (jp.Value.Type == JTokenType.Array)
                {
                    JArray ja = jp.Value as JArray;
                    foreach (JToken it in ja)
                    {
                        writeJObjectSub(it);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs the steps one at a time. Steps whose alive flag is false are skipped, and a step is
    /// treated as finished when it sets enabled to false. isTutorial stays true until ExitTutorial
    /// runs after the last step.
    /// </summary>
    IEnumerator Start()
    {
        // チュートリアル中は他のTutorialを起動させない
        tutorialBehaviors = gameObject.GetComponents<TutorialBehavior>();
        foreach (TutorialBehavior bh in tutorialBehaviors)
        {
            bh.enabled = false;
        }

        isTutorial_ = true;

        tutolialCount = 0;

        //チュートリアルが起動しているとき.
        while (tutolialCount < tutorialBehaviors.Length)
        {

            //生きているなら.
            if (tutorialBehaviors[tutolialCount].alive == true)
            {
                //バリア生成.
                if (screenBarrier_ == null)
                {
                    // The barrier and dialog image are created lazily from the templates, once per
                    // run, and only when their UI parents exist; they are stored in statics so
                    // steps can reach them.
                    GameObject anchorCenterObj = Util.UIFindName("Anchor(02_Center)");
                    if (anchorCenterObj != null && screenBarrierOrigin != null)
                    {
                        GameObject obj = Instantiate(screenBarrierOrigin) as GameObject;
                        screenBarrier_ = obj;
                        obj.transform.parent = anchorCenterObj.transform;
                    }
                }

                //専用の立ち絵ダイアログ生成.
                if (dialogImage_ == null)
                {
                    GameObject fairyDialog = Util.UIFindName("Panel(12_Fairy)/FairyDialogManager/Panel(Special)");
                    if (fairyDialog != null && dialogImageOrigin != null)
                    {
                        GameObject obj = Instantiate(dialogImageOrigin) as GameObject;
                        dialogImage_ = obj;
                        obj.transform.parent = fairyDialog.transform;
                        // The dialog image is parented under the fairy dialog's special panel at a
                        // fixed local offset and unit scale.
                        obj.transform.localPosition = new Vector3(100, -164, 0);
                        obj.transform.localScale = new Vector3(1, 1, 1);
                    }
                }

                // The barrier is raised for the whole step and tutorialEvent is cleared, so the
                // step starts from a known state.
                PushScreenBarrierActive(true);
                TutorialController.tutorialEvent = false;

                tutorialBehaviors[tutolialCount].enabled = true;

                //チュートリアルが終了するまで待つ.
                while (tutorialBehaviors[tutolialCount].enabled)
                {
                    // Polls once per frame until the step disables itself.
                    yield return 0;
                }

                // Returns the barrier to the state it had before this step, matching the Push
                // above.
                PopScreenBarrierActive();
            }

            //次のBaseデータチェックへ.
            tutolialCount++;
        }


        //ゲーム開始補正.
        if (GameManager.HasInstance)
        {
            // After the last step, the game is moved to home and any open home dialog is closed,
            // if those managers exist.
            GameManager.instance.GoToHome();
        }

        if (HomeManager.HasInstance)
        {
            HomeManager.instance.CloseDialog(true);
        }

        ExitTutorial();

        // Destroying this object also fires OnDestroy, which turns the anchor buttons back on.
        Destroy(gameObject);
    }

    /// <summary>
    /// Turns every UIButton under each listed anchor back on.
    /// </summary>
    void OnDestroy()
    {
        foreach (string part in enableButton)
        {
            GameObject bkButton = Util.UIFindName(part);
            Configure.Condition("Dev", () =>
            {
            });
            Util.SetComponentsEnable<UIButton>(bkButton, true);
        }
    }
    /// <summary>
    /// Destroys the barrier clone, if any, and clears the isTutorial flag.
    /// </summary>
    public static void ExitTutorial()
    {
        if (screenBarrier_ != null)
        {
            Destroy(screenBarrier_);
        }
        isTutorial_ = false;
    }

    /// <summary>
    /// Loads the tutorial prefab for the number, zero-padded to two digits (3 gives
    /// "...TutorialObject03"), and activates it; its Awake and Start then run the steps. The number
    /// is stored only once the load finishes.
    /// </summary>
    public static void Start(int tutorialNo)
    {
        string stageObjectName = "Tutorial#TutorialObject" + tutorialNo.ToString("D2");
        ResourceCache.Create<GameObject>(stageObjectName).Subscribe(tutorialObject =>
        {
            tutorialObject.SetActive(true);
            TutorialController.tutorialNo = tutorialNo;

            // Analytics events use the number plus one, so tutorial 3 is reported as "4".
            FiveRocksUnity.FiveRocks.TrackEvent("tutorial", "start", (tutorialNo + 1).ToString());
            if (PellevoLib.CS.PlayerPrefs.GetBool("firstStarting") == true)
            {
                FiveRocksUnity.FiveRocks.TrackEvent("firststart", "start", (tutorialNo + 1).ToString());
            }
        });
    }
}
