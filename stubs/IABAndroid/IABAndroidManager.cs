// Stand-in for the Android in-app billing plug-in's manager: the events IABAndroidEventListener_LC subscribes,
// and the calls by which the store's native side raises each one. There is no store here: nothing raises an
// event by itself, so it answers unpaid. Not the plug-in's code.
using System;

public static class IABAndroidManager
{
	public static event Action<bool> billingSupportedEvent;
	public static event Action<string, string> purchaseSignatureVerifiedEvent;
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseCancelledEvent;
	public static event Action<string> purchaseRefundedEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action transactionsRestoredEvent;
	public static event Action<string> transactionRestoreFailedEvent;

	public static void RaiseBillingSupported(bool isSupported) { if (billingSupportedEvent != null) billingSupportedEvent(isSupported); }
	public static void RaisePurchaseSignatureVerified(string signedData, string signature) { if (purchaseSignatureVerifiedEvent != null) purchaseSignatureVerifiedEvent(signedData, signature); }
	public static void RaisePurchaseSucceeded(string productId) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(productId); }
	public static void RaisePurchaseCancelled(string productId) { if (purchaseCancelledEvent != null) purchaseCancelledEvent(productId); }
	public static void RaisePurchaseRefunded(string productId) { if (purchaseRefundedEvent != null) purchaseRefundedEvent(productId); }
	public static void RaisePurchaseFailed(string productId) { if (purchaseFailedEvent != null) purchaseFailedEvent(productId); }
	public static void RaiseTransactionsRestored() { if (transactionsRestoredEvent != null) transactionsRestoredEvent(); }
	public static void RaiseTransactionRestoreFailed(string error) { if (transactionRestoreFailedEvent != null) transactionRestoreFailedEvent(error); }
}
