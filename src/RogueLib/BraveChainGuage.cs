using UnityEngine;

namespace RogueLib
{
	/// <summary>
	/// The brave-chain gauge of scene 03_Game: one ball per chain up to MaxGuage, lit up to Guage,
	/// with the attack bonus as text.
	/// </summary>
	public class BraveChainGuage : MonoSingleton<BraveChainGuage>
	{
		public GameObject[] Balls = new GameObject[0];
		public UILabel labelBonus;

		private int guage;
		private int maxGuage;
		private float attackBonus;

		// 最後に値が変わったフレーム
		public int LastChangedAt { get; set; }

		public bool BraveEnabled
		{
			get { return gameObject.activeSelf; }
			set { gameObject.SetActive(value); }
		}

		public int MaxGuage
		{
			get { return maxGuage; }
			set { maxGuage = value; Refresh(); }
		}

		public int Guage
		{
			get { return guage; }
			set { guage = value; Refresh(); }
		}

		public float AttackBonus
		{
			get { return attackBonus; }
			set { attackBonus = value; Refresh(); }
		}

		public void Show()
		{
			BraveEnabled = true;
		}

		private void Refresh()
		{
			LastChangedAt = Time.frameCount;
			for (int i = 0; i < Balls.Length; i++)
			{
				Balls[i].SetActive(i < guage && (maxGuage == 0 || i < maxGuage));
			}
			if (labelBonus != null)
			{
				labelBonus.text = "+" + Mathf.RoundToInt(attackBonus * 100) + "%";
			}
		}
	}
}
