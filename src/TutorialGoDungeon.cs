/*
 * Forces a move into a dungeon, either directly by id or, when dungeon_id is 0, by first opening
 * the area's dungeon selection. It can then wait until the home manager is gone before finishing
 * and setting isTutorialGame.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 指定のダンジョンに強制移動させるコンポーネント.
/// </summary>
[AddComponentMenu("Tutorial/TutorialGoDungeon")]
public class TutorialGoDungeon : TutorialBehavior
{
	public string areaName;	//--- チュートリアルではエリア情報の中にダンジョンがある
	public string dungeonName;
	public int dungeon_id;
	public bool waitForLoad = true;	//--- ゲットマップで再度ゲーム画面などに遷移するのでそれを待つかどうか

	IEnumerator Start()
	{
		StartTutorial();

		if (dungeon_id == 0)
		{
			//--- エリア情報からダンジョン選択を開いてからダンジョンへ移動する
			int area_no = int.Parse(areaName.Substring(areaName.Length - 3));
			HomeManager.instance.OpenDungeonSelect(area_no);
			HomeManager.instance.GotoDungeon(dungeon_id, true);
		}
		else
		{
			HomeManager.instance.GotoDungeon(dungeon_id);
		}

		if (waitForLoad)
		{
			//--- HomeManagerがなくなった時点で読み込みが終了する
			while (HomeManager.HasInstance)
			{
				yield return 0;
			}
		}
		
		FinishTutorial();

		//--- ホームへ戻る時のチェックをスキップする設定
		TutorialController.isTutorialGame = true;
		yield break;
	}
}
