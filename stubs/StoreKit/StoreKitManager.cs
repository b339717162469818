// Stand-in for the iOS StoreKit plug-in's manager: the delegate types and events StoreKitEventListener_LC
// names, and the calls by which the store's native side raises each one. There is no store here: nothing
// raises an event by itself, so it answers unpaid. Not the plug-in's code.
using System.Collections.Generic;

public static class StoreKitManager
{
	public delegate void ProductPurchasedEventHandler(string productIdentifier, string receipt, int quantity);
	public delegate void StoreKitErrorEventHandler(string error);
	public delegate void ValidateReceiptSuccessfulEventHandler();
	public delegate void ProductListReceivedEventHandler(List<StoreKitProduct> productList);

	public static event ProductPurchasedEventHandler purchaseSuccessful;
	public static event StoreKitErrorEventHandler purchaseCancelled;
	public static event StoreKitErrorEventHandler purchaseFailed;
	public static event StoreKitErrorEventHandler receiptValidationFailed;
	public static event ValidateReceiptSuccessfulEventHandler receiptValidationSuccessful;
	public static event ProductListReceivedEventHandler productListReceived;
	public static event StoreKitErrorEventHandler productListRequestFailed;

	public static void RaisePurchaseSuccessful(string productIdentifier, string receipt, int quantity) { if (purchaseSuccessful != null) purchaseSuccessful(productIdentifier, receipt, quantity); }
	public static void RaisePurchaseCancelled(string error) { if (purchaseCancelled != null) purchaseCancelled(error); }
	public static void RaisePurchaseFailed(string error) { if (purchaseFailed != null) purchaseFailed(error); }
	public static void RaiseReceiptValidationFailed(string error) { if (receiptValidationFailed != null) receiptValidationFailed(error); }
	public static void RaiseReceiptValidationSuccessful() { if (receiptValidationSuccessful != null) receiptValidationSuccessful(); }
	public static void RaiseProductListReceived(List<StoreKitProduct> productList) { if (productListReceived != null) productListReceived(productList); }
	public static void RaiseProductListRequestFailed(string error) { if (productListRequestFailed != null) productListRequestFailed(error); }
}
