/*
 * Leaves a trail behind a moving object: on most frames it spawns a half-size locus sprite at its
 * own x and its parent's y, placed under its grandparent, while Start fixes its own widget depth
 * at 55.
 */
using UnityEngine;

public class EffectPickupLocus : MonoBehaviour {
	/// <summary>
	/// エフェクトオブジェクトのPrefabs
	/// </summary>
	public GameObject spriteLocus;

	void Start () {
		UIWidget uis = GetComponent<UIWidget>();
		uis.depth = 55;

	}
	
	// Update is called once per frame
	void Update () {
    	// Random.Range with ints excludes the upper bound, giving 1 to 9, so about 7 frames in 9
    	// spawn a sprite.
    	if (Random.Range (1, 10) < 8) {
			makeEffectLocus();
		}
	}

  	/// <summary>
    /// エフェクトを作る
    /// </summary>
    private void makeEffectLocus() {
      	// マップオブジェクトの座標を作成
		Vector3 pos0 = transform.localPosition;
    	Vector3 pos = new Vector3(pos0.x, transform.parent.transform.localPosition.y, 0);

		// エフェクトオブジェクトを作成
		GameObject obj = Instantiate(spriteLocus, pos, Quaternion.identity) as GameObject;

		// エフェクトオブジェクトをMAPの子オブジェクトにする
		obj.transform.parent = transform.parent.transform.parent;

		// エフェクトオブジェクトの座標を決める
		obj.transform.localPosition = pos;

		// オブジェクトのスケールを調整
		obj.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
    }
}
