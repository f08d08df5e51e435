/*
 * A progress bar that draws two foreground widgets over one background, each driven by its own
 * value in the 0–1 range. The value setters clamp their input and redraw right away only when the
 * stepped value really changes. Swapping a widget only marks the bar dirty, and the next Update
 * redraws it. ForceUpdate sets fillAmount on Filled sprites and otherwise narrows the widget's
 * drawRegion. numberOfSteps quantizes both values, and OnValidate clamps values entered in the
 * inspector.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 2ゲージ対応なProgressBar
/// </summary>
[ExecuteInEditMode]
public class UITripleProgressBar : UIWidgetContainer
{
    [SerializeField] protected UIWidget mBG;
    [SerializeField] protected UIWidget mFG;
    [SerializeField] protected UIWidget mFG2;
    /// <summary>
    /// Both serialized values default to 1, so both bars start full.
    /// </summary>
    [SerializeField] protected float mValue = 1f;
    [SerializeField] protected float mValue2 = 1f;

    protected Transform mTrans;
    /// <summary>
    /// Set by the widget setters and OnValidate and cleared at the start of ForceUpdate; Update
    /// redraws while it is set.
    /// </summary>
    protected bool mIsDirty = false;
    protected Camera mCam;
    protected float mOffset = 0f;
    /// <summary>
    /// A value of 0 or 1 keeps the values continuous, and anything above 1 rounds them to that many
    /// evenly spaced stops. OnValidate keeps it within 0 to 20.
    /// </summary>
    public int numberOfSteps = 0;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

    /// <summary>
    /// Cached camera that's used for anchoring purposes.
    /// </summary>

    public Camera cachedCamera { get { if (mCam == null) mCam = NGUITools.FindCameraForLayer(gameObject.layer); return mCam; } }

    /// <summary>
    /// Foreground widget.
    /// </summary>

    public UIWidget foregroundWidget
    {
        get
        {
            return mFG;
        }
        set
        {
            // Only a real change marks the bar dirty, so assigning the same widget again does not
            // trigger a redraw.
            if (mFG != value)
            {
                mFG = value;
                mIsDirty = true;
            }
        }
    }

    /// <summary>
    /// 2つ目のゲージ
    /// </summary>
    public UIWidget foregroundWidget2
    {
        get
        {
            return mFG2;
        }
        set
        {
            if (mFG2 != value)
            {
                mFG2 = value;
                mIsDirty = true;
            }
        }
    }
    /// <summary>
    /// Background widget.
    /// </summary>

    public UIWidget backgroundWidget
    {
        get
        {
            return mBG;
        }
        set
        {
            if (mBG != value)
            {
                mBG = value;
                mIsDirty = true;
            }
        }
    }

    /// <summary>
    /// Value of the progress bar. 0-1 range.
    /// </summary>

    public float value
    {
        get
        {
            // Example: with numberOfSteps 5 and mValue 0.3, Round(0.3 × 4) = 1, so the result is 1
            // / 4 = 0.25.
            if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
            return mValue;
        }
        set
        {
            float newValue = Mathf.Clamp01(value);

            if (mValue != newValue)
            {
                // The stepped value is compared before and after the change, so a raw change that
                // stays inside the same step does not redraw. With 5 steps, moving from 0.3 to
                // 0.32 gives 0.25 both times.
                float before = this.value;

                mValue = newValue;

                if (before != this.value)
                {
                    ForceUpdate();
                }
            }
        }
    }
    /// <summary>
    /// 2ゲージ目
    /// </summary>
    public float value2
    {
        get
        {
            if (numberOfSteps > 1) return Mathf.Round(mValue2 * (numberOfSteps - 1)) / (numberOfSteps - 1);
            return mValue2;
        }
        set
        {
            float newValue = Mathf.Clamp01(value);

            if (mValue2 != newValue)
            {
                // Uses the same stepped before-and-after comparison as value, applied to the
                // second gauge.
                float before = value2;

                mValue2 = newValue;

                if (before != value2)
                {
                    ForceUpdate();
                }
            }
        }
    }

    public float alpha
    {
        get
        {
            // The getter reports the alpha of the first widget that is not null, in the order FG,
            // FG2, BG, and returns 1 if none is assigned; the setter writes to every assigned
            // widget.
            if (mFG != null) return mFG.alpha;
            if (mFG2 != null) return mFG2.alpha;
            if (mBG != null) return mBG.alpha;
            return 1f;
        }
        set
        {
            if (this.mFG != null) this.mFG.alpha = value;
            if (this.mFG2 != null) this.mFG2.alpha = value;
            if (this.mBG != null) this.mBG.alpha = value;
        }
    }

    protected void Start()
    {
        Upgrade();

        // The box collider auto-resize and the OnStart hook run only in play mode, while
        // ForceUpdate also runs in the editor because of ExecuteInEditMode.
        if (Application.isPlaying)
        {
            if (mBG != null) mBG.autoResizeBoxCollider = true;
            OnStart();
        }
        ForceUpdate();
    }

    /// <summary>
    /// Upgrade and OnStart are empty virtual hooks that subclasses can override.
    /// </summary>
    protected virtual void Upgrade() { }

    protected virtual void OnStart() { }

    protected void Update()
    {
        if (mIsDirty) ForceUpdate();
    }

    /// <summary>
    /// Both branches clamp the two values to 0–1 and numberOfSteps to 0–20. Only an active bar also
    /// calls Upgrade and redraws immediately.
    /// </summary>
    protected void OnValidate() { if (NGUITools.GetActive(this)) { Upgrade(); mIsDirty = true; float newValue = Mathf.Clamp01(mValue); if (mValue != newValue) { mValue = newValue; } float newValue2 = Mathf.Clamp01(mValue2); if (mValue2 != newValue2) { mValue2 = newValue2; } if (numberOfSteps < 0) numberOfSteps = 0; else if (numberOfSteps > 20) numberOfSteps = 20; ForceUpdate(); } else { float newValue = Mathf.Clamp01(mValue); if (mValue != newValue) { mValue = newValue; } float newValue2 = Mathf.Clamp01(mValue2); if (mValue2 != newValue2) { mValue2 = newValue2; } if (numberOfSteps < 0) numberOfSteps = 0; else if (numberOfSteps > 20) numberOfSteps = 20; } }
    /// <summary>
    /// Filled sprites receive the stepped value as fillAmount. Other widgets get a drawRegion
    /// spanning 0 to the value horizontally and are disabled at or below 0.001, which hides an
    /// empty gauge.
    /// </summary>
    public virtual void ForceUpdate() { mIsDirty = false; if (mFG != null) { UIBasicSprite sp = mFG as UIBasicSprite; if (sp != null && sp.type == UIBasicSprite.Type.Filled) { sp.fillAmount = value; } else { mFG.drawRegion = new Vector4(0f, 0f, value, 1f); mFG.enabled = (value > 0.001f); } } if (mFG2 != null) { UIBasicSprite sp = mFG2 as UIBasicSprite; if (sp != null && sp.type == UIBasicSprite.Type.Filled) { sp.fillAmount = value2; } else { mFG2.drawRegion = new Vector4(0f, 0f, value2, 1f); mFG2.enabled = (value2 > 0.001f); } } }
}
