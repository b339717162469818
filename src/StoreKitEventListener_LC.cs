/*
 * Passes StoreKitManager's static purchase, receipt and product-list events to handlers on this
 * object. Start runs the base setup and then subscribes each handler, and OnDisable removes them
 * again. Most handlers only log. Failures and cancellations also show a HUD message, and a
 * successful purchase of LC_unlock tells the HUD to unlock.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreKitEventListener_LC : BaseObjectScript
	{
		protected override void Start()
		{
			base.Start();
					
			StoreKitManager.purchaseSuccessful += new StoreKitManager.ProductPurchasedEventHandler( purchaseSuccessful );
			StoreKitManager.purchaseCancelled += new StoreKitManager.StoreKitErrorEventHandler( purchaseCancelled );
			StoreKitManager.purchaseFailed += new StoreKitManager.StoreKitErrorEventHandler( purchaseFailed );
			
			StoreKitManager.receiptValidationFailed += new StoreKitManager.StoreKitErrorEventHandler( receiptValidationFailed );
			StoreKitManager.receiptValidationSuccessful += new StoreKitManager.ValidateReceiptSuccessfulEventHandler( receiptValidationSuccessful );
			
			StoreKitManager.productListReceived += new StoreKitManager.ProductListReceivedEventHandler( productListReceived );
			StoreKitManager.productListRequestFailed += new StoreKitManager.StoreKitErrorEventHandler( productListRequestFailed );		
		}
		
		void OnDisable()
		{
			// Removing a newly built delegate works because C# delegates compare equal when they
			// wrap the same method on the same object.
			StoreKitManager.purchaseSuccessful -= new StoreKitManager.ProductPurchasedEventHandler( purchaseSuccessful );	
			StoreKitManager.purchaseCancelled -= new StoreKitManager.StoreKitErrorEventHandler( purchaseCancelled );
			StoreKitManager.purchaseFailed -= new StoreKitManager.StoreKitErrorEventHandler( purchaseFailed );
						
			StoreKitManager.receiptValidationFailed -= new StoreKitManager.StoreKitErrorEventHandler( receiptValidationFailed );
			StoreKitManager.receiptValidationSuccessful -= new StoreKitManager.ValidateReceiptSuccessfulEventHandler( receiptValidationSuccessful );
			
			StoreKitManager.productListReceived -= new StoreKitManager.ProductListReceivedEventHandler( productListReceived );
			StoreKitManager.productListRequestFailed -= new StoreKitManager.StoreKitErrorEventHandler( productListRequestFailed );
		}
		
		void productListRequestFailed( string error )
		{
			// Only logs, so the player sees nothing when the product list request fails.
			Debug.Log( "productListRequestFailed: " + error );
		}
		
		
		void productListReceived( List<StoreKitProduct> productList )
		{
			// Logs the count, then each product on its own line; an empty list logs only a count
			// of 0.
			Debug.Log( "total productsReceived: " + productList.Count );
			foreach( StoreKitProduct product in productList )
			{
				Debug.Log( product.ToString() + "\n");
			}
		}
		
		
		void receiptValidationSuccessful()
		{
			Debug.Log( "receipt validation successful" );
		}
		
		
		void receiptValidationFailed( string error )
		{
			// This failure and the purchase problems below reach the player through the HUD as
			// well as the log.
			theHudScript.AddSystemMessage("Uh oh, we couldn't validate your receipt");
			Debug.Log( "receipt validation failed with error: " + error );
		}
		
		
		void purchaseFailed( string error )
		{
			theHudScript.AddSystemMessage("Purchase Failed");
			Debug.Log( "purchase failed with error: " + error );
		}
		
		
		void purchaseCancelled( string error )
		{
			theHudScript.AddSystemMessage("Purchase Cancelled");
			Debug.Log( "purchase cancelled with error: " + error );
		}
		
		
		void purchaseSuccessful( string productIdentifier, string receipt, int quantity )
		{			
			// Any other product identifier is ignored without a message, and quantity is only
			// logged.
			if(productIdentifier == "LC_unlock")
			{
				theHudScript.UnlockPurchaseSuccessful();
				theHudScript.AddSystemMessage("Purchase successful. " + "\u0010" + "The Princess sends many XOXO's");
				Debug.Log("purchased product: " + productIdentifier + ", quantity: " + quantity);
			}
		}
		
	}
