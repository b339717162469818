/// <summary>
/// AndroidEventListener. Handles responding to the 
/// IABAndroidManager events.
/// </summary>
using UnityEngine;
public class IABAndroidEventListener_LC : BaseObjectScript
{
	#region Unity lifecycle
	/// <summary>
	/// Subscribes each handler to the static IABAndroidManager events while enabled. OnDisable
	/// removes the same eight, so a disabled or destroyed listener is not left attached to the
	/// static events and called later.
	/// </summary>
	private void OnEnable()
	{
		IABAndroidManager.billingSupportedEvent += billingSupportedEvent;
		IABAndroidManager.purchaseSignatureVerifiedEvent += purchaseSignatureVerifiedEvent;
		IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent += purchaseCancelledEvent;
		IABAndroidManager.purchaseRefundedEvent += purchaseRefundedEvent;
		IABAndroidManager.purchaseFailedEvent += purchaseFailedEvent;
		IABAndroidManager.transactionsRestoredEvent += transactionsRestoredEvent;
		IABAndroidManager.transactionRestoreFailedEvent += transactionRestoreFailedEvent;
	}
	private void OnDisable()
	{
		IABAndroidManager.billingSupportedEvent -= billingSupportedEvent;
		IABAndroidManager.purchaseSignatureVerifiedEvent -= purchaseSignatureVerifiedEvent;
		IABAndroidManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent -= purchaseCancelledEvent;
		IABAndroidManager.purchaseRefundedEvent -= purchaseRefundedEvent;
		IABAndroidManager.purchaseFailedEvent -= purchaseFailedEvent;
		IABAndroidManager.transactionsRestoredEvent -= transactionsRestoredEvent;
		IABAndroidManager.transactionRestoreFailedEvent -= transactionRestoreFailedEvent;
	}
	#endregion
	/// <summary>
	/// Passes the billing-support flag to the HUD before logging it, so the HUD can record whether
	/// Android billing is available.
	/// </summary>
	void billingSupportedEvent( bool isSupported )
	{
		theHudScript.SetAndroidBillingSupported(isSupported);
		Debug.Log( "billingSupportedEvent: " + isSupported );
	}
	void purchaseSignatureVerifiedEvent( string signedData, string signature )
	{
		Debug.Log( "purchaseSignatureVerifiedEvent. signedData: " + signedData + ", signature: " + signature );
	}
	/// <summary>
	/// Only the "remove_ads" product is granted through the HUD. Any other id is logged as an error
	/// and nothing is granted, though the success log below still runs for every id.
	/// </summary>
	void purchaseSucceededEvent( string productId )
	{
		switch (productId)
		{
			case "remove_ads":
				theHudScript.IAPPurchaseSuccessful(productId);
				break;
			default:
				Debug.LogError( "purchaseSucceededEvent() failed. Coudn't find correct productIdentifier: " + productId );
				break;
		}
		
		Debug.Log( "purchaseSucceededEvent: " + productId );
	}
	/// <summary>
	/// Cancellation, failure and restore failure each show a HUD system message. Refunds, verified
	/// signatures and successful restores are only logged.
	/// </summary>
	void purchaseCancelledEvent( string productId )
	{
		theHudScript.AddSystemMessage("Purchase Cancelled. Please Try Again");
		Debug.Log( "purchaseCancelledEvent: " + productId );
	}
	void purchaseRefundedEvent( string productId )
	{
		Debug.Log( "purchaseRefundedEvent: " + productId );
	}
	void purchaseFailedEvent( string productId )
	{
		theHudScript.AddSystemMessage("Purchase Failed. Please Try Again");
		Debug.Log( "purchaseFailedEvent: " + productId );
	}
	
	void transactionsRestoredEvent()
	{
		Debug.Log( "transactionsRestoredEvent" );
	}
	void transactionRestoreFailedEvent( string error )
	{
		theHudScript.AddSystemMessage("Restore Failed");
		Debug.Log( "transactionRestoreFailedEvent: " + error );
	}
}
