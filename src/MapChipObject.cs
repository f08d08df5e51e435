/*
 * Shows one map chip sprite at a cell on a 100-unit grid; its name is "mapchip" plus the id in
 * three digits, so id 7 gives "mapchip007". Each Load method places the chip, records its type and
 * depth, and stops any animation. OnUpdate cycles the frame list handed in by
 * LoadAnimationMapChip. A one-shot list plays once over half a second, after which OnUpdate
 * reloads the looping frames MapManager's animation dictionary holds for mapChipId, if any.
 */
using UnityEngine;
using RogueLib;

public class MapChipObject : MapChipBase
{
	private int animationCount = 0;
	private int [] animationList;
	private bool oneshotPlay = false;
	/// <summary>
	/// 0 means the one-shot has not yet seen a timer value; the first OnUpdate after
	/// PlayOneshotAnimationMapChip stores its timer here.
	/// </summary>
	private float oneshotStartTime = 0f;
	//WatchのUpdateから6FPSで来る
	public void OnUpdate (float timer)
	{
		//アニメ
		if (animationCount > 1) {
			if ( oneshotPlay == false ){
				// The loop always lasts 2 seconds, whatever the frame count: with 4 frames and
				// timer 5.3, Repeat gives 1.3, and 1.3 * 4 / 2 = 2.6 gives frame 2.
				int frame_number = (int)(Mathf.Repeat( timer, 2f ) * animationCount / 2f );
				GetComponent<UISprite>().spriteName = "mapchip"+ animationList[frame_number].ToString ("D3");
			} else {
				//かなり無駄のある感じだけど、効率とか考えず、マップ開くよ用
				if( oneshotStartTime == 0f )
				{
					oneshotStartTime = timer;
				}
				int frame_number = (Mathf.FloorToInt((timer-oneshotStartTime) * animationCount / 0.5f ));
				// With 2 frames, 0.3 seconds in gives 1.2, floored to 1, which is the last frame;
				// so the one-shot ends on that frame.
				if (frame_number >= animationCount -1) {
					frame_number = animationCount -1;
					oneshotPlay = false;
					animationCount = 0;
				}
				GetComponent<UISprite>().spriteName = "mapchip"+ animationList[frame_number].ToString ("D3");
				//ワンショットアニメが終了したら戻す
				if( oneshotPlay == false )
				{
					//アニメーションマップチップだったら、開始アニメに戻す
					MapManager mapManager = MapManager.Instance;
					if( mapManager.mapAnimationData.animationChipDataDict.ContainsKey( mapChipId ) )
					{
						LoadAnimationMapChip( mapManager.mapAnimationData.animationChipDataDict[mapChipId] );
					}
				}
			}
		}
	}
	//通常床
	public void LoadMapChipBase(ref int _x, ref int _y, ref int _mapchipId, int depth = 1)
	{
		animationCount = 0;
		oneshotPlay = false;
		positionX = _x;
		positionY = _y;
		type = 1;
		mapChipId = _mapchipId;
		GetComponent<UISprite>().spriteName = "mapchip"+ _mapchipId.ToString ("D3");
		transform.localPosition = new Vector3(_x * 100, _y * (-100));
		transform.GetComponent<UIWidget>().depth = depth;
	}
	//床以下
	public void LoadMapChipBack(ref int _x, ref int _y, ref int _mapchipId, int depth = 5)
	{
		animationCount = 0;
		oneshotPlay = false;
		positionX = _x;
		positionY = _y;
		type = ( depth == 5 ? 2 : 3 ); 
		mapChipId = _mapchipId;
		GetComponent<UISprite>().spriteName = "mapchip"+ _mapchipId.ToString ("D3");
		transform.localPosition = new Vector3(_x * 100, _y * (-100));
		transform.GetComponent<UIWidget>().depth = depth;
	}
	//床以上壁
	public void LoadMapChipFront(ref int _x, ref int _y, ref int _mapchipId, int depth = 30)
	{
		animationCount = 0;
		oneshotPlay = false;
		positionX = _x;
		positionY = _y;
		type = 4;
		mapChipId = _mapchipId;
		GetComponent<UISprite> ().spriteName = "mapchip" + _mapchipId.ToString ("D3");
		transform.localPosition = new Vector3 (_x * 100, _y * (-100));
		transform.GetComponent<UIWidget> ().depth = depth;
	}
	//アニメーションするマップチップ
	public void LoadAnimationMapChip(int [] mapChipArray)
	{
		animationList = mapChipArray;
		animationCount = mapChipArray.Length;
	}
	//ワンショットアニメーション
	//2フレームにしか対応してないけど、とりあえずマップ開くで使うからおｋ
	public void PlayOneshotAnimationMapChip(int [] mapChipArray, int lastChipNo )
	{
		oneshotPlay = true;
		oneshotStartTime = 0f;
		animationList = mapChipArray;
		animationCount = mapChipArray.Length;
		// The end of the one-shot looks up this id, so it decides which looping animation, if any,
		// follows.
		mapChipId = lastChipNo;
	}
	//マップチップを差し替える
	public void ChangeMapChip(ref int _mapchipId)
	{
		animationCount = 0;
		oneshotPlay = false;
		mapChipId = _mapchipId;
		GetComponent<UISprite>().spriteName = "mapchip"+ _mapchipId.ToString ("D3");
	}
}
