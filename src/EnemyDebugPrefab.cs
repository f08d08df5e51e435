/*
 * Fills a UILabel with debug text about one enemy: a header with its number and Excel id, then
 * optional lines for position, target, agility, step counters, action order, mode and hit points,
 * each passed to Configure.Condition as a callback under its own setting key.
 */
using UnityEngine;
using System.Text;
using RogueLib;

public class EnemyDebugPrefab : MonoBehaviour
{
	public void UpdateInfo(EnemyClass enemyObject)
	{
		var sb = new StringBuilder();
		sb.AppendFormat("No:{0}({1})", enemyObject.enemyNo, enemyObject.excelId);

		Configure.Condition("Game.DebugEnemy.Position", () =>
		{
			// AppendLine comes first, so each optional line starts on a new row and the text never
			// ends with a blank line.
			sb.AppendLine().AppendFormat("Position:{0}", enemyObject.position.ToString());
		});

		Configure.Condition("Game.DebugEnemy.TargetPosition", () =>
		{
			sb.AppendLine().AppendFormat("Target:{0}", enemyObject.targetPosition.ToString());
		});

		Configure.Condition("Game.DebugEnemy.Agility", () =>
		{
            sb.AppendLine().AppendFormat("Agility:{0}", enemyObject.agility);
		});

		Configure.Condition("Game.DebugEnemy.StepCount", () =>
		{
			sb.AppendLine().AppendFormat("Step:{0}/{1}", enemyObject.turnCounter, enemyObject.agilityCounter);
		});

		Configure.Condition("Game.DebugEnemy.ActionOrder", () =>
		{
			sb.AppendLine().AppendFormat("Order:{0}", RogueLib.EnemyManager.Instance.GetActionOrder(enemyObject.enemyNo));
		});

		Configure.Condition("Game.DebugEnemy.ActionMode", () =>
		{
			sb.AppendLine().AppendFormat("Mode:{0}", enemyObject.actionMode);
		});

		Configure.Condition("Game.DebugEnemy.HitPoint", () =>
		{
			sb.AppendLine().AppendFormat("HP:{0}/{1}", enemyObject.hitPoint, enemyObject.maxHitPoint);
		});

		// The text is written only after every Condition call, so it holds whatever the callbacks
		// have appended by then.
		GetComponent<UILabel>().text = sb.ToString();
		GetComponent<UILabel>().depth = 30;
	}
}
