/*
 * Sizes an HP bar from the maximum HP and fills it by scaling the bar sprite.
 */
using UnityEngine;

public class HPGaugeController : MonoBehaviour {
    const float gauge_max_hp = 100f;
    int _max_hp;
    int gauge_height = 16;
    int frame_height = 20;
    float width;
    float gauge_max_width = 300f;

    public UISprite spriteFrame, spriteBar;

    /// <summary>
    /// The new heights take effect only at the next SetMaxHP, which is where the dimensions are
    /// applied.
    /// </summary>
    public void SetHeight(int bar_h, int frame_h) {
        gauge_height = bar_h;
        frame_height = frame_h;
    }

    public void SetMaxHP(int max_hp, float max_width = 300f) {
        this.gauge_max_width = max_width;

        _max_hp = max_hp;
        // Bar length grows with max HP up to 100 and then stays capped. For example, max HP 50
        // with width 300 gives a 150 frame and a 148 bar.
        width = this._max_hp / gauge_max_hp;
        if (width > 1.0f)
            width = 1.0f;

        int maxBar = Mathf.FloorToInt(gauge_max_width * width);
        spriteFrame.SetDimensions(maxBar, frame_height);
        spriteBar.SetDimensions(maxBar - 2, gauge_height);
    }
    public void SetNowHP(int hp) {
        if (hp < 0) hp = 0;
        float val = hp / (float)this._max_hp;
        if (hp >= this._max_hp)
            val = 1f;

        // Fill is the x scale of the bar, hp divided by max HP and clamped to 0..1; SetMaxHP must
        // run first to set the max.
        spriteBar.transform.localScale = new Vector3(val, 1, 1);
    }

	public void SetColor(Color col)
	{
		spriteBar.color = col;
	}
}
