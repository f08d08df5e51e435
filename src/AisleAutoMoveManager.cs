using System.Collections.Generic;
using UnityEngine;
using RogueLib;

/// <summary>
/// The aisle auto-move button: in an aisle, walks the player along the passage ahead to where it
/// branches or reaches a room.
/// </summary>
public class AisleAutoMoveManager : MonoBehaviour
{
	private List<POINT> Way()
	{
		MapManager map = MapManager.Instance;
		PlayerClass player = PlayerManager.Instance.playerClass;
		if (map.FloorIsRoom(player.position))
		{
			return new List<POINT>();
		}
		return map.PathFinder.FindOneWay(player.position, player.direction, map.StepWalkableNow(), map.FloorIsRoom);
	}

	public bool CheckMoveAvailable()
	{
		return Way().Count > 0;
	}

	public void SetAutoMove()
	{
		List<POINT> way = Way();
		if (way.Count > 0)
		{
			PlayerManager.Instance.setAutoMove(way);
		}
	}
}
