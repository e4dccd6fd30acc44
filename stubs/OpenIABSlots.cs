// Stand-in for the OpenIAB billing plug-in: no store here, so no formatted prices and every purchase answers
// unpaid. Only a test's own call to OnPurchaseSucceeded (the store's "paid" answer) makes one pay.
using System.Collections.Generic;
using UnityEngine;

public static class OpenIABSlots
{
	public static Dictionary<string, string> formatted_prices = new Dictionary<string, string>();

	public static void purchaseProduct(string sku) => Debug.Log("purchase " + sku + ": unpaid");

	public static void OnPurchaseSucceeded(string sku) => World.player.on_purchase_paid(sku);
}
