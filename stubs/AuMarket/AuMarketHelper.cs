// Stand-in for the au Market billing helper (AuMarketHelper): a purchase is answered unpaid unless a test has called AuMarketHelper.SetPaidForTest(true).
using System;
using UnityEngine;

public class AuMarketHelper : MonoBehaviour
{
	static bool paidForTest;

	Action<string> listener;

	/// <summary>For tests only: whether the next purchases are paid.</summary>
	public static void SetPaidForTest(bool paid) { paidForTest = paid; }

	public void Init(Action<string> listener)
	{
		this.listener = listener;
	}

	/// <summary>Answers the listener: "ERROR…" when unpaid, else the item number, the receipt and its signature
	/// on three lines.</summary>
	public void BuyItem(int no)
	{
		if (listener == null) return;
		if (!paidForTest) {
			listener("ERROR: purchase not paid");
			return;
		}
		var receipt = System.Text.Json.JsonSerializer.Serialize(new { orderId = Guid.NewGuid().ToString(), itemNo = no });
		listener(no + "\n" + receipt + "\n");
	}
}
