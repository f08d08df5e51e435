/*
 * Plays an item-throw animation. Throw turns a direction into an index from 0 to 7. makeEffect
 * spawns the item sprite as a hidden child and sets up this object's TweenPosition and
 * SelfDestroyer, and the PlayWithWait coroutine later shows the sprite and starts the tween. The
 * child sits at local zero, so tweening this object carries the item from start to target.
 * makeEffect must run before Throw reads destroy_time, because it writes that value.
 */
using UnityEngine;
using System.Collections;
using RogueLib;

public class EffectItemThrow : MonoBehaviour {
    /// <summary>
    /// エフェクトオブジェクトのPrefabs
    /// </summary>
    public GameObject itemPrefab;
    /// <summary>
    /// エフェクトオブジェクト
    /// </summary>
    private GameObject effectObject;
    /// <summary>
    /// エフェクトの座標位置
    /// </summary>
	public Vector3[] effectPos = new Vector3[8];
    /// <summary>
    /// エフェクトの回転
    /// </summary>
	public Vector3[] effectRot = new Vector3[8];

    /// <summary>
    /// 投擲のエフェクト
    /// </summary>
    public float Throw(DIRECTION direction, int item_excel_id, float from_x, float from_y, float to_x, float to_y) {
        //向きの設定
        int dir_no = 0;
        // Indices run clockwise from north: NORTH 0, NORTHEAST 1, EAST 2 and so on up to NORTHWEST
        // 7; an unlisted value keeps 0.
        switch (direction)
        {
            case DIRECTION.NORTH: dir_no = 0; break;
            case DIRECTION.SOUTH: dir_no = 4; break;
            case DIRECTION.WEST: dir_no = 6; break;
            case DIRECTION.EAST: dir_no = 2; break;
            case DIRECTION.NORTHWEST: dir_no = 7; break;
            case DIRECTION.SOUTHWEST: dir_no = 5; break;
            case DIRECTION.NORTHEAST: dir_no = 1; break;
            case DIRECTION.SOUTHEAST: dir_no = 3; break;
        }
        float wait = 0.3f;

        makeEffect(dir_no, item_excel_id, from_x, from_y, to_x, to_y, wait);
		StartCoroutine(PlayWithWait(wait));
        // Returns the travel time plus the 0.3 s wait that makeEffect just stored, so the caller
        // knows how long the effect lasts.
        return gameObject.GetComponent<SelfDestroyer>().destroy_time;
    }
    /// <summary>
    /// エフェクトを作る
    /// </summary>
    /// <param name="dir_no">エフェクトの向き</param>
    private void makeEffect(int dir_no, int item_id, float from_x, float from_y, float to_x, float to_y, float wait) {
      	// マップオブジェクトの座標を作成
    	Vector3 pos = new Vector3(from_x, from_y, 0);
		Vector3 gotoPos = new Vector3(to_x, to_y, 0);

		// エフェクトオブジェクトを作成
		GameObject obj = Instantiate(itemPrefab, pos, Quaternion.identity) as GameObject;

		// エフェクトオブジェクトを自身の子オブジェクトにする
		obj.transform.parent = transform;

		// エフェクトオブジェクトの座標を決める
		obj.transform.localPosition = new Vector3(0, 0, 0);

        //アイテム画像はウェイトが終わったら出す
        obj.transform.localScale = Vector3.zero;
        effectObject = obj;
		
		// あとでさする用のアイテムは消しておく
		effectObject.transform.FindChild("EffectManager_itempicup").gameObject.SetActive(false);
      
        //向きによって表示順を調整
		if (dir_no == 0) {
			// The three north-facing indices 0, 1 and 7 raise the first UISprite found on or under
			// the object to depth 9.
			obj.GetComponentInChildren<UISprite>().depth = 9;
		}
		if (dir_no == 1) {
			obj.GetComponentInChildren<UISprite>().depth = 9;
		}
		if (dir_no == 7) {
			obj.GetComponentInChildren<UISprite>().depth = 9;
		}

        //アイテムの画像を付け替える
        if (item_id > 0) {
	        // Item ids above zero swap in that item's image, and the atlas changes only when
	        // MapChipsIconManager returns one.
	        UISprite uis = obj.GetComponent<UISprite>();
	        ExcelDataManager excel =ExcelDataManager.Instance;
	        ExcelItems.Item item = excel.GetItemData (item_id);
			uis.spriteName = item.macpchip;

			//ICON用のATLASに差し替える
			UIAtlas atlas = MapChipsIconManager.Instance.GetAtlas(uis.spriteName);
			if (atlas != null) {
				uis.atlas = atlas;
			}

	        uis.MakePixelPerfect ();
        }
        // Planar distance, with the duration scaled at 0.8 s per 880 units. Example: from (0,0) to
        // (528,704) gives 880, so the tween takes 0.8 s and destroy_time becomes 1.1 s.
        float distance = Mathf.Sqrt((gotoPos.x - pos.x) * (gotoPos.x - pos.x) +  (gotoPos.y - pos.y) * (gotoPos.y - pos.y));
        const float SQUARE_SIZE = 880f;
        gameObject.GetComponent<TweenPosition>().from = pos;
        gameObject.GetComponent<TweenPosition>().to = gotoPos;
        gameObject.GetComponent<TweenPosition>().duration = 0.8f * distance / SQUARE_SIZE;
        gameObject.GetComponent<TweenPosition>().ResetToBeginning();
        gameObject.GetComponent<SelfDestroyer>().destroy_time = gameObject.GetComponent<TweenPosition>().duration + wait;
    }

	private IEnumerator PlayWithWait(float wait) {
      	// The sprite stays at zero scale during the wait, then takes the prefab's scale just
      	// before the movement starts.
      	yield return new WaitForSeconds(wait);
		effectObject.transform.localScale = itemPrefab.transform.localScale;
		gameObject.GetComponent<TweenPosition>().PlayForward();
	}
}
