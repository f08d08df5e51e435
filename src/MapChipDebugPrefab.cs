/*
 * Builds a debug label for one map cell. Each enabled Game.DebugMap option reads the engine's map
 * array at (x, y) and appends a line, and the text is then put on the UILabel of the same object.
 */
using UnityEngine;
using RogueLib;
using FLOOR = RogueLib.FLOOR;
using System.Text;

public class MapChipDebugPrefab : MonoBehaviour
{
	/// <summary>
	/// Set x and y to a cell inside mapArray before calling UpdateInfo, since every block indexes
	/// the array with them.
	/// </summary>
	public int x { get; set; }
	public int y { get; set; }
	
	public void UpdateInfo ()
	{
		StringBuilder text = new StringBuilder ();

		// Position has no leading newline and every later block starts with AppendLine, so if this
		// block adds nothing the label opens with a blank line.
		Configure.Condition ("Game.DebugMap.Position", () => {
			text.AppendFormat ("{0},{1}", x, y);
		});
		
		Configure.Condition ("Game.DebugMap.FloorType", () => {
			FLOOR.TYPE floorType = (FLOOR.TYPE)RogueEngine.Instance.mapManager.mapArray [x, y].floorBit;
			if (floorType == FLOOR.TYPE.NONE) {
				text.AppendLine ().Append ("NONE");
			} else if (floorType == FLOOR.TYPE.FLOOR) {
				text.AppendLine ().Append ("FLOOR");
			} else if (floorType == FLOOR.TYPE.WATER) {
				text.AppendLine ().Append ("WATER");
			} else if (floorType == FLOOR.TYPE.WALL) {
				text.AppendLine ().Append ("WALL");
			} else if (floorType == FLOOR.TYPE.ROCKWALL) {
				text.AppendLine ().Append ("ROCKWALL");
			} else if (floorType == FLOOR.TYPE.DOOR) {
				text.AppendLine ().Append ("DOOR");
			} else {
				// Any floor value other than the six named types is shown as four dashes.
				text.AppendLine ().Append ("----");
			}
		});
		
		Configure.Condition ("Game.DebugMap.RoomNo", () => {
			// Room number 0 adds no line, so only cells with a nonzero room show one.
			if (0 != RogueEngine.Instance.mapManager.mapArray [x, y].roomNo) {
				text.AppendLine ().AppendFormat ("Room:{0}", RogueEngine.Instance.mapManager.mapArray [x, y].roomNo);
			}
		});
	
		Configure.Condition ("Game.DebugMap.IsDoor", () => {
			if (0 != RogueEngine.Instance.mapManager.mapArray [x, y].isDoorBit) {
				text.AppendLine ().Append ("Door");
			}
		});
		
		Configure.Condition ("Game.DebugMap.IsGoal", () => {
			if (string.Empty != RogueEngine.Instance.mapManager.mapArray [x, y].goalCommand) {
				text.AppendLine ().Append ("Goal");
			}
		});
	
		Configure.Condition ("Game.DebugMap.IsEvent", () => {
			if (string.Empty != RogueEngine.Instance.mapManager.mapArray [x, y].eventCommand) {
				text.AppendLine ().Append ("Event");
			}
		});
	
		GetComponent<UILabel>().text = text.ToString();
		// Depth sets the label's draw order among NGUI widgets, and widgets with a higher depth
		// draw on top.
		GetComponent<UILabel>().depth = 51;
	}
}
