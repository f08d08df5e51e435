using UnityEngine;

/// <summary>
/// The floor-start banner: shows the dungeon's name.
/// </summary>
public class FloorStartController : MonoBehaviour
{
	public UILabel labelDungeonName;

	public void SetDungeonName(string dungeonName)
	{
		labelDungeonName.text = dungeonName;
	}
}
