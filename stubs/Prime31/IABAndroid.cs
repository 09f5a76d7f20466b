// Stand-in for Prime31's Google billing plug-in. It answers unpaid: every purchase is cancelled.
using UnityEngine;

public class IABAndroid
{
	public static void purchaseProduct(string productId)
	{
		Debug.Log("IABAndroid.purchaseProduct: " + productId);
		IABAndroidManager.purchaseCancelled(productId);
	}

	public static void restoreTransactions()
	{
		Debug.Log("IABAndroid.restoreTransactions");
	}
}
