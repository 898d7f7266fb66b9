// Stand-in for the phone's in-app store: it sells nothing. A purchase answers PurchaseFailed to
// the object that asked; only a test can set it to answer PurchaseSuccess.
using UnityEngine;

public static class Store
{
	internal static bool paid;

	public static void Buy(string product, GameObject buyer)
	{
		buyer.SendMessage(paid ? "PurchaseSuccess" : "PurchaseFailed");
	}
}
