using UnityEngine;
using RogueLib.PLAYER;

/// <summary>
/// The kill-bonus banner of scene 03_Game (multi kill, chain, overkill…).
/// </summary>
public class KillBonusManager : MonoSingleton<KillBonusManager>
{
	public UILabel labelBonus;

	public void Display(DATA.KILLTYPE type, int count, int bonus)
	{
		labelBonus.text = type + (count > 1 ? " x" + count : string.Empty) + (bonus > 0 ? " +" + bonus : string.Empty);
		labelBonus.gameObject.SetActive(true);
	}

	public void Clear()
	{
		labelBonus.gameObject.SetActive(false);
	}
}
