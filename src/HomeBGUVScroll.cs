/*
 * Scrolls a UITexture horizontally by shifting its UV rectangle at scrollSpeed UV widths per
 * second.
 */
using UnityEngine;

public class HomeBGUVScroll : MonoBehaviour {

    private UITexture texture;
    public float scrollSpeed;

    void Start () {
        texture = GetComponent<UITexture>();
    }
    
    /// <summary>
    /// Repeat wraps x into [0, 1): 0.95 plus a step of 0.1 gives 0.05, so the offset never grows
    /// without bound.
    /// </summary>
    void Update () {

        // スクロールさせるテクスチャのキャッシュ
        Rect uv = texture.uvRect;

        // テクスチャのスクロール値の更新を行う
        uv.x = Mathf.Repeat (uv.x + Time.deltaTime * scrollSpeed, 1.0f);

        // テクスチャに新しいスクロール値を適用
        texture.uvRect = uv;

    }
}
