using UnityEngine;

/// <summary>
/// An item or trap shown on the map at (x, y); SetEffect lights one of its effects (0 gold,
/// 1 pink) and puts out the others.
/// </summary>
public class ItemSpriteManager : MonoBehaviour
{
	public int x;
	public int y;
	public GameObject[] effects = new GameObject[0];

	public void SetEffect(int no)
	{
		for (int i = 0; i < effects.Length; i++)
		{
			effects[i].SetActive(i == no);
		}
	}
}
