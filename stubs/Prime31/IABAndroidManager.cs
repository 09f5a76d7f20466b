// Stand-in for Prime31's billing event manager: the billing answers arrive through these calls.
// Only IABAndroid's cancel and a test's own call raise them.
using System;

public class IABAndroidManager
{
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseCancelledEvent;

	public static void purchaseSucceeded(string productId)
	{
		if(purchaseSucceededEvent != null)
		{
			purchaseSucceededEvent(productId);
		}
	}

	public static void purchaseCancelled(string productId)
	{
		if(purchaseCancelledEvent != null)
		{
			purchaseCancelledEvent(productId);
		}
	}
}
