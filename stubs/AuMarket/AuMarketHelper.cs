// Stand-in for the au Market billing helper (AuMarketHelper): a purchase is answered unpaid.
using System;
using UnityEngine;

public class AuMarketHelper : MonoBehaviour
{
	Action<string> listener;

	public void Init(Action<string> listener)
	{
		this.listener = listener;
	}

	/// <summary>Answers the listener "ERROR…": a purchase is never paid.</summary>
	public void BuyItem(int no)
	{
		if (listener == null) return;
		listener("ERROR: purchase not paid");
	}
}
